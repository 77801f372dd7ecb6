/*
 * Walks the Active Directory of the current default domain and reports what it finds through
 * events. Init binds to rootDSE and builds the domain root path from the DNS host name and the
 * default naming context. It records that host name in a static field of ExportToPstUsrCntrl,
 * clears that class's Exchange server table, raises DomainFound once, then hands each top-level
 * child to GetItems. GetItems recurses through organizational units, raises UserFound for users
 * and OUFound for units, and looks only one level into containers. Handlers must be attached
 * before Init, since every event is raised during that walk; failures are logged, and connection
 * errors are also shown to the user.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using log4net;
using System.Configuration;
using PrinoVex.ExportImportMigration;

namespace PrinoVex.ExportMigration
{
    //************************************************************************************************************************************/
    //  CLASS NAME  : ADReader                                                                                                           */
    //  PURPOSE     : This class read the AD Information with Active Directory Objects like Organization Unit and User in forest         */
    //************************************************************************************************************************************/
    internal class ADReader
    {
        #region ------------  Private Variables ---------------

        //************************************
        // Declaration of variable
        //      1) m_AdRootDSE  - Active Directory Root DSE 
        //      2) m_AdRoot     - Active Directory Root
        //************************************
        private DirectoryEntry m_AdRootDSE;
        /// <summary>
        /// Bound to the domain root built in Init; its children are the starting points of the
        /// walk, and it is disposed once they have all been visited.
        /// </summary>
        private DirectoryEntry m_AdRoot;
        /// <summary>
        /// Holds the default naming context, which is a distinguished name rather than a DNS host
        /// name; this is the value DomainFound reports.
        /// </summary>
        private string m_DomainName;

        #endregion

        #region -------------- Attribure ----------------------
        public static ILog m_objLogFile = LogManager.GetLogger("");
        #endregion -------------- Attribure ----------------------

        #region -------------- Declare Delegate and Events ----------------------
        /// <summary>
        /// Raised once per Init that finds a naming context, before any OU or user event, with the
        /// default naming context as its argument.
        /// </summary>
        internal delegate void OnDomainFound(string domainName);
        internal event OnDomainFound DomainFound;

        /// <summary>
        /// Receives the unit's full LDAP path and its relative name; it is raised before the unit's
        /// children are visited, so a handler always sees a parent unit before anything inside it.
        /// </summary>
        internal delegate void OnOUFound(string ouPath, string ouName);
        internal event OnOUFound OUFound;

        /// <summary>
        /// Receives the live entry of a user found at the top of the domain, inside an
        /// organizational unit at any depth, or directly inside a container.
        /// </summary>
        internal delegate void OnUserFound(DirectoryEntry userEntry);
        internal event OnUserFound UserFound;

        /// <summary>
        /// Raised for a container whose name matches the USERS app setting; the argument is the
        /// setting's value rather than the entry's own name.
        /// </summary>
        internal delegate void UserExists(string userFolderName);
        internal event UserExists UserExistsEvent;
        #endregion

        #region  --------------------------Public Method -------------------------------

        /// <summary>
        /// This function initialize the instance of the AD Reader Object
        /// </summary>
        internal void Init()
        {
            try
            {
                // rootDSE is read without naming a server, so it binds to a domain controller of
                // the domain this process runs in; its defaultNamingContext and dnsHostName
                // attributes supply everything else Init needs.
                m_AdRootDSE = new DirectoryEntry("LDAP://rootDSE");
                if (m_AdRootDSE.Properties["defaultNamingContext"].Value != null)
                {
                    // The root path joins the controller's DNS host name with the naming context,
                    // so every bind made through its children goes to that same controller.
                    m_AdRoot = new DirectoryEntry("LDAP://" + m_AdRootDSE.Properties["dnsHostName"].Value + "/" + m_AdRootDSE.Properties["defaultNamingContext"].Value);
                    m_DomainName = m_AdRootDSE.Properties["defaultNamingContext"].Value.ToString();

                    ExportToPstUsrCntrl.m_ADServerName = m_AdRootDSE.Properties["dnsHostName"].Value.ToString();

                    // Emptying the shared server table here means entries gathered by an earlier
                    // Init do not carry over into this walk.
                    if (ExportToPstUsrCntrl.m_ExchServerNameHashTable != null)
                        ExportToPstUsrCntrl.m_ExchServerNameHashTable.Clear();

                    if (DomainFound != null)
                    {
                        DomainFound(m_DomainName);
                    }

                    // Each top-level child is handled in its own try, so an entry that fails is
                    // logged and skipped while its remaining siblings are still read.
                    foreach (DirectoryEntry dirEntry in m_AdRoot.Children)
                    {
                        try
                        {
                            GetItems(dirEntry);
                        }
                        catch (Exception err)
                        {
                            m_objLogFile.Error("ADReader class Init() [Inside For Loop GetItems()]: " + err.Message);
                            m_objLogFile.Error("Stack Strace ::" + err.StackTrace);
                        }
                    }
                    m_AdRoot.Dispose();
                }
                else
                {
                    // Without a naming context no root can be built, so nothing is walked and no
                    // event is raised; only the log records the case.
                    m_objLogFile.Error("ADReader class Init() : m_AdRootDSE.Properties[\"defaultNamingContext\"].Value is null");
                }
                m_AdRootDSE.Dispose();
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COMException is caught before Exception because it derives from it. Both
                // handlers set the shared copy-done flag and log the error. Both show the same
                // unreachable-domain alert unless the general message contains "not operational".
                ObjectHolder.obj_isCopyDone = true;
                m_objLogFile.Error("ADReader class Init() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                Gadgets.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to connect Active Directory, The specified domain either does not exist or could not be contacted.", Gadgets.Choice.OK, Gadgets.IconType.Warning);
            }
            catch (Exception ex)
            {
                ObjectHolder.obj_isCopyDone = true;
                m_objLogFile.Error("ADReader class Init() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                // A message containing "not operational" gets an alert pointing at the Exchange
                // System Attendant service instead of the generic unreachable-domain text.
                if (ex.Message.Contains("not operational"))
                {
                    Gadgets.Util.ShowAlert("PrinoVex", MessageClass.strAppTitle, "Active directory machine is not operational,Please restart the exchange server service(Microsoft Exchange System Attendant).", Gadgets.Choice.OK, Gadgets.IconType.Warning);
                }
                else
                {
                    Gadgets.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to connect Active Directory, The specified domain either does not exist or could not be contacted.", Gadgets.Choice.OK, Gadgets.IconType.Warning);
                }
            }
        }

        #endregion -------------Public Method-----------------------

        #region -------------------- Private Function  -------------------------

        /// <summary>
        /// This function iterate trough the Active Directory Hierarchy and raises an event for each object found
        /// </summary>
        internal void GetItems(DirectoryEntry p_AdRoot)
        {
            try
            {
                // Entries with no schema class are skipped; the class is upper-cased so the case
                // labels below match however the directory spells it.
                if (p_AdRoot != null && !String.IsNullOrEmpty(p_AdRoot.SchemaClassName))
                {
                    // Any schema class other than these three, such as a group, falls through with
                    // no event, and its children are not read.
                    switch (p_AdRoot.SchemaClassName.ToUpper())
                    {
                        case "USER":
                            // Users are treated as leaves: the entry goes to the handler and
                            // nothing under it is read.
                            UserFound(p_AdRoot);
                            break;
                        case "ORGANIZATIONALUNIT":
                            if (OUFound != null)
                            {
                                OUFound(p_AdRoot.Path, p_AdRoot.Name);
                            }
                            // Organizational units are walked to any depth by calling GetItems on
                            // each child; a child that fails is logged and its siblings are still
                            // processed.
                            foreach (DirectoryEntry dirEntry in p_AdRoot.Children)
                            {
                                try
                                {
                                    GetItems(dirEntry);
                                }
                                catch (Exception err)
                                {
                                    m_objLogFile.Error("ADReader class Init() [Inside For Loop OU Iteration]: " + err.Message);
                                    m_objLogFile.Error("Stack Strace ::" + err.StackTrace);
                                }
                            }
                            break;
                        case "CONTAINER":
                            // The container name loses its CN= prefix and is upper-cased, then
                            // compared exactly with the setting, so CN=Users becomes USERS and
                            // matches only a setting written in capitals.
                            if (p_AdRoot.Name.Replace("CN=", "").ToUpper() == ConfigurationManager.AppSettings["USERS"])
                            {
                                if (UserExistsEvent != null)
                                {
                                    UserExistsEvent(ConfigurationManager.AppSettings["USERS"]);
                                }
                            }
                            // Unlike organizational units, containers are not descended: only
                            // direct children of class user are passed on, and nested containers
                            // or units inside them are ignored.
                            foreach (DirectoryEntry dirEntry in p_AdRoot.Children)
                            {
                                try
                                {
                                    switch (dirEntry.SchemaClassName.ToUpper())
                                    {
                                        case "USER":
                                            GetItems(dirEntry);
                                            break;
                                    }
                                }
                                catch (Exception err)
                                {
                                    m_objLogFile.Error("ADReader class Init() [Inside For Loop User Folder Iteration]: " + err.Message);
                                    m_objLogFile.Error("Stack Strace ::" + err.StackTrace);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                // This outer catch covers errors outside the child loops, such as reading the
                // entry's class, so such errors are logged rather than passed on to the caller.
                m_objLogFile.Error("ADReader class GetItems() : " + err.Message);
                m_objLogFile.Error("Stack Strace ::" + err.StackTrace);
            }
        }

        #endregion
    }
}
