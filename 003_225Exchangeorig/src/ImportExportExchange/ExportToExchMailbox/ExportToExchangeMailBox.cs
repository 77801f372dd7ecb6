/*
 * Imports a PST file into an Exchange mailbox through Redemption RDO sessions and reports progress
 * in a status form's grids. importPstFile logs on to the target mailbox, attaches the PST, and
 * copies it either folder by folder through openPstFile or, in duplicate-removal mode, item by
 * item. The duplicate walkers first put a text key for each item already in a destination folder
 * into a shared DataTable, then copy only PST items whose key is absent. Many helpers return their
 * result through m_objDestExchFolder, so callers clear it before a search and read it after.
 * Errors are logged and swallowed, so a failure usually ends only the current step.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Collections;
using System.Runtime.InteropServices;
using System.Configuration;

using log4net;
using log4net.Config;
using Redemption;
namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Holds the state of one import: the RDO sessions and stores, the current destination folder,
    /// directory settings, and per-type item counters that removeRowStatus shows at the end. No
    /// method here resets the counters or the key table, so a second import on the same instance
    /// adds to the first one's totals and keys.
    /// </summary>
    class ExportToExchangeMailBox
    {
        //Create variables for storing getting,storing mail infromation
        #region private variables

        RDOSession m_objDupRDOSession = null;

        //Variable Declaration
        RDOSession m_objExchSession = null;
        /// <summary>
        /// Local RDO session created and logged on by logOnSession. The PST is attached to this
        /// session, not to the Exchange session above, and importPstFile's finally block logs it
        /// off.
        /// </summary>
        RDOSession m_objRdoSession = null;
        /// <summary>
        /// PST attached by importPstFile, and attached again by AddPSTStoreToOutlookTasks. Every
        /// copy and walk starts from its IPMRootFolder, and addSubFoldersToMailbox strips its Name
        /// from folder paths.
        /// </summary>
        RDOPstStore m_objSourceStore = null;
        /// <summary>
        /// Destination store. It is either the first non-public-folder store of the Exchange
        /// session or the shared mailbox from useSharedMailboxMethod. Its Name is removed from
        /// FolderPath strings so that mailbox paths can be compared with PST paths.
        /// </summary>
        RDOStore m_objExchMailBox = null;
        /// <summary>
        /// Working destination folder shared by many methods. getExistingFolderInstance, both
        /// getFolderInstance overloads and createFolders write their result here, and the copy
        /// steps read it. Callers set it to null before a search and treat null afterwards as not
        /// found.
        /// </summary>
        RDOFolder m_objDestExchFolder = null;
        /// <summary>
        /// Item currently examined by the duplicate walkers; it is overwritten for each PST item.
        /// </summary>
        RDOMail objPSTMail = null;
        /// <summary>
        /// PST store opened under m_objDupRDOSession by CreateNewDuplicatePst and released by
        /// DuplicateLogOff.
        /// </summary>
        RDOPstStore m_objDuplicateStore = null;
        Int32 m_iflgRmvDuplicate = 0;
        /// <summary>
        /// Per-type counters. openPstFile, getSubFolderItemCount and the Pst*Item methods add to
        /// them, and removeRowStatus copies them into the completed grid. openPstFile adds source
        /// item counts whether or not each copy succeeded, while the duplicate path adds one per
        /// item it actually copied.
        /// </summary>
        Int32 m_iMailCnt = 0;
        Int32 m_iCalenderCnt = 0;
        Int32 m_iContactCnt = 0;
        Int32 m_iJournalCnt = 0;
        Int32 m_iTasksCnt = 0;
        Int32 m_iNotesCnt = 0;
        /// <summary>
        /// Table of duplicate keys. It has no columns until AddPSTStoreToOutlookMails adds the
        /// single DuplicateStr column, so that phase must run before any other duplicate phase
        /// selects from it. Keys from every phase stay in this one table.
        /// </summary>
        DataTable m_DupItemsDataTable = new DataTable();


        //Variables Declaration
        private bool m_blRemvDuplicate = false;

        /// <summary>
        /// Chooses the import path in importPstFile. True runs the five duplicate-removal phases;
        /// false copies through openPstFile. Set it before calling importPstFile.
        /// </summary>
        public bool BlRemvDuplicate
        {
            get { return m_blRemvDuplicate; }
            set { m_blRemvDuplicate = value; }
        }
        

        /// <summary>
        /// Set to true once a destination store is assigned. importPstFile copies data and logs off
        /// the Exchange session only when it is true, and no method here sets it back to false.
        /// </summary>
        bool m_bExchLogon = false;
        /// <summary>
        /// Result of the directory lookup in createActiveDirUser; getSystemMailBoxProperties also
        /// sets it.
        /// </summary>
        bool m_bUserExist = false;

        /// <summary>
        /// LDAP root for searchUser and GetDomainList, and the Exchange server used when
        /// MessageClass.strExchServerName is empty.
        /// </summary>
        string m_strServerName = null;
        /// <summary>
        /// Domain name, held in one of two forms. importPstFile stores it as given, for example
        /// corp.example.com, which createDCString splits. createActiveDirUser strips ".com" so that
        /// createMailBoxUser can append its own DC=com.
        /// </summary>
        string m_strDomainName = null;
        string m_strMailStoreName = null;
        string m_strNsfName = null;
        /// <summary>
        /// Home database, transfer agent and home-server values that createMailBoxUser writes onto
        /// a new user. They come from ExchangeInfoClass in createActiveDirUser or from
        /// getSystemMailBoxProperties.
        /// </summary>
        string m_strHomeMDBPath = null;
        string m_strHomeMTAPath = null;
        string m_strExchHomeServerName = null;
        /// <summary>
        /// Credentials for the LDAP binds in searchUser and searchUserDomainQuery; only
        /// importPstFile sets them.
        /// </summary>
        string m_strExchUserName = null;
        string m_strExchPassword = null;

        /// <summary>
        /// Status form. Every grid change goes through its Invoke with one of the delegates below.
        /// Its grdvwCurrent and grdvwComplete grids hold one row per mailbox, found by the mailbox
        /// name in the first cell.
        /// </summary>
        StatusReport m_objStatusReport;
        ArrayList arrDomainLst;
       
        //For folder list
        ArrayList m_objFolderList = new ArrayList();
        #endregion

        #region public delegate

             /// <summary>
             /// Shared log4net logger, created once by the static constructor.
             /// </summary>
             public static ILog m_objLogFile = null;
             /// <summary>
             /// The six update delegates share the (status, mailbox name) shape of the
             /// update*Status methods; the status passed is "Processing" or "Completed".
             /// </summary>
             public delegate void UpdateMailDelegate(string strStatus, string strMailboxName);
            public delegate void UpdateContactDelegate(string strStatus, string strMailboxName);
            public delegate void UpdateCalenderDelegate(string strStatus, string strMailboxName);
            public delegate void UpdateJournalDelegate(string strStatus, string strMailboxName);
            public delegate void UpdateNotesDelegate(string strStatus, string strMailboxName);
            public delegate void UpdateTasksDelegate(string strStatus, string strMailboxName);
            /// <summary>
            /// Matches removeRowStatus, which moves a finished mailbox's row to the completed grid.
            /// </summary>
            public delegate void RemoveRowDelegate(string strMailboxName);
        #endregion
        /// <summary>
        /// Runs once for the type before its first use, so every instance logs through the same
        /// named logger.
        /// </summary>
        static ExportToExchangeMailBox()
        {
            m_objLogFile = LogManager.GetLogger("ExportToExchangeMailBox class");
        }
        

        #region public methods

        /// <summary>
        /// Stores the status form and starts an empty key table and folder list.
        /// XmlConfigurator.Configure reloads the log4net settings from the application
        /// configuration each time an instance is built.
        /// </summary>
        public ExportToExchangeMailBox(StatusReport p_objStatusReport)
        {
            //Defining variables
            m_DupItemsDataTable = new DataTable();
            m_objFolderList = new ArrayList();
           
            //Assigning values
            m_objStatusReport = p_objStatusReport;

            XmlConfigurator.Configure();
            m_objLogFile.Debug("--------------------------- ExportToExchangeMailBox Class -----------------------------");

        }

        /// <summary>
        /// Looks up the mailbox user in the directory and creates the account when it is absent.
        /// The Exchange placement values are copied from p_objExchInfo into fields first, because
        /// createMailBoxUser reads them from there. Any error is logged and the call returns
        /// normally.
        /// </summary>
        public void createActiveDirUser(ExchangeInfoClass p_objExchInfo, string p_strPstPath, string p_strMailboxName)
        {
            try
            {
                m_objStatusReport.flag_StatusReport = 1;

                m_strDomainName = p_objExchInfo.m_strDomainName;
                m_strServerName = p_objExchInfo.m_strServerName;
                m_strMailStoreName = p_objExchInfo.m_strMailStoreName;
                m_strHomeMDBPath= p_objExchInfo.m_strHomeMDBPath;
                m_strHomeMTAPath= p_objExchInfo.m_strHomeMTAPath;
                m_strExchHomeServerName= p_objExchInfo.m_strExchHomeServerName;


                // Strips ".com" from the domain, so example.com becomes example, because
                // createMailBoxUser builds DC=<domain>,DC=com itself.
                m_strDomainName = m_strDomainName.Replace(".com", "");
                // searchUser binds with m_strExchUserName and m_strExchPassword as they currently
                // stand; this method does not set them.
                m_bUserExist = searchUser(p_strMailboxName);
                if (!m_bUserExist)
                {
                    createMailBoxUser(p_strMailboxName);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class createActiveDirUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs one whole import: it logs on, attaches the PST, copies it and moves the grid row,
        /// then tears everything down in finally. The RDO calls depend on the four fields set
        /// first, and the finally block runs the teardown even when logon or copying fails.
        /// </summary>
        public void importPstFile(string p_strPstPath, string p_strMailboxName, string p_strServerName, string p_strDomainName, string p_strExchUserName, string p_strExchPwd, string p_strUserOUPath)
        {
            Impersonator objImpUser = null;
            try
            {

                m_strServerName = p_strServerName;
                m_strDomainName = p_strDomainName;
                m_strExchUserName = p_strExchUserName;
                m_strExchPassword = p_strExchPwd;
                
                // The local session comes first. The mailbox logon follows because its LDAP query
                // needs the domain, user name and password fields that were just set.
                logOnSession();

                logOnToExchMailBox(p_strMailboxName, p_strUserOUPath);

                // Impersonation starts after the mailbox logon and covers attaching and copying
                // the PST; the finally block undoes it.
                objImpUser = new Impersonator(p_strExchUserName, p_strDomainName, p_strExchPwd);
                // Attaches the PST to the local session; the 1 and the empty string are passed
                // straight to Redemption.
                m_objSourceStore = m_objRdoSession.Stores.AddPSTStore(p_strPstPath, 1, "");



                // When neither logon path found a mailbox, nothing is copied and the mailbox's row
                // stays in the current grid.
                if (m_bExchLogon)
                {
                    if (m_blRemvDuplicate == true)
                    {
                        // Duplicate mode runs mail first because that phase adds the key column
                        // the later phases use. The tasks phase receives the path because it
                        // attaches the PST again.
                        AddPSTStoreToOutlookMails(p_strMailboxName);
                        AddPSTStoreToOutlookContact(p_strMailboxName);
                        AddPSTStoreToOutlookCalender(p_strMailboxName);
                        AddPSTStoreToOutlookJournal(p_strMailboxName);
                        AddPSTStoreToOutlookTasks(p_strPstPath, p_strMailboxName);
                        m_objLogFile.Error("AddPSTStoreToOutlookTasks in importPst file of Export to exchange mailbox.cs completed");
                    }
                    else
                    {
                        openPstFile(p_strPstPath, p_strMailboxName);
                        m_objLogFile.Error("OpenPstFile in importPst file of Export to exchange mailbox.cs for Completed");
                    
                    }
                    // Moves the row to the completed grid together with the final counters.
                    m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), p_strMailboxName);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class importPstFile() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            finally
            {
                // Teardown order: Exchange logoff, undo impersonation, detach the PST, log off the
                // local session, then release the COM references. releaseResources comes last
                // because it nulls m_objSourceStore, which Remove still needs.
                if (m_bExchLogon)
                {
                    m_objExchSession.Logoff();
                }

                if (objImpUser != null)
                {
                    objImpUser.UndoImpersonation();
                }
                // Detaching has its own try, so a failure here still lets the local logoff and the
                // release run.
                try
                {
                    m_objSourceStore.Remove();
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("ExportToExchangeMailBox Class importPstFile()[RemovePstFromOutlook] : " + ex.Message);
                }

                m_objRdoSession.Logoff();
                releaseResources();
            }
        }

        #endregion

        /// <summary>
        /// Opens a separate RDO session on a PST at p_strDestPstPath with the display name
        /// Duplicates. It tries a Unicode store first and, if that throws, calls LogonPstStore
        /// again with the value 3. Errors are logged and the fields may stay null; DuplicateLogOff
        /// closes whatever this opened.
        /// </summary>
        internal void CreateNewDuplicatePst(string p_strDestPstPath)
        {
            try
            {
                m_objDupRDOSession = new RDOSessionClass();
                try
                {
                    m_objDuplicateStore = m_objDupRDOSession.LogonPstStore(p_strDestPstPath, rdoStoreType.olStoreUnicode, "Duplicates", null, null);
                }
                catch
                {
                    m_objDuplicateStore = m_objDupRDOSession.LogonPstStore(p_strDestPstPath, 3, "Duplicates", null, null);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + "PSTMerge    ->  createNewMergePst    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }

        }
        /// <summary>
        /// Logs off the duplicate session and releases its COM objects. Any exception is swallowed,
        /// including the one thrown when the session was never created, and in that case nothing is
        /// released.
        /// </summary>
        internal void DuplicateLogOff()
        {
            try
            {
                m_objDupRDOSession.Logoff();
                if (m_objDuplicateStore != null)
                {
                    Marshal.ReleaseComObject(m_objDuplicateStore);
                }
                if (m_objDupRDOSession != null)
                {
                    Marshal.ReleaseComObject(m_objDupRDOSession);
                }
            }
            catch 
            {
            }

        }



        /// <summary>
        /// Method to release resources
        /// </summary>
        private void releaseResources()
        {

            // Releases the COM references held in the destination folder, mailbox and source store
            // fields and clears them, so a later import on this instance starts from nulls.
            // importPstFile logs off the sessions before calling this.
            try
            {
                if (m_objDestExchFolder != null)
                {
                    Marshal.ReleaseComObject(m_objDestExchFolder);
                }
           
            
                if (m_objExchMailBox != null)
                {
                    Marshal.ReleaseComObject(m_objExchMailBox);
                }

                if (m_objSourceStore != null)
                {
                    Marshal.ReleaseComObject(m_objSourceStore);
                }
                m_objDestExchFolder = null;
                m_objExchMailBox = null;
                m_objSourceStore = null;               


            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox Class releaseResources() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to search user in active directory
        /// </summary>
        private bool searchUser(string p_strMailboxName)
        {
            bool p_bUserExist = false;

            try
            {
                // DoEvents lets the current thread's pending window messages run between the slow
                // directory calls.
                Application.DoEvents();

                Application.DoEvents();
                using DirectoryEntry objndEntry = new DirectoryEntry("LDAP://" + m_strServerName, m_strExchUserName,
                    m_strExchPassword, AuthenticationTypes.Secure);

                using DirectorySearcher objSearch = new DirectorySearcher(objndEntry);

                objSearch.Filter = "(&(objectClass=user)(objectcategory=person))";
                using SearchResultCollection col = objSearch.FindAll();
                DirectoryEntry obUsr;
                foreach (SearchResult strResult in col)
                {
                    Application.DoEvents();
                    obUsr = strResult.GetDirectoryEntry();
               
                    // Users with no mail attribute are skipped before the nickname is read.
                    if(obUsr.Properties["mail"].Value !=null && obUsr.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                    {
                            p_bUserExist = true;
                    }
                    // Each entry from GetDirectoryEntry is disposed inside the loop. The using
                    // declarations dispose the root entry, the searcher and the result collection
                    // when the method exits.
                    obUsr.Dispose();

                    Application.DoEvents();
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class searchUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return p_bUserExist;

        }

        /// <summary>
        /// method to search user in active directory
        /// </summary>
        private bool searchCurrUser(string p_strMailboxName)
        {

            bool p_bUserExist = false;
            string p_strDomainName = m_strDomainName.Replace(".com", "");
            try
            {
                arrDomainLst = new ArrayList();
                // GetDomainList returns an empty list when its search fails; the loop then matches
                // nothing and the result is false.
                arrDomainLst = GetDomainList(m_strServerName);

                foreach (string strDomain in arrDomainLst)
                {
                    // code to Identify the current Domain in domain list
                    if (strDomain == p_strDomainName)
                    {
                        DirectoryEntry objGroupEntry = new DirectoryEntry("LDAP://" + strDomain + "/CN=Users," + "DC=" + p_strDomainName + ",DC=com");

                        foreach (DirectoryEntry strDomainMember in objGroupEntry.Children)
                        {
                            Application.DoEvents();
                            if(strDomainMember.Properties["mail"].Value !=null && strDomainMember.Properties["mailnickname"].Value.ToString() == p_strMailboxName)
                            {
                                p_bUserExist = true;
                            }
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class searchCurrUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return p_bUserExist;

        }


        /// <summary>
        /// method to Get domain list
        /// </summary>
        private ArrayList GetDomainList(string p_strServerName)
        {
            ArrayList p_arrDomainNames = new ArrayList();
            try
            {
                DirectoryEntry objGroupEntry = new DirectoryEntry("LDAP://" + p_strServerName);
                DirectorySearcher objSearch = new DirectorySearcher(objGroupEntry);
                objSearch.Filter = "objectCategory=Domain";
                SearchResultCollection objResultCol = objSearch.FindAll();
                foreach (SearchResult objResult in objResultCol)
                {
                    ResultPropertyCollection Rescol = objResult.Properties;
                    foreach (Object myCollection in Rescol["name"])
                    {
                        p_arrDomainNames.Add(myCollection.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class GetDomainList() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return p_arrDomainNames;
        }


        /// <summary>
        /// method to create new user in active directory
        /// </summary>
        private string createMailBoxUser(string p_strMailBoxName)
        {
            string p_strMailboxName = null;
            string p_strNTName = null;
            try
            {
                p_strMailboxName = p_strMailBoxName;
                p_strNTName = p_strMailBoxName;
                DirectoryEntry AdObj = new DirectoryEntry("LDAP://" + m_strDomainName
                    + "/CN=Users,DC=" + m_strDomainName + ",DC=com");

                // Children.Add only prepares the entry; nothing exists on the server until
                // CommitChanges.
                DirectoryEntry newObj = AdObj.Children.Add("cn=" + p_strNTName, "user");
                newObj.Properties["sAMAccountName"].Add(p_strMailboxName);
                newObj.Properties["homeMTA"].Value = m_strHomeMTAPath;
                newObj.Properties["homeMDB"].Value = m_strHomeMDBPath;
                newObj.Properties["mailNickname"].Value = p_strMailboxName;
                newObj.Properties["userPrincipalName"].Value = p_strMailboxName + "@" + m_strDomainName + ".com";
                newObj.Properties["msExchHomeServerName"].Value = m_strExchHomeServerName;

                // The object is committed with its attributes first. userAccountControl is then
                // set and written in a second commit on the entry that now exists.
                newObj.CommitChanges();
                newObj.Properties["userAccountControl"].Value = 514;
                newObj.CommitChanges();



            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class createMailBoxUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return p_strMailboxName;
        }


        /// <summary>
        /// Method to logon to destination exchange mailbox
        /// </summary>
        private void logOnToExchMailBox(string p_strMailBoxUsrName, string p_strUserOUPath)
        {
            
            // Opens a new RDO session on the destination mailbox. searchUserDomainQuery first
            // finds the user in the given OU and supplies the legacyExchangeDN. On success
            // m_objExchMailBox and m_bExchLogon are set. If the user is not found nothing is set,
            // and any exception hands over to useSharedMailboxMethod.
            bool bUserExist = false;
            string legacyExchangeDN = null;
            try
            {                
                Application.DoEvents();
                m_objExchSession = new RDOSessionClass();
                bUserExist = searchUserDomainQuery(p_strUserOUPath, p_strMailBoxUsrName,out legacyExchangeDN);
				#region code to get the username
                // An empty or missing DN falls back to the plain mailbox name so that the logon
                // still has an identifier.
                if (legacyExchangeDN == "" || legacyExchangeDN == null)
                {
                	// if the username provided by the user is null then this will take the user id 
         	       legacyExchangeDN = p_strMailBoxUsrName;
                }
				#endregion
				
                if (bUserExist)
                {
                    // A server name held in MessageClass.strExchServerName takes precedence;
                    // otherwise the LDAP server name is used.
                    if (MessageClass.strExchServerName != "" && MessageClass.strExchServerName != null)
                    {
                        m_objExchSession.LogonExchangeMailbox(legacyExchangeDN, MessageClass.strExchServerName);
                    }
                    else
                    {
                        m_objExchSession.LogonExchangeMailbox(legacyExchangeDN, m_strServerName);
                    }

                    // Takes the first store whose name does not contain Public Folders. The second
                    // check ends the loop at a public-folder store only when m_bExchLogon was
                    // already true on this instance.
                    foreach (RDOStore objRDOStore in m_objExchSession.Stores)
                    {

                        if (!objRDOStore.Name.Contains("Public Folders"))
                        {
                            m_objExchMailBox = objRDOStore;
                            m_bExchLogon = true;
                            break;
                        }
                        if (m_bExchLogon)
                        {
                            break;
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : "+Ex.Message);
                m_objLogFile.Error("Stack Trace ::"+Ex.StackTrace);
                m_objLogFile.Error("Run GetSharedMailbox method -> ");
                // Any failure in the logon path, including a failed LogonExchangeMailbox, retries
                // through the shared-mailbox route with the DN found so far.
                useSharedMailboxMethod(p_strMailBoxUsrName, legacyExchangeDN);
            }
        }

        private void useSharedMailboxMethod(string p_strMailBoxUsrName,String legacyExchangeDN)
        {
            // Fallback logon. It logs the Exchange session off if it is logged on, logs on again
            // with no arguments, opens the mailbox named by legacyExchangeDN through
            // GetSharedMailbox, and marks the logon as done. A failure is logged and leaves
            // m_bExchLogon unchanged, so on a fresh instance importPstFile then skips the copy.
            RDOStore rdoStore = null;
            try
            {
                if (m_objExchSession.LoggedOn)
                {
                    m_objExchSession.Logoff();
                }                
                m_objExchSession.Logon();
                rdoStore = m_objExchSession.GetSharedMailbox(legacyExchangeDN);
                m_objExchMailBox = rdoStore;
                m_bExchLogon = true;
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> useSharedMailboxMethod() : " + Ex.Message);
                m_objLogFile.Error("Stack Trace :: "+Ex.StackTrace);
            }

        }

        /// <summary>
        /// method to search for user in domain usinf query
        /// </summary>
        private bool searchUserDomainQuery(string p_strUserFolderName, string p_strMailboxName, out string legacyExchangeDN)
        {
            bool p_bUserExist = false;

            //Initialisation of variable
            string p_strDCString = null;
            string p_strDomainDN = null;
            legacyExchangeDN = null;
            try
            {
                //creating a dc string consisting of all parts of a domain

                createDCString(m_strDomainName, out p_strDCString, out p_strDomainDN);
                //creating a direcory entry
                //added authentication type as secure
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + m_strDomainName 
                    + "/" + p_strUserFolderName + "," + p_strDCString, m_strExchUserName, m_strExchPassword, AuthenticationTypes.Secure);

                foreach (DirectoryEntry child in entry.Children)
                {
                    // A child entry that throws is logged and skipped, so one bad entry does not
                    // end the search.
                    try
                    {
                        Application.DoEvents();
                        // ToUpper on both sides makes the nickname comparison case-insensitive;
                        // entries with no mail value are skipped first.
                        if (child.Properties["mail"].Value != null && child.Properties["mailnickname"].Value.ToString().ToUpper() == p_strMailboxName.ToUpper())
                        {
                            p_bUserExist = true;
                            legacyExchangeDN = child.Properties["legacyExchangeDN"].Value.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("ExportToExchangeMailBox class -> searchUserDomainQuery() forloop : " + ex.Message);                    
                    }
                    // Stops at the first match, so only one DN is returned.
                    if (p_bUserExist)
                    {
                        break;
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> searchUserDomainQuery() : "+ex.Message);
                m_objLogFile.Error("Stack Trace :: "+ex.StackTrace);
                m_objLogFile.Error("Unable to find the user in AD named : "+p_strMailboxName);
            }
            return p_bUserExist;

        }

        /// <summary>
        /// method to create user dc string
        /// </summary>
        private void createDCString(string p_strDomainName,out string p_strDCString, out string p_strDomainDN)
        {
            //initialisation of variables
            string[] strDomainNameSlices = null;
            // Turns a dotted domain into an LDAP DC list and into the domain minus its last label.
            // corp.example.com splits into corp, example and com, giving DC=corp,DC=example,DC=com
            // and domain DN corp.example. Both out values stay null if the split throws, for
            // example on a null domain.
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder sbDomainBuilder = new StringBuilder();
            try
            {
                //creating slices of domain use "."
                strDomainNameSlices = p_strDomainName.Split('.');
                p_strDomainDN = p_strDomainName.Replace("."+strDomainNameSlices[strDomainNameSlices.Length-1].ToString(), "");

                //appendng each slice to make DC 
                foreach (string slice in strDomainNameSlices)
                {
                    sbDomainBuilder.Append("DC=" + slice + ",");
                }
                p_strDCString = sbDomainBuilder.ToString();
                //trimimg the tailing comma
                p_strDCString = p_strDCString.TrimEnd(',');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class createDCString() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
                m_objLogFile.Debug("p_strDCString : "+p_strDCString);
            }

        }

        /// <summary>
        /// Method to logon to the RDO session
        /// </summary>
        private void logOnSession()
        {
            // Creates the local RDO session and logs on with no arguments; a failure is logged and
            // the method returns normally.
            try
            {
                m_objRdoSession = new RDOSessionClass();
                m_objRdoSession.Logon();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class logOnSession() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to open the pst file
        /// </summary>
        private void openPstFile(string p_strPstPath, string p_strMailboxName)
        {
            //Initialisation of variables
            try
            {                
                // Copies the PST's top-level folders into the mailbox. A folder with no
                // same-named, same-typed folder anywhere in the mailbox is copied whole under the
                // mailbox's IPM root. A folder with a match has its items copied one by one into
                // that match and its subfolders copied beneath it. Mail status goes to Processing
                // at the start and Completed at the end; the other types' statuses change only
                // around item copies into a matched folder.
                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Processing", p_strMailboxName);
                //for each root folder in pst 
                foreach (object objFolder in m_objSourceStore.IPMRootFolder.Folders)
                {
                    Application.DoEvents();
                    RDOFolder objSourceFolder = (RDOFolder)objFolder;
                    m_objDestExchFolder = null;
                    // getExistingFolderInstance searches the whole mailbox tree, not just the
                    // root, and reports through m_objDestExchFolder, which was cleared just
                    // before.
                    getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, objSourceFolder.Name, objSourceFolder.DefaultItemType);
                    if (m_objDestExchFolder == null)
                    {
                        // No match: the folder, with its items and subfolders, is copied in one
                        // call, and only its own item count is added here.
                        objSourceFolder.CopyTo(m_objExchMailBox.IPMRootFolder);

                        // Maps DefaultItemType to a counter: 0 mail, 1 calendar, 2 contact, 3
                        // tasks, 4 journal, 5 notes. Any other type is not counted.
                        switch (objSourceFolder.DefaultItemType)
                        {
                            case 2:
                                m_iContactCnt += objSourceFolder.Items.Count;
                                break;
                            case 1:
                                m_iCalenderCnt += objSourceFolder.Items.Count;
                                break;
                            case 4:
                                m_iJournalCnt += objSourceFolder.Items.Count;
                                break;
                            case 3:
                                m_iTasksCnt += objSourceFolder.Items.Count;
                                break;
                            case 5:
                                m_iNotesCnt += objSourceFolder.Items.Count;
                                break;
                            case 0:
                                m_iMailCnt += objSourceFolder.Items.Count;
                                break;
                        }
                        Application.DoEvents();
                    }
                    else
                    {
                        Application.DoEvents();
                        // Match found: items are copied one at a time so that a failing item is
                        // logged and the rest still go through. RDO item indexes start at 1, so
                        // count runs from 1 to Items.Count.
                        switch (objSourceFolder.DefaultItemType)
                        {
                            case 2:
                                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Processing", p_strMailboxName);
                                for (int count = 1; count <= objSourceFolder.Items.Count; count++)
                                {
                                    try
                                    {
                                          objSourceFolder.Items[count].CopyTo(m_objDestExchFolder);
                                      }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                                        m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                    }
                                }
                                m_iContactCnt += objSourceFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Completed", p_strMailboxName);
                                break;
                            case 1:
                                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Processing", p_strMailboxName);
                                for (int count = 1; count <= objSourceFolder.Items.Count; count++)
                                {
                                    try
                                    {
                                        // Items of calendar-counted folders go through copyMail,
                                        // which rebuilds items with unlisted message classes from
                                        // a saved MSG file.
                                        RDOMail objApp = objSourceFolder.Items[count];
                                        copyMail(objApp, m_objDestExchFolder);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                                        m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                    }
                                }

                                m_iCalenderCnt += objSourceFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Completed", p_strMailboxName);
                                break;
                            case 4:
                                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "Processing", p_strMailboxName);
                                for (int count = 1; count <= objSourceFolder.Items.Count; count++)
                                {
                                    try
                                    {
                                        objSourceFolder.Items[count].CopyTo(m_objDestExchFolder);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                                        m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                    }
                                }
                                m_iJournalCnt += objSourceFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "Completed", p_strMailboxName);
                                break;
                            case 3:
                                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Processing", p_strMailboxName);
                                for (int count = 1; count <= objSourceFolder.Items.Count; count++)
                                {
                                    try
                                    {
                                        objSourceFolder.Items[count].CopyTo(m_objDestExchFolder);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                                        m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                    }
                                }
                                m_iTasksCnt += objSourceFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Completed", p_strMailboxName);
                                break;
                            case 5:
                                m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), "Processing", p_strMailboxName);
                                for (int count = 1; count <= objSourceFolder.Items.Count; count++)
                                {
                                    try
                                    {
                                        objSourceFolder.Items[count].CopyTo(m_objDestExchFolder);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                                        m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                    }
                                }
                                m_iNotesCnt += objSourceFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), "Completed", p_strMailboxName);
                                break;
                            case 0:
                                for (int count = 1; count <= objSourceFolder.Items.Count; count++)
                                {
                                    try
                                    {
                                        objSourceFolder.Items[count].CopyTo(m_objDestExchFolder);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                                        m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                    }
                                }
                                m_iMailCnt += objSourceFolder.Items.Count;
                                break;
                        }
                        // Subfolders of a matched folder are copied under the matched destination.
                        // When a subfolder copy throws, addSubFoldersToMailbox merges its items
                        // into an existing destination subfolder with the same path instead.
                        if (objSourceFolder.Folders.Count > 0)
                        {
                            foreach (RDOFolder objSubFolder in objSourceFolder.Folders)
                            {
                                try
                                {
                                    objSubFolder.CopyTo(m_objDestExchFolder);
                                }
                                catch (Exception)
                                {
                                    addSubFoldersToMailbox(objSubFolder);
                                }
                            }
                        }
                        Application.DoEvents();
                    }
                    // Runs for both branches. Nested item counts are added separately because the
                    // switches above count only the top-level folder.
                    if (objSourceFolder.Folders.Count > 0)
                    {
                        getSubFolderItemCount(objSourceFolder);
                    }
                }
                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Completed", p_strMailboxName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }
        }


        private void copyMail(RDOMail rdoMail, RDOFolder f_objDestFolder)
        {

            try
            {
                // Copies one item into f_objDestFolder. An item whose MessageClass is not one of
                // the eight listed classes is saved as an MSG file, imported into a new item of
                // the folder's default type, and saved. Items of the listed classes are copied
                // directly. Errors are logged and the item is skipped.
                RDOFolder2 objFolder = (RDOFolder2)f_objDestFolder;

                //if mail is not a valid mail then temporarily export it
                //and then import...will populate correct fields.
                if (rdoMail.MessageClass != "IPM.Note" && rdoMail.MessageClass != "IPM.Appointment" && rdoMail.MessageClass != "IPM.Task" && rdoMail.MessageClass != "IPM.TaskRequest.Accept" && rdoMail.MessageClass != "IPM.TaskRequest.Decline" && rdoMail.MessageClass != "IPM.TaskRequest" && rdoMail.MessageClass != "IPM.TaskRequest.Update" && rdoMail.MessageClass != "IPM.Contact")
                {
                    // One file per worker thread: several PST files are imported at the same time.
                    string strTempPath = Application.StartupPath + @"\import_" + System.Threading.Thread.CurrentThread.ManagedThreadId + ".msg";
                    // The MSG file sits next to the executable, and the same path is reused for
                    // each such item on the same thread.
                    rdoMail.SaveAs(strTempPath, rdoSaveAsType.olMSG);
                    RDOMail objTempMail = objFolder.Items.Add(objFolder.DefaultItemType);
                    objTempMail.Import(strTempPath, rdoSaveAsType.olMSG);
                    objTempMail.Save();
                }
                else
                {
                    rdoMail.CopyTo(objFolder);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst    ->  copyMail    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }

        }
        /// <summary>
        /// method to add sub folders to mailbox
        /// </summary>
        private void addSubFoldersToMailbox(RDOFolder p_objSubFolder)
        {

            try
            {
                // Fallback used when copying a whole subfolder fails. It strips the PST store name
                // from the subfolder's path and asks checkFolderInMailbox for a direct child of
                // m_objDestExchFolder with the same relative path. With no such child it retries
                // the whole-folder copy; otherwise it copies the items one by one into that child,
                // and a failing item ends the item loop and is logged.
                RDOFolder2 p_objSubFolder2 = (RDOFolder2)p_objSubFolder;
                string p_strSourceFolderPath = p_objSubFolder2.FolderPath;
                // For a store named Archive, \\Archive\Inbox\Sub becomes \\\Inbox\Sub, the same
                // shape that checkFolderInMailbox makes from mailbox paths.
                p_strSourceFolderPath = p_strSourceFolderPath.Replace(m_objSourceStore.Name, "");
                RDOFolder p_objParentFolder = checkFolderInMailbox((RDOFolder2)m_objDestExchFolder, p_strSourceFolderPath);
                if (p_objParentFolder == null)
                {
                    p_objSubFolder.CopyTo(m_objDestExchFolder);
                }
                else
                {
                    for (int count = 1; count <= p_objSubFolder.Items.Count; count++)
                    {
                        p_objSubFolder.Items[count].CopyTo(p_objParentFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class addSubFoldersToMailbox() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.Message);
            }
        }

        /// <summary>
        /// method to check subfolders in Destination Mailbox
        /// </summary>
        private RDOFolder checkFolderInMailbox(RDOFolder2 objParentFolder, string p_strSourceFolderPath)
        {


            // Returns the first direct child of objParentFolder whose name ends
            // p_strSourceFolderPath and whose path, with the mailbox store name removed, equals
            // that path ignoring case. It returns null when there is none or on an error. Only one
            // level is searched.
            RDOFolder objFolder = null;

            try
            {

                foreach(RDOFolder2 objSubFolder in objParentFolder.Folders)
                {
                    
                   string p_strFolderPath = objSubFolder.FolderPath;
                   p_strFolderPath = p_strFolderPath.Replace(m_objExchMailBox.Name, "");

                    
                    // For the source \\\Inbox\Sub, the mailbox child \\Mailbox\Inbox\Sub becomes
                    // \\\Inbox\Sub once the store name is removed, and it also ends in \Sub, so it
                    // matches.
                    if (p_strSourceFolderPath.EndsWith("\\" + objSubFolder.Name, StringComparison.OrdinalIgnoreCase) && p_strFolderPath.Equals(p_strSourceFolderPath, StringComparison.OrdinalIgnoreCase))
                    {
                        objFolder = objSubFolder;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class checkFolderInMailbox() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return objFolder;



        }

        /// <summary>
        /// method to get item count in subfolders
        /// </summary>
        private void getSubFolderItemCount(RDOFolder p_objParentFolder)
        {
            // Adds the item count of every folder below p_objParentFolder into the counter chosen
            // by its DefaultItemType, recursing depth-first. Types outside 0 to 5 are not counted.
            // An exception stops the walk at that level and is logged.
            try
            {
                foreach (RDOFolder objSubFolder in p_objParentFolder.Folders)
                {
                    switch (objSubFolder.DefaultItemType)
                    {
                        case 2:

                            m_iContactCnt += objSubFolder.Items.Count;
                            break;
                        case 1:

                            m_iCalenderCnt += objSubFolder.Items.Count;
                            break;
                        case 4:

                            m_iJournalCnt += objSubFolder.Items.Count;
                            break;
                        case 3:

                            m_iTasksCnt += objSubFolder.Items.Count;
                            break;
                        case 5:

                            m_iNotesCnt += objSubFolder.Items.Count;
                            break;
                        case 0:

                            m_iMailCnt += objSubFolder.Items.Count;
                            break;
                    }

                    //if subfolders are there then again goto getsubFolderItemCount
                    if (objSubFolder.Folders.Count > 0)
                    {
                        getSubFolderItemCount(objSubFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox Class getSubFolderItemCount() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to get the existing folder
        /// </summary>
        private void getExistingFolderInstance(RDOFolder p_objRootFolder, string p_strFolderToAssign, int p_iFolderType)
        {
            // Depth-first search of the mailbox tree for a folder named p_strFolderToAssign,
            // ignoring case, whose DefaultItemType is p_iFolderType; the result goes into
            // m_objDestExchFolder. A match ends the loop at its own level. A match found by a
            // recursive call does not stop the caller's loop, so a later matching sibling can
            // replace it.
            try
            {
                foreach (RDOFolder objSubFolder in (p_objRootFolder).Folders)
                {

                    if (objSubFolder.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase) && objSubFolder.DefaultItemType == p_iFolderType)
                    {
                        m_objDestExchFolder = objSubFolder;
                        break;
                    }

                    if (objSubFolder.Folders.Count > 0)
                    {
                        getExistingFolderInstance(objSubFolder, p_strFolderToAssign, p_iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getExistingFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// method to get a folder instance
        /// </summary>
        private RDOFolder getFolderInstance(RDOFolder objRootFolder, string strFolderToFind, int iFolderType)
        {
            // Returns the last direct child of objRootFolder that has the given name, ignoring
            // case, and the given item type, or null. Errors are logged and the value found so far
            // is returned.
            RDOFolder objReqFolder = null;
            try
            {
                foreach (RDOFolder objSubFolder in (objRootFolder).Folders)
                {

                    if (objSubFolder.Name.Equals(strFolderToFind, StringComparison.OrdinalIgnoreCase) && objSubFolder.DefaultItemType == iFolderType)
                    {
                        objReqFolder = objSubFolder;
                    }

                    if (objSubFolder.Folders.Count > 0)
                    {
                        getFolderInstance(objSubFolder, strFolderToFind, iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return objReqFolder;

        }

        /// <summary>
        /// method to get the system mailbox properties
        /// </summary>
        private void getSystemMailBoxProperties()
        {

            try
            {
                DirectoryEntry AdObj = new DirectoryEntry("LDAP://" + m_strDomainName);
                AdObj.AuthenticationType = AuthenticationTypes.Secure;

                DirectorySearcher objSearch = new DirectorySearcher(AdObj);

                objSearch.Filter = "(&(objectClass=user)(objectcategory=person))";
                SearchResultCollection col = objSearch.FindAll();
                DirectoryEntry obUsr;

                foreach (SearchResult strResult in col)
                {
                    obUsr = strResult.GetDirectoryEntry();

                    if (obUsr.Properties["mail"].Value !=null)
                    {
                        String p_strMailNickName = null;
                        String p_strSysMBHomeMDB=null;                
                        String p_strCn = obUsr.Properties["cn"].Value.ToString();
                        p_strMailNickName = obUsr.Properties["mailNickname"].Value.ToString();
                        p_strSysMBHomeMDB = Convert.ToString(obUsr.Properties["homeMDB"].Value);                
                        
                        // Only the first comma-separated part of homeMDB is compared. For
                        // CN=Store1,CN=Group,... that part is CN=Store1, matched ignoring case
                        // against CN=<store name>.
                        if (p_strSysMBHomeMDB.Split(',')[0].Equals("CN=" + m_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                        {
                            m_strHomeMDBPath = p_strSysMBHomeMDB;
                            m_strHomeMTAPath = obUsr.Properties["homeMTA"].Value.ToString();
                            m_strExchHomeServerName = obUsr.Properties["msExchHomeServerName"].Value.ToString();

                        }

                        if(p_strMailNickName == m_strNsfName)
                        m_bUserExist = true;
                        
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getSystemMailBoxProperties() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// method to add initial rows in Datagridview
        /// </summary>
        private void addInitialRow(string strMailBoxName)
        {
            // Adds a current-grid row for the mailbox with the pending image in the five cells
            // after the name. The update methods later find the row by the name in cell 0.
            try
            {
                 m_objStatusReport.grdvwCurrent.Rows.Add(strMailBoxName, ExportMigration.Properties.Resources.pending, ExportMigration.Properties.Resources.pending, ExportMigration.Properties.Resources.pending, ExportMigration.Properties.Resources.pending, ExportMigration.Properties.Resources.pending);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }


        /// <summary>
        /// method to update mails Status
        /// </summary>
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            // Sets cell 1, the mail column, of every current-grid row named p_strMailboxName to
            // the processing or complete image. Any other status string leaves the cell unchanged.
            // The sibling methods below do the same for cells 2 to 6.
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    // The row is found by comparing the first cell's text exactly, so names that
                    // differ only in case are different rows.
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                dgvRow.Cells[1].Value = ExportMigration.Properties.Resources.processing;
                                break;
                            case "Completed":
                                dgvRow.Cells[1].Value = ExportMigration.Properties.Resources.complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateMailsStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }


        /// <summary>
        /// method to update contacts Status
        /// </summary>
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            // Same matching as updateMailsStatus; writes cell 2, the contact column.
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                dgvRow.Cells[2].Value = ExportMigration.Properties.Resources.processing;
                                break;
                            case "Completed":
                                dgvRow.Cells[2].Value = ExportMigration.Properties.Resources.complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateContactsStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// method to update calender Status
        /// </summary>
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            // Same matching as updateMailsStatus; writes cell 3, the calendar column.
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                dgvRow.Cells[3].Value = ExportMigration.Properties.Resources.processing;
                                break;
                            case "Completed":
                                dgvRow.Cells[3].Value = ExportMigration.Properties.Resources.complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateCalenderStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to update journal Status
        /// </summary>
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            // Same matching as updateMailsStatus; writes cell 4, the journal column.
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                dgvRow.Cells[4].Value = ExportMigration.Properties.Resources.processing;
                                break;
                            case "Completed":
                                dgvRow.Cells[4].Value = ExportMigration.Properties.Resources.complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateJournalStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to update tasks Status
        /// </summary>
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            // Same matching as updateMailsStatus; writes cell 5, the tasks column.
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                dgvRow.Cells[5].Value = ExportMigration.Properties.Resources.processing;
                                break;
                            case "Completed":
                                dgvRow.Cells[5].Value = ExportMigration.Properties.Resources.complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateTasksStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// method to update notes Status
        /// </summary>
        private void updateNotesStatus(string p_strStatus, string p_strMailboxName)
        {
            // Same matching as updateMailsStatus; writes cell 6, the notes column.
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                dgvRow.Cells[6].Value = ExportMigration.Properties.Resources.processing;
                                break;
                            case "Completed":
                                dgvRow.Cells[6].Value = ExportMigration.Properties.Resources.complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateNotesStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }


        /// <summary>
        /// Copies the mailbox name and the six counters, in mail, contact, calendar, journal,
        /// tasks, notes order, into a new completed-grid row, and removes the matching current-grid
        /// row.
        /// </summary>
        private void removeRowStatus(string p_strMailboxName)
        {
            try
            {
                // for loop to search the mailbox name in current grid view and update the status accordingly
                foreach (DataGridViewRow dgvRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        m_objStatusReport.grdvwComplete.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iJournalCnt.ToString(), m_iTasksCnt.ToString(), m_iNotesCnt.ToString());
                        m_objStatusReport.grdvwCurrent.Rows.Remove(dgvRow);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class removeRowStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }

        }

       
        
        /// <summary>
        /// method to create folders in mailbox
        /// </summary>
        private RDOFolder createFolders(RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
            // Finds or creates, under p_objRootFolder, each folder along the PST path
            // p_strFolderPath, and returns the deepest one, which is also left in
            // m_objDestExchFolder. Missing folders are created with item type p_iFolderType at
            // every level. The root is returned when the path has no parts after the store name,
            // and the folder reached so far is returned after an error.
            RDOFolder objCreatedFolder = null;
            string[] arrFolderName = null;
            // The search key is rebuilt one level at a time. It starts with two backslashes so
            // that it matches mailbox FolderPath values once the store name is cut out.
            string p_strFolderToSearch = @"\\";
            try
            {
                objCreatedFolder = p_objRootFolder;

                arrFolderName = p_strFolderPath.Split('\\');
                // A FolderPath such as \\Store\Inbox\Sub splits into empty, empty, Store, Inbox
                // and Sub, so starting at index 3 skips the leading empty parts and the store
                // name.
                for (int count = 3; count < arrFolderName.Length; count++)
                {
                    m_objDestExchFolder = null;
                    string strFolderName = arrFolderName[count].ToString();
                    // After Inbox the key is \\\Inbox, and after Sub it is \\\Inbox\Sub. This is
                    // the same text that the mailbox path \\Mailbox\Inbox\Sub gives once the store
                    // name is removed.
                    p_strFolderToSearch = p_strFolderToSearch + @"\" + strFolderName;

                    // The string overload of getFolderInstance searches the whole tree under the
                    // root for this name and path, and leaves any match in m_objDestExchFolder.
                    getFolderInstance(p_objRootFolder, strFolderName, p_strFolderToSearch);

                    if (m_objDestExchFolder == null)
                    {
                        // Not found: the folder is created inside the folder reached at the
                        // previous level, so parents are created before their children.
                        m_objDestExchFolder = objCreatedFolder.Folders.Add(strFolderName, p_iFolderType);
                    }

                    objCreatedFolder = m_objDestExchFolder;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> createFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.StackTrace);
            }
            return objCreatedFolder;
        }


        /// <summary>
        /// Method to get the isntance of a folder
        /// </summary>
        public void getFolderInstance(RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {
            // Recursive search for a folder whose name equals f_strFolderToSearch and whose path,
            // with the mailbox store name removed and %2F turned into '/', equals f_strFolderPath,
            // both ignoring case. A hit goes into m_objDestExchFolder and ends the loop at that
            // level. Folders are read by 1-based index.
            try
            {
                int iFolderCount = p_objFolder.Folders.Count;
                for (int iCount = 1; iCount <= iFolderCount; iCount++)
                {
                    RDOFolder2 p_objSubFolder = (RDOFolder2)p_objFolder.Folders[iCount];
                    string p_strFolderPath = p_objSubFolder.FolderPath;
                    p_strFolderPath = p_strFolderPath.Replace(m_objExchMailBox.Name, "");
                    // Turns %2F in the path back into '/' so that a folder whose name contains a
                    // slash matches the key built from names.
                    p_strFolderPath = p_strFolderPath.Replace("%2F", "/");
                    //if searched folder is found then exit from loop.
                    if (p_objSubFolder.Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase) && p_strFolderPath.Equals(f_strFolderPath, StringComparison.OrdinalIgnoreCase))
                    {
                        m_objDestExchFolder = p_objSubFolder;
                        break;
                    }

                    if (p_objSubFolder.Folders.Count > 0)
                    {
                        getFolderInstance(p_objSubFolder, f_strFolderToSearch, f_strFolderPath);
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToExchangeMailBox -> getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: "+ex.StackTrace );
            }

        }


        /// <summary>
        /// Method to create Date time format as ANSI
        /// </summary>
        private string ANSIDateFormat(int p_iYear,int p_iMonth,int p_iDay,int p_iHr,int p_iMin,int p_iSec,bool OnlyDate)
        {
            //FIELDS
            int iDay = 0;
            // Formats the parts as year-month-day, or as year-month-day hour:minute:second when
            // OnlyDate is false. Each part except the year is zero-padded to two digits: month 7,
            // day 3, hour 9, minute 5 and second 0 become 07, 03, 09, 05 and 00. Values of 10 and
            // above are written as they are, and the year is written unpadded.
            int iMonth = 0;
            int iHr = 0;
            int iMin = 0;
            int iSec = 0;

            string strSec = String.Empty;
            string strDay = String.Empty;
            string strHr = String.Empty;
            string strMin = String.Empty;
            string strYear = String.Empty;
            string strMonth = String.Empty;

            string strDateTimeToRet = String.Empty;

            try
            {
                iMonth = p_iMonth;

                iDay = p_iDay;

                iHr = p_iHr;

                iMin = p_iMin;

                iSec = p_iSec;

                strYear = p_iYear.ToString();

                if (iMonth < 10)
                {
                    strMonth = "0" + iMonth.ToString();
                }
                else
                {
                    strMonth = iMonth.ToString();
                }

                if (iDay < 10)
                {
                    strDay = "0" + iDay.ToString();
                }
                else
                {
                    strDay = iDay.ToString();
                }

                if (iHr < 10)
                {
                    strHr = "0" + iHr.ToString();
                }
                else
                {
                    strHr = iHr.ToString();
                }

                if (iMin < 10)
                {
                    strMin = "0" + iMin.ToString();
                }
                else
                {
                    strMin = iMin.ToString();
                }

                if (iSec < 10)
                {
                    strSec = "0" + iSec.ToString();
                }
                else
                {
                    strSec = iSec.ToString();
                }

                StringBuilder stbDateTime = new StringBuilder(100);

                if (OnlyDate)
                {
                    stbDateTime.AppendFormat("{0}-{1}-{2}", strYear, strMonth, strDay);
                }
                else
                {
                    stbDateTime.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", strYear, strMonth, strDay, strHr, strMin, strSec);
                }

                strDateTimeToRet = stbDateTime.ToString();
            }
            catch(Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailbox class -> ANSIDateFormat() : "+ex.Message);
                m_objLogFile.Error("Stack Trace :: "+ex.StackTrace);
            }
            return strDateTimeToRet;
        }


        /// <summary>
        /// method to create date time
        /// </summary>
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec, int p_iMin, int p_iHr, int p_iYear)
        {
            // Builds a year-month-day hour:minute:second string for the duplicate keys. The
            // parameters come in the order day, month, second, minute, hour, year, and callers
            // follow that order. When the second is 0 and the minute is above 0, the minute is
            // lowered by one: 09:05:00 comes out as 09:04:00, while 09:05:07 and 09:00:00 stay as
            // they are.
            int iDay = 0;
            int iMonth = 0;
            int iHour = 0;
            int iMin = 0;
            int iSec = 0;
            int iOrgSec = 0;
            string strSec = String.Empty;
            string strDay = String.Empty;
            string strHour = String.Empty;
            string strMin = String.Empty;
            string strYear = String.Empty;
            string strMonth = String.Empty;
            string strDateTimeToRet = String.Empty;
            try
            {
                iDay = p_iDay;

                iMonth = p_iMonth;

                iOrgSec = p_iSec;

                iMin = p_iMin;

                iHour = p_iHr;

                strYear = p_iYear.ToString();
                
                if (iOrgSec > 0)
                {
                    iSec = iOrgSec;
                    if (iSec < 10)
                    {
                        strSec = "0" + iSec.ToString();
                    }
                    else
                    {
                        strSec = iSec.ToString();
                    }
                }
                else
                {
                    iSec = iOrgSec;
                    if (iMin > 0)
                    {
                        iMin = iMin - 1;
                    }
                    // A second of 0 is written as 00 here.
                    strSec = "0"+iSec.ToString();
                }

                if (iMin < 10)
                {
                    strMin = "0" + iMin.ToString();
                }
                else
                {
                    strMin = iMin.ToString();
                }

                if (iHour < 10)
                {
                    strHour = "0" + iHour.ToString();
                }
                else
                {
                    strHour = iHour.ToString();
                }

                if (iDay < 10)
                {
                    strDay = "0" + iDay.ToString();
                }
                else
                {
                    strDay = iDay.ToString();
                }

                if (iMonth < 10)
                {
                    strMonth = "0" + iMonth.ToString();
                }
                else
                {
                    strMonth = iMonth.ToString();
                }
                //kept format for ANSI
                StringBuilder stbDateTime = new StringBuilder(100);
                stbDateTime.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", strYear, strMonth, strDay,
                strHour, strMin, strSec);
                strDateTimeToRet = stbDateTime.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + "PSTMerge    ->  createStartDateTime    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
            return strDateTimeToRet;
        }

        /// <summary>
        /// method to create MD5 Hash
        /// </summary>
        private string createMD5Hash(string input)
        {

            // Use input string to calculate MD5 hash
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // Convert the input string to a byte array and compute the hash.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            // Returns the MD5 of the input's ASCII bytes as 32 uppercase hex characters. ASCII
            // encoding turns characters outside ASCII into '?', so bodies that differ only in such
            // characters hash the same. The result folds a message body into the duplicate key.
            byte[] hash = md5.ComputeHash(inputBytes);
            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sb = new StringBuilder();
            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            // Return the hexadecimal string.
            return sb.ToString();
        }

        #region Duplicate Removal Methods

        /// <summary>
        /// Methods to Add pst store to outlook
        /// </summary>
        private void AddPSTStoreToOutlookMails(string p_strMailboxName)
        {
            // First duplicate-removal phase. It adds the DuplicateStr column the later phases rely
            // on, then walks every PST folder for mail-type folders, with the mail status shown as
            // Processing and then Completed.
            try
            {
                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Processing", p_strMailboxName);
                // Must run before any Select on the table, since the filters name this column.
                m_DupItemsDataTable.Columns.Add("DuplicateStr", typeof(string));
                iteratePSTFolders(m_objSourceStore.IPMRootFolder);
                
                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Completed", p_strMailboxName);                

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class  AddPSTStoreToOutlook() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Method to iterate Pst Folders
        /// </summary>
        private void iteratePSTFolders(RDOFolder objPstRootFolder)
        {
            // Walks the PST tree depth-first. For each folder with DefaultItemType 0, it maps the
            // path through the configured alternative names, finds or creates the matching mailbox
            // folder, records a key for each item already there, then runs each PST item through
            // PstMailItem. Folders of other types are not copied but are still descended into, so
            // mail folders below them are reached.
            try
            {
                foreach (RDOFolder objfolder in objPstRootFolder.Folders)
                {
                    Application.DoEvents();
                    m_objDestExchFolder = null;
                    RDOFolder2 objPstFolder = null;
                    try
                    {
                        objPstFolder = (RDOFolder2)objfolder;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Debug("Error in typecasting Folder2" + ex.Message);
                    }
                    string strPstFolderPath = "";
                    try
                    {
                        strPstFolderPath = objPstFolder.FolderPath.ToString();
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Debug("Error in getting Path" + ex.Message);
                    }
                    // All five AltName settings must exist in the application settings. A
                    // non-empty value replaces each occurrence of the standard name anywhere in
                    // the path, so InboxAltName Posteingang maps \\PST\Inbox\Sub to
                    // \\PST\Posteingang\Sub.
                    if (ConfigurationManager.AppSettings["InboxAltName"].ToString() != "")
                    {
                        strPstFolderPath = strPstFolderPath.Replace("Inbox", ConfigurationManager.AppSettings["InboxAltName"].ToString());
                    }
                    if (ConfigurationManager.AppSettings["SentItemsAltName"].ToString() != "")
                    {
                        strPstFolderPath = strPstFolderPath.Replace("Sent Items", ConfigurationManager.AppSettings["SentItemsAltName"].ToString());
                    }
                    if (ConfigurationManager.AppSettings["DraftsAltName"].ToString() != "")
                    {
                        strPstFolderPath = strPstFolderPath.Replace("Drafts", ConfigurationManager.AppSettings["DraftsAltName"].ToString());
                    }
                    if (ConfigurationManager.AppSettings["OutboxAltName"].ToString() != "")
                    {
                        strPstFolderPath = strPstFolderPath.Replace("Outbox", ConfigurationManager.AppSettings["OutboxAltName"].ToString());
                    }
                    if (ConfigurationManager.AppSettings["DeletedAltName"].ToString() != "")
                    {
                        strPstFolderPath = strPstFolderPath.Replace("Deleted Items", ConfigurationManager.AppSettings["DeletedAltName"].ToString());
                    }

                    // Only mail-type folders get a destination. For other folders
                    // m_objDestExchFolder stays null and the copy block is skipped.
                    if (objfolder.DefaultItemType == 0)
                    {
                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, strPstFolderPath, (int)rdoDefaultFolders.olFolderInbox);
                    }
                    
                    if (m_objDestExchFolder != null)
                    {
                        Application.DoEvents();
                        if (objfolder.DefaultItemType == 0)
                        {
                            // Existing mailbox items are keyed first, so PST items already in the
                            // mailbox count as duplicates and are not copied again.
                            RDOItems objItems = m_objDestExchFolder.Items;
                            if (m_objDestExchFolder.Items.Count > 0)
                            {
                                for (int i = 1; i <= m_objDestExchFolder.Items.Count; i++)
                                {
                                    RDOMail objMail = m_objDestExchFolder.Items[i];
                                    ExchangeMailItem(objMail);
                                }
                            }
                            // A failing PST item is logged and the next one is tried.
                            for (int i = 1; i <= objfolder.Items.Count; i++)
                            {
                                try
                                {
                                    objPSTMail = objfolder.Items[i];
                                    PstMailItem(objPSTMail);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFolders() : " + ex.Message);
                                }

                            }
                        }
                    }
                    if (objfolder.Folders.Count > 0)
                    {
                        iteratePSTFolders(objfolder);
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to add pst items
        /// </summary>
        private void PstMailItem(RDOMail objEmailItem)
        {
            // Builds the duplicate key of a PST mail item and copies the item to
            // m_objDestExchFolder only when no row in the key table already holds that key. A
            // copied item's key is added, so a second identical item in the PST is also skipped.
            // Skipped items are written as folder, subject and sender to the shared writer.
            string strFolderPath;
            string strSubject = "";
            string strSenderAdd = "";
            string strReceivedTime = null;
            string strAttachmentString = null;

            string tempPath = Application.StartupPath + @"\MSG";
            tempPath = tempPath + @"\Import.msg";
            // An empty or null subject becomes an empty string; otherwise the subject is trimmed
            // and its single quotes doubled before it goes into the key.
            if (string.IsNullOrEmpty(objEmailItem.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = objEmailItem.Subject;
                strSubject = strSubject.Trim();
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objEmailItem.SenderEmailAddress))
            {
                strSenderAdd = "";

            }
            else
            {
                strSenderAdd = objEmailItem.SenderEmailAddress;
                strSenderAdd = strSenderAdd.Replace("'", "''");
            }

            if (objEmailItem.ReceivedTime.ToString() != "")
            {
                
                // The received time is formatted by createDateTime, so its minute adjustment for
                // zero seconds applies to both the PST and the mailbox keys.
                strReceivedTime = createDateTime(objEmailItem.ReceivedTime.Day, objEmailItem.ReceivedTime.Month, objEmailItem.ReceivedTime.Second, objEmailItem.ReceivedTime.Minute, objEmailItem.ReceivedTime.Hour, objEmailItem.ReceivedTime.Year);

            }
            else
            {
                strReceivedTime = "";
            }

            

            //getting all attachments in a attachment string
            strAttachmentString = "";
            // Attachments are indexed from 1. A message with attachments a.pdf and b.txt yields
            // a.pdf-b.txt.
            for (int i = 1; i <= objEmailItem.Attachments.Count; i++)
            {
                strAttachmentString = strAttachmentString + objEmailItem.Attachments[i].FileName + "-";
            }
            strAttachmentString = strAttachmentString.TrimEnd('-');
            // Removes the store from the folder path. \\Store\Inbox\Sub loses its leading
            // backslashes to become Store\Inbox\Sub, then loses everything before the next
            // backslash, leaving \Inbox\Sub, so the same folder gives the same key in the PST and
            // in the mailbox. A path with no further backslash keeps just the store name.
            strFolderPath = ((RDOFolder2)objEmailItem.Parent).FolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            // Key fields, comma-separated: folder path, sender, subject, received time, attachment
            // count and attachment names. To, CC and a body hash are appended when present.
            string tempStr = strFolderPath.Trim() + "," + strSenderAdd.Trim() + "," + strSubject.Trim() + "," + strReceivedTime.Trim() + "," + objEmailItem.Attachments.Count + "," + strAttachmentString.Trim();

            if (objEmailItem.To != null)
                tempStr = tempStr + "," + objEmailItem.To.Trim();
            if (objEmailItem.CC != null)
                tempStr = tempStr + "," + objEmailItem.CC.Trim();
            if (objEmailItem.Body != null)
            {
                String bodyString = objEmailItem.Body.Trim();
                // Spaces are removed before hashing, so bodies that differ only in spaces give the
                // same hash.
                tempStr = tempStr + "," + createMD5Hash(bodyString.Replace(" ", string.Empty));
            }
            String tempStrForImp = tempStr;
            // Quotes are doubled again only for the Select literal, while tempStrForImp is what
            // gets stored. A subject It's, stored as It''s, is queried as It''''s and so matches.
            tempStr = tempStr.Replace("'", "''");

            // Select filter on the single key column. The value sits inside a quoted string
            // literal, which is why quotes inside it were doubled.
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");

            // No match: copy the item, count it and remember its key. Match: only write the item
            // to the duplicate list, under a lock on this instance.
            if (drRep.Length < 1)
            {
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    objEmailItem.CopyTo(m_objDestExchFolder);
                    m_iMailCnt += 1;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
            }
            else
            {
                // The lock serialises this instance's writes to ImportToMailBoxUsrCntrl.strmWr.
                lock (this)
                {
                    ImportToMailBoxUsrCntrl.strmWr.WriteLine(strFolderPath.ToString() + "," +
                    objEmailItem.Subject.ToString() + "," + objEmailItem.SenderEmailAddress);
                }
            }
        }


        /// <summary>
        /// Method to add exchange items
        /// </summary>
        private void ExchangeMailItem(RDOMail objEmailItem)
        {
            // Builds the same key as PstMailItem from an item already in the mailbox and adds it
            // to the key table unconditionally; nothing is copied.
            string strFolderPath;
            string strSubject = "";
            string strSenderAdd = "";
            string strReceivedTime = null;
            string strAttachmentString = null;

            string tempPath = Application.StartupPath + @"\MSG";
            tempPath = tempPath + @"\Import.msg";
            if (string.IsNullOrEmpty(objEmailItem.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = objEmailItem.Subject;
                strSubject = strSubject.Trim();
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objEmailItem.SenderEmailAddress))
            {
                strSenderAdd = "";

            }
            else
            {
                strSenderAdd = objEmailItem.SenderEmailAddress;
                strSenderAdd = strSenderAdd.Replace("'", "''");
            }

            if (objEmailItem.ReceivedTime.ToString() != "")
            {
                strReceivedTime = createDateTime(objEmailItem.ReceivedTime.Day, objEmailItem.ReceivedTime.Month, objEmailItem.ReceivedTime.Second, objEmailItem.ReceivedTime.Minute, objEmailItem.ReceivedTime.Hour, objEmailItem.ReceivedTime.Year);
            }
            else
            {
                strReceivedTime = "";
            }

            //getting all attachments in a attachment string
            strAttachmentString = "";
            for (int i = 1; i <= objEmailItem.Attachments.Count; i++)
            {
                strAttachmentString = strAttachmentString + objEmailItem.Attachments[i].FileName + "-";
            }
            strAttachmentString = strAttachmentString.TrimEnd('-');
            strFolderPath = ((RDOFolder2)objEmailItem.Parent).FolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath.Trim() + "," + strSenderAdd.Trim() + "," + strSubject.Trim() + "," + strReceivedTime.Trim() + "," + objEmailItem.Attachments.Count + "," + strAttachmentString.Trim();

            if (objEmailItem.To != null)
                tempStr = tempStr + "," + objEmailItem.To.Trim();
            if (objEmailItem.CC != null)
                tempStr = tempStr + "," + objEmailItem.CC.Trim();
            if (objEmailItem.Body != null)
            {
                String bodyString = objEmailItem.Body.Trim();
                tempStr = tempStr + "," + createMD5Hash(bodyString.Replace(" ", string.Empty));
            }
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            if (tempStr != null)
            {
                DataRow drNew = m_DupItemsDataTable.NewRow();
                drNew[0] = tempStrForImp;
                m_DupItemsDataTable.Rows.Add(drNew);
            }
        }

        /// <summary>
        /// method to add pst store to outlook contacts
        /// </summary>
        private void AddPSTStoreToOutlookContact(string p_strMailboxName)
        {
            // Contact phase: walks the PST for contact-type folders, with the contact status set
            // around the walk. Keys go into the same table the mail phase set up.
            try
            {
                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Processing", p_strMailboxName);               
                iteratePSTFoldersContact(m_objSourceStore.IPMRootFolder);
                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Completed", p_strMailboxName);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class AddPSTStoreToOutlookContact() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to iterate PST Folders contacts
        /// </summary>
        private void iteratePSTFoldersContact(RDOFolder objPstRootFolder)
        {

            // Works like iteratePSTFolders, but for DefaultItemType 2, and it descends only into
            // the subfolders of contact folders, so a contact folder below a folder of another
            // type is not visited. Items are cast to RDOContactItem. An item that is not a
            // contact, or any other failure, ends the walk at this level through the outer catch.
            try
            {
                foreach (RDOFolder objfolder in objPstRootFolder.Folders)
                {
                    Application.DoEvents();

                    if (objfolder.DefaultItemType == 2)
                    {
                        m_objDestExchFolder = null;
                        RDOFolder2 objPstFolder = null;
                        try
                        {
                            objPstFolder = (RDOFolder2)objfolder;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("Error in typecasting Folder2" + ex.Message);
                        }
                        string strPstFolderPath = "";
                        try
                        {
                            strPstFolderPath = objPstFolder.FolderPath.ToString();
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("Error in getting Path" + ex.Message);
                        }
                        // ContactAltName must exist in the settings; an empty value leaves the
                        // path unchanged.
                        if (ConfigurationManager.AppSettings["ContactAltName"].ToString() != "")
                        {
                            strPstFolderPath = strPstFolderPath.Replace("Contact", ConfigurationManager.AppSettings["ContactAltName"].ToString());
                        }

                        // Missing folders are created with the contacts folder type passed to
                        // createFolders.
                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, strPstFolderPath, (int)rdoDefaultFolders.olFolderContacts);
                        if (m_objDestExchFolder != null)
                        {
                            Application.DoEvents();
                            if (objfolder.DefaultItemType == 2)
                            {
                                RDOItems objItems = m_objDestExchFolder.Items;
                                if (m_objDestExchFolder.Items.Count > 0)
                                {
                                    for (int i = 1; i <= m_objDestExchFolder.Items.Count; i++)
                                    {
                                        RDOMail objMail = m_objDestExchFolder.Items[i];
                                        ExchangeContactItem((RDOContactItem)objMail);
                                    }
                                }
                                for (int i = 1; i <= objfolder.Items.Count; i++)
                                {
                                    objPSTMail = objfolder.Items[i];
                                    PstContactItem((RDOContactItem)objPSTMail);
                                }
                            }
                        }
                        if (objfolder.Folders.Count > 0)
                        {
                            iteratePSTFoldersContact(objfolder);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersContact() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to Add pst contact items
        /// </summary>
        private void PstContactItem(RDOContactItem rdoContact)
        {
            // Contact key: folder path without the store, full name, first e-mail address and
            // FileAs, each with single quotes doubled. Copying, counting and logging of duplicates
            // work as in PstMailItem, and the duplicate log line uses the contact's Subject and
            // SenderEmailAddress.
            string strFolderPath;
            string strFullName = "";
            string strEmailAdd = "";
            string strFileAs = "";
            if (string.IsNullOrEmpty(rdoContact.FullName))
            {
                strFullName ="";
            }
            else
            {
                strFullName = rdoContact.FullName;
                strFullName = strFullName.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.Email1Address))
            {
                strEmailAdd ="";
            }
            else
            {
                strEmailAdd = rdoContact.Email1Address;
                strEmailAdd = strEmailAdd.Replace("'", "''");
            }            
            if (string.IsNullOrEmpty(rdoContact.FileAs))
            {
                strFileAs = "";
            }
            else
            {
                strFileAs = rdoContact.FileAs;
                strFileAs = strFileAs.Replace("'", "''");
            }                        
            strFolderPath = ((RDOFolder2)rdoContact.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strFullName.Trim() + "," + strEmailAdd.Trim() + "," + strFileAs.Trim();
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
            if (drRep.Length < 1)
            {
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    rdoContact.CopyTo(m_objDestExchFolder);
                    m_iContactCnt += 1;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
            }
            else
            {
                lock (this)
                {
                    ImportToMailBoxUsrCntrl.strmWr.WriteLine(strFolderPath.ToString() + "," +
                    rdoContact.Subject.ToString() + "," + rdoContact.SenderEmailAddress);
                }
            }
        }

        /// <summary>
        /// method to add exchange contact items
        /// </summary>
        private void ExchangeContactItem(RDOContactItem rdoContact)
        {
            // Adds the contact key of an item already in the mailbox to the table without copying
            // anything; the key is built exactly as in PstContactItem.
            string strFolderPath;
            string strFullName = "";
            string strEmailAdd = "";
            string strFileAs = "";
            if (string.IsNullOrEmpty(rdoContact.FullName))
            {
                strFullName = "";
            }
            else
            {
                strFullName = rdoContact.FullName;
                strFullName = strFullName.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.Email1Address))
            {
                strEmailAdd = "";
            }
            else
            {
                strEmailAdd = rdoContact.Email1Address;
                strEmailAdd = strEmailAdd.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.FileAs))
            {
                strFileAs = "";
            }
            else
            {
                strFileAs = rdoContact.FileAs;
                strFileAs = strFileAs.Replace("'", "''");
            }
            strFolderPath = ((RDOFolder2)rdoContact.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strFullName.Trim() + "," + strEmailAdd.Trim() + "," + strFileAs.Trim();
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
        }

        /// <summary>
        /// Method to Add PST Store to Outlook Journal items
        /// </summary>
        private void AddPSTStoreToOutlookJournal(string p_strMailboxName)
        {
            // Journal phase: runs iteratePSTFoldersJournal between the Processing and Completed
            // journal statuses.
            try
            {
                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "Processing", p_strMailboxName);
                iteratePSTFoldersJournal(m_objSourceStore.IPMRootFolder);                
                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "Completed", p_strMailboxName);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class  AddPSTStoreToOutlookJournal() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to iterate PST Folders journal
        /// </summary>
        private void iteratePSTFoldersJournal(RDOFolder objPstRootFolder)
        {

            // Works like iteratePSTFolders for DefaultItemType 4. Every folder is descended into,
            // but only journal folders get a destination and have their items keyed and copied.
            // JournalAltName must exist in the settings. An item failure, such as a non-journal
            // item in the cast, ends this level through the outer catch.
            try
            {
                foreach (RDOFolder objfolder in objPstRootFolder.Folders)
                {
                    Application.DoEvents();
                    m_objDestExchFolder = null;
                    RDOFolder2 objPstFolder = null;
                    try
                    {
                        objPstFolder = (RDOFolder2)objfolder;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Debug("Error in typecasting Folder2" + ex.Message);
                    }
                    string strPstFolderPath = "";
                    try
                    {
                        strPstFolderPath = objPstFolder.FolderPath.ToString();
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Debug("Error in getting Path" + ex.Message);
                    }
                    if (ConfigurationManager.AppSettings["JournalAltName"].ToString() != "")
                    {
                        strPstFolderPath = strPstFolderPath.Replace("Journal", ConfigurationManager.AppSettings["JournalAltName"].ToString());
                    }

                    if (objfolder.DefaultItemType == 4)
                    {
                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, strPstFolderPath, (int)rdoDefaultFolders.olFolderJournal);
                    }
                    if (m_objDestExchFolder != null)
                    {
                        Application.DoEvents();
                        if (objfolder.DefaultItemType == 4)
                        {
                            RDOItems objItems = m_objDestExchFolder.Items;
                            if (m_objDestExchFolder.Items.Count > 0)
                            {
                                for (int i = 1; i <= m_objDestExchFolder.Items.Count; i++)
                                {
                                    RDOMail objMail = m_objDestExchFolder.Items[i];
                                    ExchangeJournalItem((RDOJournalItem)objMail);
                                }
                            }
                            for (int i = 1; i <= objfolder.Items.Count; i++)
                            {
                                objPSTMail = objfolder.Items[i];
                                PstJournalItem((RDOJournalItem)objPSTMail);
                            }
                        }
                    }
                    if (objfolder.Folders.Count > 0)
                    {
                        iteratePSTFoldersJournal(objfolder);
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersJournal() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to Add Pst Journal items
        /// </summary>
        private void PstJournalItem(RDOJournalItem objJournalItem)
        {
            // Journal key: folder path without the store, subject, journal Type and start time
            // formatted by ANSIDateFormat. Copying, counting and logging of duplicates work as in
            // PstMailItem.
            string strFolderPath;
            string strSubject = "";
            string strType = "";
            if (string.IsNullOrEmpty(objJournalItem.Subject) )
            {
                strSubject = "";
            }
            else
            {
                strSubject = objJournalItem.Subject;
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objJournalItem.Type))
            {
                strType = "";
            }
            else
            {
                strType = objJournalItem.Type;
            }          
            
                DateTime dt = objJournalItem.Start;
                // AddSeconds(0) returns the same instant, so dtM equals the start time.
                DateTime dtM = dt.AddSeconds(0);
                String strStart = ANSIDateFormat(dtM.Year, dtM.Month, dtM.Day, dtM.Hour, dtM.Minute, dtM.Second, false);
                
            strFolderPath = ((RDOFolder2)objJournalItem.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strSubject.Trim() + "," + strType.Trim() + "," + strStart;
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
            if (drRep.Length < 1)
            {
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    objJournalItem.CopyTo(m_objDestExchFolder);
                    m_iJournalCnt += 1;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
            }
            else
            {
                lock (this)
                {
                    ImportToMailBoxUsrCntrl.strmWr.WriteLine(strFolderPath.ToString() + "," +
                    objJournalItem.Subject.ToString() + "," + objJournalItem.SenderEmailAddress);
                }
            }
        }

        /// <summary>
        /// method to add exchange journal items
        /// </summary>
        private void ExchangeJournalItem(RDOJournalItem objJournalItem)
        {
            // Adds the key of a journal item already in the mailbox, built as in PstJournalItem,
            // without copying.
            string strFolderPath;
            string strSubject = "";
            string strType = "";
            if (string.IsNullOrEmpty(objJournalItem.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = objJournalItem.Subject;
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objJournalItem.Type))
            {
                strType = "";
            }
            else
            {
                strType = objJournalItem.Type;
            }

            DateTime dt = objJournalItem.Start;
            DateTime dtM = dt.AddSeconds(0);
            String strStart = ANSIDateFormat(dtM.Year, dtM.Month, dtM.Day, dtM.Hour, dtM.Minute, dtM.Second, false);

            strFolderPath = ((RDOFolder2)objJournalItem.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strSubject.Trim() + "," + strType.Trim() + "," + strStart;
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
            if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
        }

        /// <summary>
        /// method to add pst store to outlook calender items
        /// </summary>
        private void AddPSTStoreToOutlookCalender(string p_strMailboxName)
        {
            // Calendar phase: runs iteratePSTFoldersCalender between the Processing and Completed
            // calendar statuses.
            try
            {
                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Processing", p_strMailboxName);
                iteratePSTFoldersCalender(m_objSourceStore.IPMRootFolder);
                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Completed", p_strMailboxName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class AddPSTStoreToOutlookCalender() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to iterate pst folders calender items
        /// </summary>
        private void iteratePSTFoldersCalender(RDOFolder objPstRootFolder)
        {

            // Works like the contact walker for DefaultItemType 1. It visits only calendar folders
            // and their subfolders, maps Calendar in the path through CalenderAltName, and creates
            // missing folders with the calendar folder type. Items must cast to
            // RDOAppointmentItem; a failure ends this level.
            try
            {
                foreach (RDOFolder objfolder in objPstRootFolder.Folders)
                {
                    Application.DoEvents();

                    if (objfolder.DefaultItemType == 1)
                    {
                        m_objDestExchFolder = null;
                        RDOFolder2 objPstFolder = null;
                        try
                        {
                            objPstFolder = (RDOFolder2)objfolder;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("Error in typecasting Folder2" + ex.Message);
                        }
                        string strPstFolderPath = "";
                        try
                        {
                            strPstFolderPath = objPstFolder.FolderPath.ToString();
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("Error in getting Path" + ex.Message);
                        }
                        if (ConfigurationManager.AppSettings["CalenderAltName"].ToString() != "")
                        {
                            strPstFolderPath = strPstFolderPath.Replace("Calendar", ConfigurationManager.AppSettings["CalenderAltName"].ToString());
                        }

                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, strPstFolderPath, (int)rdoDefaultFolders.olFolderCalendar);
                        if (m_objDestExchFolder != null)
                        {
                            Application.DoEvents();
                            if (objfolder.DefaultItemType == 1)
                            {
                                RDOItems objItems = m_objDestExchFolder.Items;
                                if (m_objDestExchFolder.Items.Count > 0)
                                {
                                    for (int i = 1; i <= m_objDestExchFolder.Items.Count; i++)
                                    {
                                        RDOMail objMail = m_objDestExchFolder.Items[i];
                                        ExchangeCalenderItem((RDOAppointmentItem)objMail);
                                    }
                                }
                                for (int i = 1; i <= objfolder.Items.Count; i++)
                                {
                                    objPSTMail = objfolder.Items[i];
                                    PstCalenderItem((RDOAppointmentItem)objPSTMail);
                                }
                            }
                        }
                        if (objfolder.Folders.Count > 0)
                        {
                            iteratePSTFoldersCalender(objfolder);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersCalender() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to add pst calender items
        /// </summary>
        private void PstCalenderItem(RDOAppointmentItem objCalenderItem)
        {
            // Calendar key: folder path without the store, location, start time with seconds, and
            // subject. Unlike the subject, the location is not trimmed. Copying, counting and
            // logging of duplicates work as in PstMailItem.
            string strFolderPath;
            string strSubject = null;
            string strLocation = null;
            if (string.IsNullOrEmpty(objCalenderItem.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = objCalenderItem.Subject;
                strSubject = strSubject.Trim();
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objCalenderItem.Location))
            {
                strLocation = "";
            }
            else
            {
                strLocation = objCalenderItem.Location;
                strLocation = strLocation.Replace("'", "''");
            }           
            
            DateTime dt = objCalenderItem.Start;            
            String strStart = ANSIDateFormat(dt.Year,dt.Month,dt.Day,dt.Hour,dt.Minute,dt.Second,false);
            

            strFolderPath = ((RDOFolder2)objCalenderItem.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strLocation + "," + strStart + "," + strSubject.Trim();
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
            if (drRep.Length < 1)
            {
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    objCalenderItem.CopyTo(m_objDestExchFolder);
                    m_iCalenderCnt += 1;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
            }
            else
            {
                lock (this)
                {
                    ImportToMailBoxUsrCntrl.strmWr.WriteLine(strFolderPath.ToString() + "," +
                    objCalenderItem.Subject.ToString() + "," + objCalenderItem.SenderEmailAddress);
                }
            }
        }

        /// <summary>
        /// method to add exchange calender items
        /// </summary>
        private void ExchangeCalenderItem(RDOAppointmentItem objCalenderItem)
        {
            // Adds the key of an appointment already in the mailbox, built as in PstCalenderItem,
            // without copying.
            string strFolderPath;
            string strSubject = null;
            string strLocation = null;
            if (string.IsNullOrEmpty(objCalenderItem.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = objCalenderItem.Subject;
                strSubject = strSubject.Trim();
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objCalenderItem.Location))
            {
                strLocation = "";
            }
            else
            {
                strLocation = objCalenderItem.Location;
                strLocation = strLocation.Replace("'", "''");
            }

            DateTime dt = objCalenderItem.Start;
            String strStart = ANSIDateFormat(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, false);


            strFolderPath = ((RDOFolder2)objCalenderItem.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strLocation + "," + strStart + "," + strSubject.Trim();
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
        }
               
        /// <summary>
        /// method to add pst store to outlook tasks
        /// </summary>
        private void AddPSTStoreToOutlookTasks(string p_strPstPath, string p_strMailboxName)
        {
            // Tasks phase. It attaches the PST at p_strPstPath to the local session again and
            // points m_objSourceStore at this new store before walking it, so importPstFile's
            // finally block detaches and releases this store.
            try
            {              
              
                m_objSourceStore = m_objRdoSession.Stores.AddPSTStore(p_strPstPath, 1, "");
                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Processing", p_strMailboxName);
                iteratePSTFoldersTasks(m_objSourceStore.IPMRootFolder);                
                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Completed", p_strMailboxName);            

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class AddPSTStoreToOutlookTasks() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to iterate PST Folders tasks
        /// </summary>
        private void iteratePSTFoldersTasks(RDOFolder objPstRootFolder)
        {
            // Works like the contact walker for DefaultItemType 3. It visits only task folders and
            // their subfolders, maps Tasks in the path through TasksAltName, and creates missing
            // folders with the tasks folder type.
            try
            {
                foreach (RDOFolder objfolder in objPstRootFolder.Folders)
                {
                    Application.DoEvents();

                    if (objfolder.DefaultItemType == 3)
                    {
                        m_objDestExchFolder = null;
                        RDOFolder2 objPstFolder = null;
                        try
                        {
                            objPstFolder = (RDOFolder2)objfolder;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("Error in typecasting Folder2" + ex.Message);
                        }
                        string strPstFolderPath = "";
                        try
                        {
                            strPstFolderPath = objPstFolder.FolderPath.ToString();
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("Error in getting Path" + ex.Message);
                        }
                        if (ConfigurationManager.AppSettings["TasksAltName"].ToString() != "")
                        {
                            strPstFolderPath = strPstFolderPath.Replace("Tasks", ConfigurationManager.AppSettings["TasksAltName"].ToString());
                        }

                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, strPstFolderPath, (int)rdoDefaultFolders.olFolderTasks);
                        if (m_objDestExchFolder != null)
                        {
                            Application.DoEvents();
                            if (objfolder.DefaultItemType == 3)
                            {
                                RDOItems objItems = m_objDestExchFolder.Items;
                                if (m_objDestExchFolder.Items.Count > 0)
                                {
                                    for (int i = 1; i <= m_objDestExchFolder.Items.Count; i++)
                                    {
                                        RDOMail objMail = m_objDestExchFolder.Items[i];
                                        ExchangeTasksItem((RDOTaskItem)objMail);
                                    }
                                }
                                for (int i = 1; i <= objfolder.Items.Count; i++)
                                {
                                    objPSTMail = objfolder.Items[i];
                                    PstTasksItem((RDOTaskItem)objPSTMail);
                                }
                            }
                        }
                        if (objfolder.Folders.Count > 0)
                        {
                            iteratePSTFoldersTasks(objfolder);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersTasks() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// method to add pst tasks items
        /// </summary>
        private void PstTasksItem(RDOTaskItem rdoTask)
        {
            // Task key: folder path without the store, subject, categories, owner, and start date
            // with time from ANSIDateFormat. Only the subject has its quotes doubled before the
            // key is built. Copying, counting and logging of duplicates work as in PstMailItem.
            string strFolderPath;
            string strSubject = "";
            string strCategories = "";
            string strOwner = "";
            if (string.IsNullOrEmpty(rdoTask.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = rdoTask.Subject;
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoTask.Categories))
            {
                strCategories = "";
            }
            else
            {
                strCategories = rdoTask.Categories;
            }
            if (string.IsNullOrEmpty(rdoTask.Owner))
            {
                strOwner = "";
            }
            else
            {
                strOwner = rdoTask.Owner; ;
            }          

            String strStart;
            DateTime dt = rdoTask.StartDate;
            DateTime dtM = dt.AddSeconds(0);
            strStart = ANSIDateFormat(dtM.Year, dtM.Month, dtM.Day, dtM.Hour, dtM.Minute, dtM.Second, false);

            strFolderPath = ((RDOFolder2)rdoTask.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strSubject.Trim() + "," + strCategories.Trim() + "," + strOwner.Trim() + "," + strStart;
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
            if (drRep.Length < 1)
            {
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    rdoTask.CopyTo(m_objDestExchFolder);
                    m_iTasksCnt += 1;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
            }
            else
            {
                lock (this)
                {
                    ImportToMailBoxUsrCntrl.strmWr.WriteLine(strFolderPath.ToString() + "," +
                    rdoTask.Subject.ToString() + "," + rdoTask.SenderEmailAddress);
                }
            }
        }

        /// <summary>
        /// method to add exchange tasks items
        /// </summary>
        private void ExchangeTasksItem(RDOTaskItem rdoTask)
        {
            // Adds the key of a task already in the mailbox, built as in PstTasksItem, without
            // copying.
            string strFolderPath;
            string strSubject = "";
            string strCategories = "";
            string strOwner = "";
            if (string.IsNullOrEmpty(rdoTask.Subject))
            {
                strSubject = "";
            }
            else
            {
                strSubject = rdoTask.Subject;
                strSubject = strSubject.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoTask.Categories))
            {
                strCategories = "";
            }
            else
            {
                strCategories = rdoTask.Categories;
            }
            if (string.IsNullOrEmpty(rdoTask.Owner))
            {
                strOwner = "";
            }
            else
            {
                strOwner = rdoTask.Owner; ;
            }

            String strStart;
            DateTime dt = rdoTask.StartDate;
            DateTime dtM = dt.AddSeconds(0);
            strStart = ANSIDateFormat(dtM.Year, dtM.Month, dtM.Day, dtM.Hour, dtM.Minute, dtM.Second, false);

              strFolderPath = ((RDOFolder2)rdoTask.Parent).FolderPath;
            String strPath = strFolderPath;
            strFolderPath = strFolderPath.TrimStart('\\');
            if (strFolderPath.IndexOf('\\') > 0)
            {
                strFolderPath = strFolderPath.Substring(strFolderPath.IndexOf('\\'));
            }
            string tempStr = strFolderPath + "," + strSubject.Trim() + "," + strCategories.Trim() + "," + strOwner.Trim() + "," + strStart;
            String tempStrForImp = tempStr;
            tempStr = tempStr.Replace("'", "''");
            DataRow[] drRep = m_DupItemsDataTable.Select("DuplicateStr='" + tempStr + "'");
                if (tempStr != null)
                {
                    DataRow drNew = m_DupItemsDataTable.NewRow();
                    drNew[0] = tempStrForImp;
                    m_DupItemsDataTable.Rows.Add(drNew);
                }
        }

        #endregion
    }
}
//END OF CLASS ExportToExchangeMailBox
