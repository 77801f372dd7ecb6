/*
 * Pairs a status string with start and end integer positions, all set by the constructor and kept
 * in public, writable fields.
 */
#region


#endregion

namespace PrinoVex
{
    internal class HostStatus
    {
        public int m_StartPoss;
        public int m_EndPoss;
        public string m_Status;

        public HostStatus(int p_srtposs, int p_endposs, string p_status)
        {
            m_StartPoss = p_srtposs;
            m_EndPoss = p_endposs;
            m_Status = p_status;
        }
    }
}
