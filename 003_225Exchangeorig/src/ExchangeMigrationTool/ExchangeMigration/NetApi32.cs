/*
 * Deletes a network share on a given server through the Win32 NetShareDel call and skips the call
 * on non-NT platforms. Failures, both a nonzero result and a thrown exception, are only written to
 * the log, so DeleteShare does not throw to its caller.
 */
using System;
using System.Runtime.InteropServices;
using log4net;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Network share calls of netapi32.dll (Windows only).
    /// </summary>
    class NetApi32
    {
        public static ILog m_objLogFile = LogManager.GetLogger("NetApi32 class");

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareDel(string servername, string netname, int reserved);

        public void DeleteShare(string p_strServerName, string p_strShareName)
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    m_objLogFile.Info("NetApi32 class DeleteShare() : no network shares on this platform, " + p_strShareName + " left as it is.");
                    return;
                }
                // Zero means the share was removed, and any other value is the error code logged
                // below. The third argument is reserved and passed as 0.
                int iResult = NetShareDel(p_strServerName, p_strShareName, 0);
                if (iResult != 0)
                {
                    m_objLogFile.Error("NetApi32 class DeleteShare() : NetShareDel " + p_strShareName + " returned " + iResult);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NetApi32 class DeleteShare() : " + ex.Message);
            }
        }
    }
}
