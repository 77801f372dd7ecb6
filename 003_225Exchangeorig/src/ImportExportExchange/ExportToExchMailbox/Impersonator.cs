/*
 * On a Windows NT platform, logs the given account on with LogonUser, using an interactive logon
 * and the default provider. It then makes a WindowsIdentity from the token and impersonates it on
 * the calling thread. The impersonation context is kept until UndoImpersonation reverts it. On any
 * other platform the constructor returns at once, leaving the identity unchanged and the context
 * null, so UndoImpersonation has nothing to undo. A failed logon is logged and raised as a
 * Win32Exception with the system error code, so the caller must be ready to catch it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using log4net;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Runs the calling thread as the given Windows user until UndoImpersonation.
    /// Where Windows' LogonUser does not exist the identity is left as it is.
    /// </summary>
    class Impersonator
    {
        /// <summary>
        /// The Win32 values for an interactive logon and the default logon provider.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        /// <summary>
        /// Null whenever no impersonation is active.
        /// </summary>
        private WindowsImpersonationContext m_objContext;
        public static ILog m_objLogFile = LogManager.GetLogger("Impersonator class");

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        public Impersonator(string p_strUserName, string p_strDomainName, string p_strPassword)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                m_objLogFile.Info("Impersonator class : no Windows logon on this platform, running as the current user instead of " + p_strDomainName + "\\" + p_strUserName);
                return;
            }
            IntPtr hToken = IntPtr.Zero;
            try
            {
                if (LogonUser(p_strUserName, p_strDomainName, p_strPassword, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out hToken))
                {
                    using (WindowsIdentity objIdentity = new WindowsIdentity(hToken))
                    {
                        m_objContext = objIdentity.Impersonate();
                    }
                }
                else
                {
                    // The error must be read right after LogonUser; SetLastError = true on the
                    // import is what preserves it.
                    int iError = Marshal.GetLastWin32Error();
                    m_objLogFile.Error("Impersonator class : LogonUser failed for " + p_strDomainName + "\\" + p_strUserName + ", error " + iError);
                    throw new System.ComponentModel.Win32Exception(iError);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Impersonator class Impersonator() : " + ex.Message);
                // Rethrown after logging, so the caller receives the original exception.
                throw;
            }
            finally
            {
                // The token handle is closed on every path, success or failure, once the
                // impersonation has been started.
                if (hToken != IntPtr.Zero)
                {
                    CloseHandle(hToken);
                }
            }
        }

        public void UndoImpersonation()
        {
            if (m_objContext != null)
            {
                m_objContext.Undo();
                // Clearing the context makes a second call do nothing.
                m_objContext = null;
            }
        }
    }
}
