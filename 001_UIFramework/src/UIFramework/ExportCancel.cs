/*
 * Event data carrying a stop-export flag that starts out true.
 */
namespace PrinoVex.UIFramework
{
    using System;

    public class CancelExportEventArgs : EventArgs
    {
        public bool m_bStopExport;
        public CancelExportEventArgs()
        {
            m_bStopExport = true;
        }
    }
}
