/*
 * Creates an Active Directory user for a mailbox, using the server, credentials, OU and Exchange
 * home attributes held in an ExchangeInfoClass. It first searches through the AD server for a user
 * whose mailNickname equals the mailbox name and stops if one is found. Otherwise it binds to the
 * OU under the domain's DC path and adds the new user there. It sets the account, nickname,
 * principal name and Exchange home attributes and commits them in one step. Every error is logged
 * and swallowed, so the caller cannot tell from the call whether a user was created.
 */
using System;
using System.DirectoryServices;
using log4net;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Creates the mailbox user of an imported PST in Active Directory.
    /// </summary>
    class CreateMailbox
    {
        /// <summary>
        /// One logger shared by all instances.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("CreateMailbox class");

        /// <summary>
        /// Creates the user in the OU of the Exchange details unless a user with that alias exists.
        /// </summary>
        public void createActiveDirUser(ExchangeInfoClass p_objExchInfo, string p_strMailboxName)
        {
            try
            {
                // Turns the dotted domain into a DC path, for example "sales.local" becomes
                // "DC=sales,DC=local".
                string strDCString = "DC=" + p_objExchInfo.m_strDomainName.Replace(".", ",DC=");
                using DirectoryEntry objRoot = new DirectoryEntry("LDAP://" + p_objExchInfo.m_strServerName, p_objExchInfo.m_strUserName,
                    p_objExchInfo.m_strPassword, AuthenticationTypes.Secure);
                using DirectorySearcher objSearch = new DirectorySearcher(objRoot);
                objSearch.Filter = "(&(objectClass=user)(mailNickname=" + p_strMailboxName + "))";
                // The existence check matches on mailNickname only, so a user holding the same
                // name as sAMAccountName but a different nickname is not detected here.
                if (objSearch.FindOne() != null)
                {
                    m_objLogFile.Info("CreateMailbox class createActiveDirUser() : user " + p_strMailboxName + " already exists.");
                    return;
                }

                using DirectoryEntry objOUEntry = new DirectoryEntry("LDAP://" + p_objExchInfo.m_strDomainName + "/" + p_objExchInfo.m_strUserOUPath + "," + strDCString,
                    p_objExchInfo.m_strUserName, p_objExchInfo.m_strPassword, AuthenticationTypes.Secure);
                using DirectoryEntry objNewUser = objOUEntry.Children.Add("CN=" + p_strMailboxName, "user");
                //Mono does not send the class given to Children.Add
                objNewUser.Properties["objectClass"].Value = "user";
                objNewUser.Properties["sAMAccountName"].Value = p_strMailboxName;
                objNewUser.Properties["mailNickname"].Value = p_strMailboxName;
                objNewUser.Properties["userPrincipalName"].Value = p_strMailboxName + "@" + p_objExchInfo.m_strDomainName;
                objNewUser.Properties["homeMDB"].Value = p_objExchInfo.m_strHomeMDBPath;
                objNewUser.Properties["homeMTA"].Value = p_objExchInfo.m_strHomeMTAPath;
                objNewUser.Properties["msExchHomeServerName"].Value = p_objExchInfo.m_strExchHomeServerName;
                // Nothing reaches the directory until this call; if it throws, the properties set
                // above are discarded with the entry.
                objNewUser.CommitChanges();
                m_objLogFile.Info("CreateMailbox class createActiveDirUser() : created user " + p_strMailboxName);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the caller continues as if the call had
                // returned normally.
                m_objLogFile.Error("CreateMailbox class createActiveDirUser() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
    }
}
