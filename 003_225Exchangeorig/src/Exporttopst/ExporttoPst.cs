/*
 * Copies an Exchange mailbox into a new Unicode PST through two Redemption sessions and shows
 * per-type item counts in a status form's grids. convertMailboxToPst is the entry point. createPst
 * opens the destination store, then logonToExchangeMailbox connects to the mailbox and hands each
 * top-level folder to a recursive walker chosen by its default item type. Each walker first
 * mirrors the folder's path in the PST, leaving the target in the shared m_objDestFolder, and then
 * copies the items into it. Mail can be filtered by received date, demo mode caps each folder at
 * 50 items, and copied mail can be hard-deleted. The counts live in instance fields and reach the
 * grids through the form's Invoke.
 */
using System;
using System.DirectoryServices;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using log4net;
using log4net.Config;
using Redemption;
using PrinoVex.Gadgets;
using PrinoVex.ExportMigration;
using PrinoVex.ExportMigration.Properties;
using PrinoVex.ExportImportMigration;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// One instance runs one conversion at a time. The sessions, destination folders and counters
    /// are instance fields that all methods share. The logger, the lock and the show-once alert
    /// flag are shared across instances.
    /// </summary>
    class ExportToPst
    {
        /// <summary>
        /// When this is 1, getSubFolderItemCount leaves the mail counter unchanged for mail folders
        /// instead of adding their live item counts.
        /// </summary>
        private int m_flagPrevMails;
        /// <summary>
        /// Copied from convertMailboxToPst's argument. When true, each mail export also copies the
        /// folder's deleted (dumpster) items into a subfolder of m_objDumpsterFolder.
        /// </summary>
        private bool m_bAllowDumpsterItems;
        /// <summary>
        /// Running per-type totals for the export. They start at zero with the instance and grow as
        /// items are copied or counted. removeRowStatus writes all six to the completed grid, and
        /// each one is also pushed to its column of the current grid whenever it changes.
        /// </summary>
        private int m_iMailCnt;
        private int m_iCalenderCnt;
        private int m_iContactCnt;
        private int m_iJournalCnt;
        private int m_iTasksCnt;
        private int m_iNotesCnt;
        /// <summary>
        /// Set to 1 at the start of logonToExchangeMailbox when the delete-emails option is on,
        /// otherwise 0. It selects ExportMailsWithDelete over ExportMailsWithoutDelete. In
        /// getSubFolderItemCount it also replaces the mail count with m_imailcntfrst.
        /// </summary>
        private int m_iFlgDeleteAftrExport;
        /// <summary>
        /// Sum of the item counts of every folder visited by iterateMailboxFolderDeleteMails_prev,
        /// taken before their items are deleted. getSubFolderItemCount reads it back when deletion
        /// is on.
        /// </summary>
        private int m_imailcntfrst;

        /// <summary>
        /// Mailbox, server and output directory of the current conversion, set at the start of
        /// convertMailboxToPst. m_strMailboxName also names the temporary MSG file in copyMail and
        /// labels the status updates sent by updateAppropriateItemCount.
        /// </summary>
        private string m_strMailboxName;
        private string m_strServerName;
        private string m_strPathToSave;
        /// <summary>
        /// When true, each per-folder copy loop stops after 50 items, and each dumpster loop gets
        /// its own separate limit of 50.
        /// </summary>
        private bool m_bIsDemoVersion;
        /// <summary>
        /// Static lock shared by all instances. It guards the write of the shared show-once alert
        /// flag in createPst.
        /// </summary>
        private static object lockthis = new object();
      
        /// <summary>
        /// Form that owns the current and completed grids. Every grid update is passed through its
        /// Invoke together with a delegate and its arguments.
        /// </summary>
        private StatusReport m_objStatusReport;
        /// <summary>
        /// Single static logger shared by all instances. Every catch block that logs writes the
        /// message and the stack trace here.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("ExportToPst class");


        #region Global Decalration

        /// <summary>
        /// Export options, read while the export runs, so they must be set before
        /// convertMailboxToPst, either directly or through the properties below. Each type checkbox
        /// gates both the walker started for that type in logonToExchangeMailbox and the item loop
        /// for that type.
        /// </summary>
        public bool m_boolNotesChkBx;
        /// <summary>
        /// When true, both mail export methods keep only the items whose ReceivedTime lies between
        /// m_strDateFrom and m_strDateTo, both ends included.
        /// </summary>
        public bool m_blchkbxRecvdIntrvl;
        public string m_ServrNm;
        /// <summary>
        /// Date bounds kept as text and parsed with DateTime.Parse for every mail item while the
        /// received-interval filter is on. If a bound fails to parse, every item's attempt throws,
        /// and each is logged and skipped.
        /// </summary>
        public string m_strDateFrom;
        public string m_strDateTo;
        public bool m_boolMailsChkBx;
        public bool m_boolContactsChkBx;
        public bool m_boolJournalsChkBx;
        public bool m_boolCalendarsChkBx;
        public bool m_boolTasksChkBx;
        /// <summary>
        /// Read only once, at the start of logonToExchangeMailbox, into m_iFlgDeleteAftrExport.
        /// Changing it during an export has no effect on that export.
        /// </summary>
        public bool m_boolDeleteEmailsChkBx;

        public bool BoolNotesChkBx
        {
            get { return m_boolNotesChkBx; }
            set { m_boolNotesChkBx = value; }
        }

        public bool BlchkbxRecvdIntrvl
        {
            get { return m_blchkbxRecvdIntrvl; }
            set { m_blchkbxRecvdIntrvl = value; }
        }

        public string ServrNm
        {
            get { return m_ServrNm; }
            set { m_ServrNm = value; }
        }

        public string StrDateFrom
        {
            get { return m_strDateFrom; }
            set { m_strDateFrom = value; }
        }

        public string StrDateTo
        {
            get { return m_strDateTo; }
            set { m_strDateTo = value; }
        }

        public bool BoolMailsChkBx
        {
            get { return m_boolMailsChkBx; }
            set { m_boolMailsChkBx = value; }
        }

        public bool BoolContactsChkBx
        {
            get { return m_boolContactsChkBx; }
            set { m_boolContactsChkBx = value; }
        }

        public bool BoolJournalsChkBx
        {
            get { return m_boolJournalsChkBx; }
            set { m_boolJournalsChkBx = value; }
        }

        public bool BoolCalendarsChkBx
        {
            get { return m_boolCalendarsChkBx; }
            set { m_boolCalendarsChkBx = value; }
        }

        public bool BoolTasksChkBx
        {
            get { return m_boolTasksChkBx; }
            set { m_boolTasksChkBx = value; }
        }

        public bool BoolDeleteEmailsChkBx
        {
            get { return m_boolDeleteEmailsChkBx; }
            set { m_boolDeleteEmailsChkBx = value; }
        }

        /// <summary>
        /// Session that createPst logs on; it owns the destination PST store. convertMailboxToPst
        /// logs it off and releases it at the end.
        /// </summary>
        private RDOSession m_objRdoSession;
        /// <summary>
        /// The added PST store. Its IPM root receives the mail lying directly in the mailbox root
        /// and every mirrored folder.
        /// </summary>
        private RDOPstStore m_objDestinationStore;
        /// <summary>
        /// Exchange store currently being exported. logonToExchangeMailbox sets it for each store
        /// and releaseResources releases it.
        /// </summary>
        private RDOStore m_objExchMailBoxStore;
        /// <summary>
        /// Top-level Dumpster folder in the PST, created only when dumpster items are allowed. If
        /// that creation fails it stays as it was, and createDumpsterFolder(string) then returns
        /// null.
        /// </summary>
        private RDOFolder m_objDumpsterFolder;
        private RDOFolder m_objDestPSTFolder;
        /// <summary>
        /// Session logged on to the mailbox. Each fallback to hosted logon in
        /// logonToExchangeMailbox replaces it with a fresh session.
        /// </summary>
        private RDOSession m_objExchSession;
        /// <summary>
        /// Search folder whose SearchContainers collection iterateMailboxFolders fills with mail
        /// folders.
        /// </summary>
        private RDOSearchFolder m_newSearchFolder;
        /// <summary>
        /// Subfolder under the Dumpster folder for the source folder currently being processed;
        /// that folder's deleted items are copied into it.
        /// </summary>
        private RDOFolder m_objFirstLevelDestFolder;
        /// <summary>
        /// Scratch reference to the DeletedItems collection of the folder being processed. Every
        /// method that reads deleted items overwrites it.
        /// </summary>
        private RDODeletedItems m_objDeletedItems;
        private string m_messageClassFilter;
        private RDOFolder m_obj_mailbox;

        #endregion Global Decalration

        #region Global Decalration for Export Mailbox to PST

        /// <summary>
        /// Destination for all item loops. createMailTypeFolders, called through
        /// calculateParentIDofFolder, sets it before each folder's items are copied. For mail lying
        /// directly in the mailbox root it is the PST's IPM root instead.
        /// </summary>
        private RDOFolder m_objDestFolder;
        private RDOFolder m_objParentFolder;
        /// <summary>
        /// Result slot for getFolderInstance. createFolders clears it, the search sets it on a
        /// match, and createFolders then reads it back.
        /// </summary>
        private RDOFolder m_objCurrFolder; 


        #endregion Global Decalration

        //Delegate To Refresh current Status
        public delegate void UpdateMailDelegate(string strStatus, string strMailboxName);
        /// <summary>
        /// Each status delegate carries the new count as text and the mailbox name used to find the
        /// grid row. Each wraps one update*Status method and is passed to m_objStatusReport.Invoke.
        /// </summary>
        public delegate void UpdateContactDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateCalenderDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateJournalDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateTasksDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateNotesDelegate(string strStatus, string strMailboxName);
        /// <summary>
        /// Wraps removeRowStatus, which moves a finished mailbox from the current grid to the
        /// completed grid.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName);

        /// <summary>
        /// Configures log4net from the application's configuration on every construction, then
        /// keeps the status form used for all grid updates.
        /// </summary>
        public ExportToPst(StatusReport p_objStatusReport)
        {
            XmlConfigurator.Configure();
            this.m_objStatusReport = p_objStatusReport;
        }

        /// <summary>
        /// Method to call the convertion process of mailbox to pst
        /// </summary>
        /// <param name="p_strMailboxName"></param>
        /// <param name="p_strPathToSave"></param>
        /// <param name="p_strServerName"></param>
        /// <param name="p_legacyExchangeDN"></param>
        /// <param name="p_bAllowDumpsterItems"></param>
        /// <param name="p_bIsDemoVersion"></param>
        public void convertMailboxToPst(string p_strMailboxName, string p_strPathToSave, string p_strServerName, string p_legacyExchangeDN, bool p_bAllowDumpsterItems, bool p_bIsDemoVersion)
        {
            // Every failure is logged here and not rethrown, including one from the logoffs below.
            // The caller gets no signal that a conversion failed.
            try
            {
                // The arguments are stored first because createPst reads m_strPathToSave, and the
                // export methods read the demo, dumpster and mailbox values from these fields.
                m_bIsDemoVersion = p_bIsDemoVersion;
                m_bAllowDumpsterItems = p_bAllowDumpsterItems;
                m_strMailboxName = p_strMailboxName;
                m_strServerName = p_strServerName;
                m_strPathToSave = p_strPathToSave;
                //Call to Create PST
                if (createPst(p_strMailboxName))                
                {
                    // The Dumpster folder must exist before logonToExchangeMailbox runs, because
                    // the mail exports create their per-folder dumpster subfolders under it.
                    if (m_bAllowDumpsterItems)
                    {
                        createDumpsterFolder();
                    }
                    // Runs the whole export. It catches and logs its own exceptions, so the save,
                    // logoff and release below still run after a partial export.
                    logonToExchangeMailbox(p_strMailboxName, p_strServerName, p_legacyExchangeDN, m_bAllowDumpsterItems);
                    
                    try
                    {
                        // Save commits the PST store. A failure is logged but does not stop the
                        // logoff and release that follow.
                        if (m_objDestinationStore != null)
                        {
                            m_objDestinationStore.Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("ExportToPst Class convertMailboxToPst()[RemovePstFromOutlook] : " + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }
                    // Forces a collection so the runtime can reclaim the item wrappers left
                    // unreferenced by the export loops before the sessions log off.
                    GC.Collect();
                    // Each session is logged off only if it is still logged on, and before
                    // releaseResources drops its COM reference.
                    if (m_objExchSession.LoggedOn)
                    {
                        m_objExchSession.Logoff();
                    }
                    if (m_objRdoSession.LoggedOn)
                    {
                        m_objRdoSession.Logoff();
                    }

                    releaseResources();
                }
                else
                {
                    // createPst failed, so the PST session may be null if the failure came before
                    // it was created, hence the null check. This call opened no Exchange session.
                    if (m_objRdoSession != null && m_objRdoSession.LoggedOn)
                    {
                        m_objRdoSession.Logoff();
                    }
                    releaseResources();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class convertMailboxToPst() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

    
        /// <summary>
        /// Method to releaseResoueces
        /// </summary>
        private void releaseResources()
        {
            // Each RDO object is released once with Marshal.ReleaseComObject. An exception stops
            // the remaining releases and is logged. Only the two store fields are cleared
            // afterwards.
            try
            {
                if (m_objExchMailBoxStore != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_objExchMailBoxStore);
                }

                if (m_objDestinationStore != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_objDestinationStore);
                }

                if (m_objRdoSession != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_objRdoSession);
                }

                if (m_objExchSession != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_objExchSession);
                }

                m_objExchMailBoxStore = null;
                m_objDestinationStore = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class releaseResources() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Creates the destination PST and the session that owns it, and returns false on any
        /// failure so that convertMailboxToPst skips the export. The file is named after the
        /// mailbox inside m_strPathToSave, for example box.pst. If that file exists, a numbered
        /// name from getNewPstName is used instead.
        /// </summary>
        private bool createPst(string p_strMailBoxName)
        {
            bool retValue = true;
            string pstFileName = null;
            
            try
            {
                pstFileName = p_strMailBoxName;
                string pstFilePath = Path.Combine(m_strPathToSave, pstFileName + ".pst");
                if (System.IO.File.Exists(pstFilePath))
                {
                    pstFileName = getNewPstName(m_strPathToSave, pstFileName);
                    pstFilePath = Path.Combine(m_strPathToSave, pstFileName + ".pst");
                }

                m_objRdoSession = new RDOSession();
                // With all arguments null the session logs on to the default MAPI profile. A
                // COMException here or below is reported to the user as an unconfigured mail
                // account.
                m_objRdoSession.Logon(null,null,null,null,null,null);
                // Adds a Unicode PST at the chosen path to the profile, shown under the file name
                // without its extension. ValidateIPMTree then makes sure the standard folder tree
                // exists, so that IPMRootFolder can be used.
                m_objDestinationStore = m_objRdoSession.Stores.AddPSTStore(pstFilePath, rdoStoreType.olStoreUnicode, pstFileName);
                m_objDestinationStore.ValidateIPMTree();
                retValue = true;
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                // The flag is static in ObjectHolder. Once any instance has set it, later COM
                // failures in any instance are only logged and show no alert.
                if (ObjectHolder.showAlertOnceOutlookNotConfigured == false)
                {
                    Util.ShowAlert(MessageClass.strCompanyName, "Error", "Microsoft outlook account not configured properly.", Choice.YesNo, IconType.Error);
                    lock (lockthis)
                    {
                        ObjectHolder.showAlertOnceOutlookNotConfigured = true;
                    }
                }
                m_objLogFile.Error("ExportToPstUsrCntrl class btnLogOn_Click() : " + comEx.Message);
                m_objLogFile.Error("Stack Strace ::" + comEx.StackTrace);
                retValue = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class createPst() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Adds a top-level mail-type folder named Dumpster under the PST's IPM root. On failure
        /// the error is logged and m_objDumpsterFolder keeps its previous value.
        /// </summary>
        private void createDumpsterFolder()
        {
            //Create the dumpster folder in destination pst
            try
            {
                m_objDumpsterFolder = m_objDestinationStore.IPMRootFolder.Folders.Add("Dumpster", rdoDefaultFolders.olFolderInbox);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class createDumpsterFolder() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the first name of the form name(k), with k from 1 to 99, whose .pst file does
        /// not yet exist in the directory. For example, with box.pst and box(1).pst present it
        /// returns box(2). If all 99 exist, the loop ends holding box(99).
        /// </summary>
        private string getNewPstName(string p_strDestPath, string p_strPstName)
        {
            string returnStr = null;
            try
            {
                for (int k = 1; k < 100; k++)
                {
                    returnStr = null;
                    returnStr = p_strPstName + "(" + k + ")";
                    if (System.IO.File.Exists(Path.Combine(p_strDestPath, returnStr + ".pst")) == false)
                    {
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst class -> getNewPstName():  On " + ex.StackTrace + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

            return returnStr;
        }

        /// <summary>
        /// Walks a backslash-separated path below p_objRootFolder, finding or creating one folder
        /// per segment, and returns the deepest one. If an exception cuts the walk short, it
        /// returns the last folder reached. Segments arrive with backslash, slash and percent
        /// encoded as %5C, %2F and %25, so names that contain separators survive the Split.
        /// </summary>
        private RDOFolder createFolders(RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
            RDOFolder objCurrFolder = null;
            string[] objPstFolderHierarchy = null;
            // Starts as two backslashes, so that after each backslash-plus-segment is appended it
            // matches a PST FolderPath with the store name removed. For segments Inbox and Sub it
            // becomes \\\Inbox, then \\\Inbox\Sub.
            string pstFolderPath = "\\\\"; // Used for creating path while creating folders

            #region Logic

            /*******************************Logic: *********************************
            * 1. Loop of the Folder hierarchy.
            *    E.g. ..\..\..\..\..
            * 2. Create folder at every level.
            * 3. in this loop.
            *           - Check whether folder already exists?  
            *                  - Yes. return
            *                  - No. Create folder
            **************************************************************/
            #endregion Logic
            try
            {
                objCurrFolder = p_objRootFolder;
                objPstFolderHierarchy = p_strFolderPath.Split('\\');
                for (int folderLevelCntr = 0; folderLevelCntr < objPstFolderHierarchy.Length; folderLevelCntr++)
                {
                    // Cleared before each search so that a match from an earlier segment cannot be
                    // mistaken for this one.
                    m_objCurrFolder = null;
                    string strFolderNameToCreate = objPstFolderHierarchy[folderLevelCntr].ToString();
                    pstFolderPath = pstFolderPath + "\\" + strFolderNameToCreate;
                    // Searches the whole tree from the root, not only objCurrFolder. A folder
                    // matches only if both its encoded name and its accumulated path are equal to
                    // the targets.
                    getFolderInstance(p_objRootFolder, strFolderNameToCreate, pstFolderPath);
                    if (m_objCurrFolder == null)
                    {
                        try
                        {
                            // Names are decoded only when a folder is created, and %25 is decoded
                            // last. An encoded literal %5C, stored as %255C, therefore becomes %5C
                            // and not a backslash.
                            strFolderNameToCreate = strFolderNameToCreate.Replace("%5C", "\\");
                            strFolderNameToCreate = strFolderNameToCreate.Replace("%2F", "/");
                            strFolderNameToCreate = strFolderNameToCreate.Replace("%25", "%");
                            m_objCurrFolder = objCurrFolder.Folders.Add(strFolderNameToCreate, p_iFolderType);
                        }
                        catch (Exception)
                        {
                            // If Add throws, the accumulated path is resolved through the PST
                            // session instead. If that also fails, the outer catch ends the walk.
                            m_objCurrFolder = m_objRdoSession.GetFolderFromPath(pstFolderPath);
                        }
                    }

                    // Descends one level: the next segment is found or created under this folder.
                    objCurrFolder = m_objCurrFolder;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            return objCurrFolder;

        }

        /// <summary>
        /// Depth-first search of p_objFolder's subtree for a folder whose encoded name and whose
        /// FolderPath, with the PST store name removed, both equal the targets, ignoring case. The
        /// match is left in m_objCurrFolder, which stays unchanged if nothing matches. The break
        /// leaves only the current level; enclosing levels go on scanning their remaining siblings.
        /// </summary>
        public void getFolderInstance(RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {
            try
            {
                int i, totalFolderCntr = p_objFolder.Folders.Count;
                for (i = 1; i <= totalFolderCntr; i++)
                {
                    RDOFolder2 rdoFolder = (RDOFolder2)p_objFolder.Folders[i];
                    string folderName = rdoFolder.Name;
                    string rdoFolderPath = rdoFolder.FolderPath;
                    // Removing the store name turns a path such as \\StoreName\Inbox into
                    // \\\Inbox, the same form that createFolders builds.
                    rdoFolderPath = rdoFolderPath.Replace(m_objDestinationStore.Name, "");

                    // Encodes the name the same way calculateParentIDofFolder does, percent first,
                    // so the % added by the other two replacements is not encoded again. For
                    // example, A/B becomes A%2FB.
                    folderName = folderName.Replace("%", "%25");
                    folderName = folderName.Replace(@"\", "%5C");
                    folderName = folderName.Replace(@"/", "%2F");
                    if ((folderName.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase) == true))
                        if ((rdoFolderPath.Equals(f_strFolderPath, StringComparison.OrdinalIgnoreCase) == true))
                        {
                            m_objCurrFolder = rdoFolder;
                            break;
                        }
                    if (rdoFolder.Folders.Count > 0)
                    {
                        getFolderInstance(rdoFolder, f_strFolderToSearch, f_strFolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" NsfToPstConversion -> getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies every item of one contacts folder into m_objDestFolder when contacts are
        /// selected, counting each copy and pushing the total to the Contacts column.
        /// m_objDestFolder must already point to the mirrored folder; ExportContactFolderIteration
        /// arranges this by calling calculateParentIDofFolder first.
        /// </summary>
        private void ExportContacts(RDOFolder objFolder, string p_strMailboxName)
        {
            try
            {
                if (m_boolContactsChkBx == true)
                {
                    // Demo counter. It starts at 1 and grows after each copy, so the 51st item
                    // reaches the break and at most 50 items are copied per folder.
                    int cntr = 1;
                    // The count is taken once. RDO item collections are 1-based, hence the indices
                    // 1 to noOfItemsInFolder.
                    int noOfItemsInFolder = objFolder.Items.Count;
                    RDOMail objRdoMail = null;
                    if (objFolder.Items.Count > 0)
                    {
                        for (int itemCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++)
                        {
                            // A failing item is logged and skipped without changing the count, so
                            // one bad item does not stop the rest of the folder.
                            try
                            {
                                objRdoMail = objFolder.Items[itemCntr];

                                if (objRdoMail != null)
                                {
                                    if (m_bIsDemoVersion && cntr > 50)
                                    {
                                        break;
                                    }
                                    // Non-mail items are copied with CopyTo directly; only mail
                                    // goes through copyMail.
                                    objRdoMail.CopyTo(m_objDestFolder);
                                    m_iContactCnt = m_iContactCnt + 1;
                                    cntr++;
                                    // Runs updateContactsStatus through the form's Invoke once for
                                    // each copied item.
                                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { m_iContactCnt.ToString(), p_strMailboxName });
                                }
                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportContacts() For Loop Mails Iteration: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> ExportContacts() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recursively copies the deleted items of objFolder and of all its subfolders into
        /// per-folder subfolders of the Dumpster folder, and classifies each copied item by message
        /// class into the type counters. A folder with no deleted items gets no Dumpster subfolder,
        /// but its subfolders are still visited.
        /// </summary>
        private void migrateDumpster(RDOFolder objFolder)
        {
            try
            {
                m_objDeletedItems = objFolder.DeletedItems;
                //migrate items in dumpster folder 
                if (m_objDeletedItems.Count > 0)
                {
                    try
                    {
                         //copying dumpster items into the pst
                        m_objFirstLevelDestFolder = createDumpsterFolder(objFolder.Name);
                        RDOMail rdoDeletedItem = null;

                        for (int k = 1; k <= m_objDeletedItems.Count; k++)
                        {
                            try
                            {
                                //copying the mails one by one to pst
                                rdoDeletedItem = m_objDeletedItems[k];
                                // An item is counted only after CopyTo returns. A failing item
                                // falls into the empty catch and is neither copied nor counted.
                                rdoDeletedItem.CopyTo(m_objFirstLevelDestFolder);
                            
                                // The checks run in order on the upper-cased class, and the first
                                // match wins. IPM.DistList counts as a contact,
                                // IPM.Schedule.Meeting.Request as calendar, and anything
                                // unmatched, such as IPM.Note, as mail. REPORT.IPM.TASK already
                                // contains IPM.TASK.
                                if (rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.CONTACT") || rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.DISTLIST"))
                                {
                                    m_iContactCnt = m_iContactCnt + 1;
                                }
                                else if (rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.ACTIVITY"))
                                {
                                    m_iJournalCnt = m_iJournalCnt + 1;
                                }
                                else if (rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.TASK") || rdoDeletedItem.MessageClass.ToUpper().Contains("REPORT.IPM.TASK"))
                                {
                                    m_iTasksCnt = m_iTasksCnt + 1;
                                }
                                else if (rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.APPOINTMENT") || rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.SCHEDULE"))
                                {
                                    m_iCalenderCnt = m_iCalenderCnt + 1;
                                }
                                else if (rdoDeletedItem.MessageClass.ToUpper().Contains("IPM.STICKYNOTE"))
                                {
                                    m_iNotesCnt = m_iNotesCnt + 1;
                                }
                                else
                                {
                                    m_iMailCnt = m_iMailCnt + 1;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                foreach (RDOFolder objCurrFolder in objFolder.Folders)
                {
                    if (objCurrFolder != null)
                    {
                        migrateDumpster(objCurrFolder);
                    }
                }
           
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> migrateDumpster() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the item counts of every folder below objFolder, depth-first, through
        /// updateAppropriateItemCount; objFolder itself is not counted. The counter is chosen by
        /// each folder's own type, so every selected type is counted, not only contacts.
        /// </summary>
        private void getExportContactCount(RDOFolder objFolder)
        {
            try
            {
                for (int j = 1; j <= objFolder.Folders.Count; j++)
                {
                    RDOFolder objCurrFolder = objFolder.Folders[j];

                    if (objCurrFolder != null)
                    {
                        updateAppropriateItemCount(objCurrFolder);
                        getExportContactCount(objCurrFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> getExportContactCount() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Same copy loop as ExportContacts, for calendar items. It is gated by the calendar option
        /// and counts into m_iCalenderCnt and the Calendar column, with the same 50-item demo limit
        /// per folder.
        /// </summary>
        private void ExportCalendar(RDOFolder objFolder, string p_strMailboxName)
        {
            try
            {
                if (m_boolCalendarsChkBx==true)
                {
                    int cntr = 1;
                    int noOfItemsInFolder = objFolder.Items.Count;
                    RDOMail objRdoMail = null;
                    if (objFolder.Items.Count > 0)
                    {
                        for (int itemCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++)
                        {
                            try
                            {
                                objRdoMail = objFolder.Items[itemCntr];
                                if (objRdoMail != null)
                                {
                                    if (m_bIsDemoVersion && cntr > 50)
                                    {
                                        break;
                                    }
                                    objRdoMail.CopyTo(m_objDestFolder);

                                    m_iCalenderCnt = m_iCalenderCnt + 1;
                                    cntr++;
                                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { m_iCalenderCnt.ToString(), p_strMailboxName });
                                }

                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportCalendar() For Loop Mails Iteration: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> ExportCalendar() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds objFolder's item count to the counter for its DefaultItemType, but only if that
        /// type is selected, and pushes the new total to the grid. It uses the same 0 to 5 mapping
        /// as returnFolderType: 0 mail, 1 calendar, 2 contacts, 3 tasks, 4 journal, 5 notes. Other
        /// types and any exception are silently ignored.
        /// </summary>
        private void updateAppropriateItemCount(RDOFolder objFolder)
        {
            try
            {
                if (objFolder != null)
                {
                    int objFolderItemType = objFolder.DefaultItemType;
                    switch (objFolderItemType)
	                {
		                case 0:
                        {
                            if (m_boolMailsChkBx == true)
                            {
                                // Counts the folder's whole Items.Count, without the date filter
                                // or demo limit that the copy loops apply.
                                m_iMailCnt = m_iMailCnt + objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), m_strMailboxName });
                            }
                            break;
                        }
		                case 2:
                        {
                            if (m_boolContactsChkBx == true)
                            {
                                m_iContactCnt = m_iContactCnt + objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { m_iContactCnt.ToString(), m_strMailboxName });
                            }
                            break;
                		}
                        case 1:
                        {
                            if (m_boolCalendarsChkBx == true)
                            {
                                m_iCalenderCnt = m_iCalenderCnt + objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { m_iCalenderCnt.ToString(), m_strMailboxName });
                            }
                            break;
                		}
                        case 4:
                        {
                            if (m_boolJournalsChkBx == true)
                            {
                                m_iJournalCnt = m_iJournalCnt + objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { m_iJournalCnt.ToString(), m_strMailboxName });
                            }
                            break;
                		}
                        case 3:
                        {
                            if (m_boolTasksChkBx == true)
                            {
                                m_iTasksCnt = m_iTasksCnt + objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { m_iTasksCnt.ToString(), m_strMailboxName });
                            }
                            break;
                		}
                        case 5:
                        {
                            if (m_boolNotesChkBx == true)
                            {
                                m_iNotesCnt = m_iNotesCnt + objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), new object[] { m_iNotesCnt.ToString(), m_strMailboxName });
                            }
                            break;
                		}
                        default:
                        {
                            break;
                		}
	                }
                }

            }
            catch (Exception)
            {
            }
        
        }

        /// <summary>
        /// Same depth-first walk as getExportContactCount. Each descendant folder's items go to the
        /// counter for that folder's own type, whatever this method's name says.
        /// </summary>
        private void getExportCalendarCount(RDOFolder objFolder)
        {
            try
            {
                for (int j = 1; j <= objFolder.Folders.Count; j++)
                {
                    RDOFolder objCurrFolder = objFolder.Folders[j];

                    if (objCurrFolder != null)
                    {
                        updateAppropriateItemCount(objCurrFolder);
                        getExportCalendarCount(objCurrFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> getExportCalendarCount() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same copy loop as ExportContacts, for journal items. It is gated by the journal option
        /// and counts into m_iJournalCnt and the Journal column.
        /// </summary>
        private void ExportJournal(RDOFolder objFolder, string p_strMailboxName)
        {
            try
            {
                if (m_boolJournalsChkBx==true)
                {
                    int cntr = 1;
                    int noOfItemsInFolder = objFolder.Items.Count;
                    RDOMail objRdoMail = null;
                    if (objFolder.Items.Count > 0)
                    {
                        for (int itemCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++)
                        {
                            try
                            {
                                objRdoMail = objFolder.Items[itemCntr];
                                if (objRdoMail != null)
                                {
                                    if (m_bIsDemoVersion && cntr > 50)
                                    {
                                        break;
                                    }
                                    objRdoMail.CopyTo(m_objDestFolder);

                                    m_iJournalCnt = m_iJournalCnt + 1;
                                    cntr++;
                                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { m_iJournalCnt.ToString(), p_strMailboxName });
                                }
                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportJournal() For Loop Mails Iteration: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> ExportJournal() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same depth-first walk as getExportContactCount. Each folder below objFolder adds its
        /// items to the counter for its own type.
        /// </summary>
        private void getExportJournalCount(RDOFolder objFolder)
        {
            try
            {
                for (int j = 1; j <= objFolder.Folders.Count; j++)
                {
                    RDOFolder objCurrFolder = objFolder.Folders[j];

                    if (objCurrFolder != null)
                    {
                        updateAppropriateItemCount(objCurrFolder);
                        getExportJournalCount(objCurrFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> getExportJournalCount() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Same copy loop as ExportContacts, for task items. It is gated by the tasks option and
        /// counts into m_iTasksCnt and the Tasks column.
        /// </summary>
        private void ExportTasks(RDOFolder objFolder, string p_strMailboxName)
        {
            try
            {
                if (m_boolTasksChkBx == true)
                {
                    int cntr = 1;
                    int noOfItemsInFolder = objFolder.Items.Count;
                    RDOMail objRdoMail = null;
                    if (objFolder.Items.Count > 0)
                    {
                        for (int itemCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++)
                        {
                            try
                            {
                                objRdoMail = objFolder.Items[itemCntr];
                                if (objRdoMail != null)
                                {
                                    if (m_bIsDemoVersion && cntr > 50)
                                    {
                                        break;
                                    }
                                    objRdoMail.CopyTo(m_objDestFolder);

                                    m_iTasksCnt = m_iTasksCnt + 1;
                                    cntr++;
                                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { m_iTasksCnt.ToString(), p_strMailboxName });
                                }
                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportTasks() For Loop Mails Iteration: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> ExportTasks() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same depth-first walk as getExportContactCount. Counting goes by each descendant
        /// folder's own type, not by the task type.
        /// </summary>
        private void getExportTaskCount(RDOFolder objFolder)
        {
            try
            {
                for (int j = 1; j <= objFolder.Folders.Count; j++)
                {
                    RDOFolder objCurrFolder = objFolder.Folders[j];

                    if (objCurrFolder != null)
                    {
                        updateAppropriateItemCount(objCurrFolder);
                        getExportTaskCount(objCurrFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> getExportTaskCount() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same copy loop as ExportContacts, for note items. It is gated by the notes option and
        /// counts into m_iNotesCnt and the Notes column.
        /// </summary>
        private void ExportNotes(RDOFolder objFolder, string p_strMailboxName)
        {
            try
            {
                if (m_boolNotesChkBx==true)
                {
                    int cntr = 1;
                    int noOfItemsInFolder = objFolder.Items.Count;
                    RDOMail objRdoMail = null;
                    if (objFolder.Items.Count > 0)
                    {
                        for (int itemCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++)
                        {
                            try
                            {
                                objRdoMail = objFolder.Items[itemCntr];
                                if (objRdoMail != null)
                                {
                                    if (m_bIsDemoVersion && cntr > 50)
                                    {
                                        break;
                                    }
                                    objRdoMail.CopyTo(m_objDestFolder);

                                    m_iNotesCnt = m_iNotesCnt + 1;
                                    cntr++;
                                    m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), new object[] { m_iNotesCnt.ToString(), p_strMailboxName });
                                }
                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportNotes() For Loop Mails Iteration: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> ExportNotes() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same depth-first walk as getExportContactCount. Every descendant folder's items are
        /// added to the counter for its own type.
        /// </summary>
        private void getExportNotesCount(RDOFolder objFolder)
        {
            try
            {
                for (int j = 1; j <= objFolder.Folders.Count; j++)
                {
                    RDOFolder objCurrFolder = objFolder.Folders[j];

                    if (objCurrFolder != null)
                    {
                        updateAppropriateItemCount(objCurrFolder);
                        getExportNotesCount(objCurrFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" ExportToPst -> getExportNotesCount() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recursively walks the subfolders of p_objParentFolder. It adds mail item counts and,
        /// when dumpster items are allowed, the deleted-item counts of each type, and copies those
        /// deleted items into new folders. Non-mail deleted items go into a folder of the same name
        /// and matching type directly under m_objDumpsterFolder. Deleted mail goes into a folder
        /// under p_DestParentFolder. objCurrFolder, the folder created last, is passed down as the
        /// destination parent for the child folders.
        /// </summary>
        private void getSubFolderItemCount(RDOFolder p_objParentFolder, RDOFolder p_DestParentFolder, bool p_bAllowDumpsterItems)
        {
            //parent folder should be whose folders has to be migrated
            try
            {
                RDOFolder objCurrFolder = null;
                foreach (RDOFolder objFolder in p_objParentFolder.Folders)
                {
                    switch (objFolder.DefaultItemType)
                    {
                        case 2:
                            {
                                if (p_bAllowDumpsterItems == true)
                                {
                                    m_objDeletedItems = objFolder.DeletedItems;
                                    // The whole deleted-item count is added before any copy is
                                    // made.
                                    m_iContactCnt = m_iContactCnt + m_objDeletedItems.Count;
                                    objCurrFolder = m_objDumpsterFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderContacts);
                                    foreach (RDOContactItem rdoContactItem in m_objDeletedItems)
                                    {
                                        rdoContactItem.CopyTo(objCurrFolder);
                                    }
                                }
                                break;
                            }
                        case 1:
                            {
                                if (p_bAllowDumpsterItems == true)
                                {
                                    m_objDeletedItems = objFolder.DeletedItems;

                                    m_iCalenderCnt = m_iCalenderCnt + m_objDeletedItems.Count;
                                    objCurrFolder = m_objDumpsterFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderCalendar);
                                    foreach (RDOAppointmentItem rdoAppointmentItem in m_objDeletedItems)
                                    {
                                        rdoAppointmentItem.CopyTo(objCurrFolder);
                                    }
                                }
                                break;
                            }
                        case 4:
                            {
                                if (p_bAllowDumpsterItems == true)
                                {
                                    m_objDeletedItems = objFolder.DeletedItems;
                                    m_iJournalCnt = m_iJournalCnt + m_objDeletedItems.Count;
                                    objCurrFolder = m_objDumpsterFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderJournal);
                                    foreach (RDOJournalItem rdoJournalItem in m_objDeletedItems)
                                    {
                                        rdoJournalItem.CopyTo(objCurrFolder);
                                    }
                                }
                                break;
                            }
                        case 3:
                            {
                                if (p_bAllowDumpsterItems == true)
                                {
                                    m_objDeletedItems = objFolder.DeletedItems;
                                    m_iTasksCnt = m_iTasksCnt + m_objDeletedItems.Count;
                                    objCurrFolder = m_objDumpsterFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderTasks);
                                    foreach (RDOTaskItem rdoTaskItem in m_objDeletedItems)
                                    {
                                        rdoTaskItem.CopyTo(objCurrFolder);
                                    }
                                }
                                break;
                            }
                        case 5:
                            {
                                if (p_bAllowDumpsterItems == true)
                                {
                                    m_objDeletedItems = objFolder.DeletedItems;
                                    m_iNotesCnt = m_iNotesCnt + m_objDeletedItems.Count;
                                    objCurrFolder = m_objDumpsterFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderNotes);
                                    foreach (RDONoteItem rdoNoteItem in m_objDeletedItems)
                                    {
                                        rdoNoteItem.CopyTo(objCurrFolder);
                                    }
                                }
                                break;
                            }
                        case 0:
                            {
                                //To calcuate previous mails count - second time it will not include mails in parent folder
                                if (m_iFlgDeleteAftrExport == 1)
                                {
                                    // With deletion on, the mail counter is first reset to the
                                    // total collected by iterateMailboxFolderDeleteMails_prev.
                                    m_iMailCnt = m_imailcntfrst;
                                }
                                // When m_flagPrevMails is 1, the folder's live items are not
                                // added. Otherwise its current Items.Count is added.
                                if (m_flagPrevMails == 1)
                                {
                                    m_iMailCnt = m_iMailCnt;
                                }
                                else
                                {
                                    m_iMailCnt = m_iMailCnt + objFolder.Items.Count;
                                }
                                //To calculate mail count for dumpster mail also
                                if (p_bAllowDumpsterItems == true)
                                {
                                    m_objDeletedItems = objFolder.DeletedItems;

                                    m_iMailCnt = m_iMailCnt + m_objDeletedItems.Count;

                                    // Deleted mail goes under the destination parent passed in,
                                    // not under the Dumpster folder, into a new folder named after
                                    // the source folder.
                                    objCurrFolder = p_DestParentFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderInbox);

                                    foreach (RDOMail rdoMail in m_objDeletedItems)
                                    {
                                        rdoMail.CopyTo(objCurrFolder);
                                    }
                                }
                                break;
                            }
                    }
                   
                    // Recurses into the children whatever this folder's type is. objCurrFolder may
                    // still hold a folder created for an earlier sibling, or be null if no folder
                    // has been created.
                    if (objFolder.Folders.Count > 0)
                    {
                        getSubFolderItemCount(objFolder, objCurrFolder, p_bAllowDumpsterItems);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class getSubFolderItemCount() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            /***************************
             * Check the Default Folder type
             * Get the count of Dumpster item corresponding to the folder type.
             * Create the Dumpster folder at destination
             * Copy Dumpster item to Dumpster folder
             * Call the "getSubFolderItemCount" if subfolder exists under the current folder
             ****************************/
        }

        /// <summary>
        /// Method to add row intials
        /// </summary>
        private void addInitialRow(string strMailBoxName)
        {
            // Adds the mailbox's row to the current grid. Column 0 holds the name that the update
            // methods match on, followed by five pending markers.
            try
            {
                m_objStatusReport.grdvwCurrent.Rows.Add(new object[] {strMailBoxName, Resources.pending,Resources.pending,Resources.pending,Resources.pending,Resources.pending});
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes the mail count into column 1 of each current-grid row whose column 0 equals the
        /// mailbox name; it runs through the form's Invoke. The sibling methods below use column 2
        /// for contacts, 3 for calendar, 4 for journal, 5 for tasks and 6 for notes.
        /// </summary>
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                // DoEvents processes pending window messages, so the grid can repaint between the
                // many per-item updates.
                Application.DoEvents();
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    // A row whose name cell is null makes ToString throw. The catch then logs it
                    // and skips the remaining rows.
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        stuDataRow.Cells[1].Value = p_strStatus.ToString();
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
        /// Writes the contacts count into column 2 of the matching rows, matching on column 0 as
        /// updateMailsStatus does.
        /// </summary>
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        stuDataRow.Cells[2].Value = p_strStatus.ToString();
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
        /// Writes the calendar count into column 3 of the rows whose column 0 holds this mailbox
        /// name.
        /// </summary>
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        stuDataRow.Cells[3].Value = p_strStatus.ToString();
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
        /// Writes the journal count into column 4 of the rows whose column 0 holds this mailbox
        /// name.
        /// </summary>
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        stuDataRow.Cells[4].Value = p_strStatus.ToString();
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
        /// Writes the tasks count into column 5 of the rows whose column 0 holds this mailbox name.
        /// </summary>
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        stuDataRow.Cells[5].Value = p_strStatus.ToString();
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
        /// Writes the notes count into column 6 of the rows whose column 0 holds this mailbox name.
        /// </summary>
        private void updateNotesStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        stuDataRow.Cells[6].Value = p_strStatus.ToString();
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
        /// Moves the mailbox's row from the current grid to the completed grid, with all six
        /// counters as they stand at that moment. If no row has this name, nothing changes.
        /// </summary>
        private void removeRowStatus(string p_strMailboxName)
        {
            try
            {
                foreach (DataGridViewRow stuDataRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (stuDataRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        m_objStatusReport.grdvwComplete.Rows.Add(new object[] { p_strMailboxName, m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iJournalCnt.ToString(), m_iTasksCnt.ToString(), m_iNotesCnt.ToString() });
                        m_objStatusReport.grdvwCurrent.Rows.Remove(stuDataRow);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class removeRowStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }


        /// <summary>
        /// To export mailbox to the pst
        /// </summary>
        /// <param name="p_strMailboxName"></param>
        /// <param name="p_exchangeServerName"></param>
        /// <param name="p_legacyExchangeDN"></param>
        /// <param name="p_bAllowDumpsterItems"></param>
        private void logonToExchangeMailbox(string p_strMailboxName, string p_exchangeServerName, string p_legacyExchangeDN, bool p_bAllowDumpsterItems)
        {
            // Reset on each call. Only the option's value at this point decides whether mail is
            // deleted, for the whole export.
            m_iFlgDeleteAftrExport = 0;
                
            try
            {
                if (m_boolDeleteEmailsChkBx == true)
                {
                    m_iFlgDeleteAftrExport = 1;
                }

                m_objExchSession = new RDOSession();
                // The SMTP address is looked up in Active Directory first, because both
                // hosted-logon fallbacks need it. It is null if the lookup fails.
                string strUserSMTPAddress = this.getUserSMTPAddress(p_strMailboxName);
                try
                {
                    m_objExchSession = new RDOSession();
                    // First attempt: a direct logon to the named mailbox on the given server.
                    m_objExchSession.LogonExchangeMailbox(p_strMailboxName, p_exchangeServerName);
                    try
                    {
                        // Reading ExchangeMailboxServerName tests whether the direct logon really
                        // works. The value itself is not used.
                        string strMailboxServerName = m_objExchSession.ExchangeMailboxServerName;
                    }
                    catch (Exception)
                    {
                        // Fallback: the session is logged off and replaced, and a new logon is
                        // made over RPC over HTTP (UseROH). It passes the SMTP address, the
                        // mailbox name as the user name and an empty password.
                        m_objExchSession.Logoff();
                        m_objExchSession = new RDOSession();
                        m_objExchSession.ExchangeConnectionProperties.UseROH = true;
                        m_objExchSession.LogonHostedExchangeMailbox(strUserSMTPAddress, p_strMailboxName, "");
                    }
                }
                catch (Exception)
                {
                    // The same hosted fallback, used when the direct logon itself throws. If this
                    // also throws, the outer catch logs it and nothing is exported.
                    m_objExchSession = new RDOSession();
                    m_objExchSession.ExchangeConnectionProperties.UseROH = true;
                    m_objExchSession.LogonHostedExchangeMailbox(strUserSMTPAddress, p_strMailboxName, "");
                }

                RDOFolder objFolder;
                try
                {
                    // Test of the session. If it cannot list its stores, the mailbox row moves to
                    // the completed grid with the counts so far and this mailbox's export ends.
                    int count = m_objExchSession.Stores.Count;
                }
                catch (Exception)
                {
                    m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), new object[] { p_strMailboxName });
                    return;
                }
                foreach (RDOStore objExchMailBoxStore in m_objExchSession.Stores)
                {
                    // Public folder stores are skipped. Every other store in the session is
                    // exported.
                    if (objExchMailBoxStore.StoreKind != TxStoreKind.skPublicFolders)
                    {
                        try
                        {
                            m_objExchMailBoxStore = objExchMailBoxStore;
                            //Below logic is to export the mailbox root as the mail root of PST
                            try
                            {
                                // When mail is selected and the mailbox's IPM root holds items,
                                // those items are copied straight into the PST's IPM root, with no
                                // folder mirroring.
                                if ((this.m_boolMailsChkBx == true) && (m_objExchMailBoxStore.IPMRootFolder != null) && (m_objExchMailBoxStore.IPMRootFolder.Items.Count > 0))
                                {
                                    m_objDestFolder = m_objDestinationStore.IPMRootFolder;
                                    if (m_iFlgDeleteAftrExport == 1)
                                    {
                                        this.ExportMailsWithDelete(m_objExchMailBoxStore.IPMRootFolder, p_strMailboxName);
                                    }
                                    else
                                    {
                                        this.ExportMailsWithoutDelete(m_objExchMailBoxStore.IPMRootFolder, p_strMailboxName);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class logonToExchangeMailbox() migrating root mails: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                            objFolder = null;

                            // Each top-level folder is sent by its DefaultItemType to a recursive
                            // walker: 0 mail, 1 calendar, 2 contacts, 3 tasks, 4 journal, 5 notes,
                            // matching returnFolderType. Other types are skipped, and each walker
                            // treats the whole subtree as its own type.
                            int foldersCount = m_objExchMailBoxStore.IPMRootFolder.Folders.Count;
                            for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                            {
                                // The outer catch logs a failure to fetch the folder, and the
                                // inner catch logs a failure inside the dispatch. In both cases
                                // the loop moves on to the next folder.
                                try
                                {
                                    objFolder = m_objExchMailBoxStore.IPMRootFolder.Folders[folderCntr];
                                    try
                                    {
                                        if (objFolder != null)
                                        {
                                            switch (objFolder.DefaultItemType)
                                            {
                                                case 0:
                                                    {
                                                        if (m_boolMailsChkBx == true)
                                                        {
                                                            this.ExportMailFolderIteration(objFolder, p_strMailboxName);
                                                        }
                                                        break;
                                                    }
                                                case 1:
                                                    {
                                                        if (m_boolCalendarsChkBx == true)
                                                        {
                                                            this.ExportCalendarFolderIteration(objFolder,p_strMailboxName);
                                                        }
                                                        break;
                                                    }
                                                case 2:
                                                    {
                                                        if (m_boolContactsChkBx == true)
                                                        {
                                                            this.ExportContactFolderIteration(objFolder,p_strMailboxName);
                                                        }
                                                        break;
                                                    }
                                                case 3:
                                                    {
                                                        if (m_boolTasksChkBx == true)
                                                        {
                                                            this.ExportTaskFolderIteration(objFolder,p_strMailboxName);
                                                        }
                                                        break;
                                                    }
                                                case 4:
                                                    {
                                                        if (m_boolJournalsChkBx == true)
                                                        {
                                                            this.ExportJournalFolderIteration(objFolder,p_strMailboxName);
                                                        }
                                                        break;
                                                    }
                                                case 5:
                                                    {
                                                        if (m_boolNotesChkBx == true)
                                                        {
                                                            this.ExportNotesFolderIteration(objFolder,p_strMailboxName);
                                                        }
                                                        break;
                                                    }
                                            }

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ExportToPst.m_objLogFile.Error("ExportToPst Class logonToExchangeMailbox() switch for folder DefaultItemtype: " + ex.Message);
                                        ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ExportToPst.m_objLogFile.Error("ExportToPst Class logonToExchangeMailbox() For Loop Folder Iteration: " + ex.Message);
                                    ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                            }
                           
                            // After each exported store, the mailbox row moves to the completed
                            // grid with the counts reached so far.
                            m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), new object[] { p_strMailboxName });
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class logonToExchangeMailbox() :[For Loop] " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class logonToExchangeMailbox() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the mail attribute of the user whose sAMAccountName equals the argument. It
        /// searches the subtree of the domain's default naming context, read from rootDSE. Any
        /// failure is logged and returns null. This includes finding no matching user: FindOne then
        /// returns null and the following line throws.
        /// </summary>
        private string getUserSMTPAddress(string p_SamAccountName)
        {
            string smtpEmailAccountName = null;
            string domainDN = null;
            try
            {
                DirectoryEntry objADAM = new DirectoryEntry(@"LDAP://rootDSE");
                if (objADAM != null && objADAM.Properties["defaultNamingContext"].Value != null)
                {
                    domainDN = objADAM.Properties["defaultNamingContext"].Value.ToString();

                    if (string.IsNullOrEmpty(domainDN) == false)
                    {
                        objADAM = new DirectoryEntry(@"LDAP://" + domainDN);
                        if (objADAM != null)
                        {
                            // The account name is escaped before it goes into the filter, so
                            // characters such as * or ( match literally instead of changing the
                            // query.
                            DirectorySearcher search = new DirectorySearcher(objADAM,
                            "(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(p_SamAccountName) + "))", null, SearchScope.Subtree);
                            SearchResult objResults = search.FindOne();
                            DirectoryEntry selUser = objResults.GetDirectoryEntry();

                            smtpEmailAccountName = selUser.Properties["mail"].Value.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.StackTrace);
            }

            return smtpEmailAccountName;
        }

        // Escapes the special characters of a value used inside an LDAP search filter
        private static string escapeLdapFilterValue(string p_strValue)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(p_strValue))
            {
                return p_strValue;
            }

            // Backslash is escaped first, so the backslashes added by the later replacements are
            // not escaped again. For example, a*(b) becomes a\2a\28b\29.
            return p_strValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>
        /// method to get the type of mail folder
        /// </summary>
        /// <param name="objFolder"></param>
        /// <returns></returns>
        private int returnFolderType(RDOFolder objFolder)
        {
            // Maps DefaultItemType 0 to 5 to the default-folder constant used when the mirrored
            // folder is created. Unknown types and a failing property read both return 0.
            int folderType = 0;
            try
            {
                switch (objFolder.DefaultItemType)
                {
                    case 0:
                        {
                            folderType = (int)rdoDefaultFolders.olFolderInbox;
                            break;
                        }
                    case 1:
                        {
                            folderType = (int)rdoDefaultFolders.olFolderCalendar;
                            break;
                        }
                    case 2:
                        {
                            folderType = (int)rdoDefaultFolders.olFolderContacts;
                            break;
                        }
                    case 3:
                        {
                            folderType = (int)rdoDefaultFolders.olFolderTasks;
                            break;
                        }
                    case 4:
                        {
                            folderType = (int)rdoDefaultFolders.olFolderJournal;
                            break;
                        }
                    case 5:
                        {
                            folderType = (int)rdoDefaultFolders.olFolderNotes;
                            break;
                        }
                }
            }
            catch (Exception)
            {
                folderType = 0;
                return folderType;
            }

            return folderType;
        }

        /// <summary>
        /// Method to call the journal results
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="p_strMailboxName"></param>
        private void ExportJournalFolderIteration(RDOFolder objFolder, string p_strMailboxName)
        {
            // Pre-order walk: mirror the folder and point m_objDestFolder at it, copy its items,
            // then recurse. The items must be copied before recursing, because each child's
            // calculateParentIDofFolder overwrites m_objDestFolder.
            try
            {
                this.calculateParentIDofFolder(objFolder);

                ExportJournal(objFolder, p_strMailboxName);

                // Child folders are walked as journal folders whatever their own type is.
                if (objFolder.Folders.Count > 0)
                {
                    int foldersCount = objFolder.Folders.Count;
                    RDOFolder objCurrFolder = null;
                    for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                    {
                        try
                        {
                            // A child that fails is logged, and its siblings are still processed.
                            objCurrFolder = objFolder.Folders[folderCntr];
                            if (objCurrFolder != null)
                            {
                                ExportJournalFolderIteration(objCurrFolder, p_strMailboxName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportJournalFolderIteration() : For Loop Folder Iteration " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportJournalFolderIteration() : " + ex.Message);
                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to call the Task results
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="p_strMailboxName"></param>
        private void ExportTaskFolderIteration(RDOFolder objFolder, string p_strMailboxName)
        {
            // Same pre-order walk as ExportJournalFolderIteration, copying task items with
            // ExportTasks. Each child is mirrored and treated as a task folder.
            try
            {
                this.calculateParentIDofFolder(objFolder);

                ExportTasks(objFolder, p_strMailboxName);

                if (objFolder.Folders.Count > 0)
                {
                    int foldersCount = objFolder.Folders.Count;
                    RDOFolder objCurrFolder = null;
                    for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                    {
                        try
                        {
                            objCurrFolder = objFolder.Folders[folderCntr];
                            if (objCurrFolder != null)
                            {
                                ExportTaskFolderIteration(objCurrFolder, p_strMailboxName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportTaskFolderIteration() : For Loop Folder Iteration " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportTaskFolderIteration() : " + ex.Message);
                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to call the Contact results
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="p_strMailboxName"></param>
        private void ExportContactFolderIteration(RDOFolder objFolder, string p_strMailboxName)
        {
            // Same pre-order walk as ExportJournalFolderIteration for contacts. ExportContacts
            // copies the items before any child replaces m_objDestFolder.
            try
            {
                this.calculateParentIDofFolder(objFolder);

                ExportContacts(objFolder, p_strMailboxName);

                if (objFolder.Folders.Count > 0)
                {
                    int foldersCount = objFolder.Folders.Count;
                    RDOFolder objCurrFolder = null;
                    for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                    {
                        try
                        {
                            objCurrFolder = objFolder.Folders[folderCntr];
                            if (objCurrFolder != null)
                            {
                                ExportContactFolderIteration(objCurrFolder, p_strMailboxName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportContactFolderIteration() : For Loop Folder Iteration " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportContactFolderIteration() : " + ex.Message);
                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to call the calender results
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="p_strMailboxName"></param>
        private void ExportCalendarFolderIteration(RDOFolder objFolder, string p_strMailboxName)
        {
            // Same pre-order walk for calendar folders, copying with ExportCalendar. The whole
            // subtree below is treated as calendar.
            try
            {
                this.calculateParentIDofFolder(objFolder);

                ExportCalendar(objFolder, p_strMailboxName);

                if (objFolder.Folders.Count > 0)
                {
                    int foldersCount = objFolder.Folders.Count;
                    RDOFolder objCurrFolder = null;
                    for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                    {
                        try
                        {
                            objCurrFolder = objFolder.Folders[folderCntr];
                            if (objCurrFolder != null)
                            {
                                ExportCalendarFolderIteration(objCurrFolder, p_strMailboxName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportCalendarFolderIteration() : For Loop Folder Iteration " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportCalendarFolderIteration() : " + ex.Message);
                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to call the notes results
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="p_strMailboxName"></param>
        private void ExportNotesFolderIteration(RDOFolder objFolder, string p_strMailboxName)
        {
            // Same pre-order walk for notes folders, copying with ExportNotes. A failing child is
            // logged and the walk continues with its siblings.
            try
            {
                this.calculateParentIDofFolder(objFolder);

                ExportNotes(objFolder, p_strMailboxName);

                if (objFolder.Folders.Count > 0)
                {
                    int foldersCount = objFolder.Folders.Count;
                    RDOFolder objCurrFolder = null;
                    for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                    {
                        try
                        {
                            objCurrFolder = objFolder.Folders[folderCntr];
                            if (objCurrFolder != null)
                            {
                                ExportNotesFolderIteration(objCurrFolder, p_strMailboxName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportNotesFolderIteration() : For Loop Folder Iteration " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportNotesFolderIteration() : " + ex.Message);
                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to call the export mail results
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="p_strMailboxName"></param>
        private void ExportMailFolderIteration(RDOFolder objFolder, string p_strMailboxName)
        {
            // Same pre-order walk for mail, except that each folder's items go through the mail
            // export with or without deletion, as m_iFlgDeleteAftrExport selects.
            try
            {
                calculateParentIDofFolder(objFolder);

                if (m_iFlgDeleteAftrExport == 1)
                {
                    this.ExportMailsWithDelete(objFolder, p_strMailboxName);
                }
                else
                {
                    this.ExportMailsWithoutDelete(objFolder, p_strMailboxName);
                }

                if (objFolder.Folders.Count > 0)
                {
                    int foldersCount = objFolder.Folders.Count;
                    RDOFolder objCurrFolder = null;
                    for (int folderCntr = 1; folderCntr <= foldersCount; folderCntr++)
                    {
                        try
                        {
                            objCurrFolder = objFolder.Folders[folderCntr];
                            if (objCurrFolder != null)
                            {
                                ExportMailFolderIteration(objCurrFolder, p_strMailboxName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportFolderIteration() : For Loop Folder Iteration " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportFolderIteration() : " + ex.Message);
                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to export mails and delete maials
        /// </summary>
        /// <param name="objFolder"></param>
        private void ExportMails_prev(RDOFolder objFolder)
        {
            // Copies the folder under the PST's IPM root with a single folder-level CopyTo. With
            // deletion on, it then hard-deletes the items of the source subtree, and the count is
            // collected by iterateMailboxFolderDeleteMails_prev instead.
            try
            {
                if (m_iFlgDeleteAftrExport == 0)
                {
                    objFolder.CopyTo(m_objDestinationStore.IPMRootFolder);
                    m_iMailCnt = m_iMailCnt + objFolder.Items.Count;
                }

                if (m_iFlgDeleteAftrExport == 1)
                {
                    objFolder.CopyTo(m_objDestinationStore.IPMRootFolder);//copy
                    iterateMailboxFolderDeleteMails_prev(objFolder); //delete
                }

                // Deleted items go to a new folder, named after the source, under the Dumpster
                // folder. With deletion on, each one is hard-deleted only after copyMail reports
                // success.
                if (m_bAllowDumpsterItems)
                {
                    m_objDeletedItems = objFolder.DeletedItems;
                    m_iMailCnt = m_iMailCnt + m_objDeletedItems.Count;
                    m_objFirstLevelDestFolder = m_objDumpsterFolder.Folders.Add(objFolder.Name, rdoDefaultFolders.olFolderInbox);

                    foreach (RDOMail rdoMail in m_objDeletedItems)
                    {
                        if (copyMail(rdoMail, m_objFirstLevelDestFolder) && m_iFlgDeleteAftrExport == 1)
                        {
                            rdoMail.Delete(rdoDeleteFlags.dfHardDelete);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class ExportMails_prev() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds each folder's item count to m_imailcntfrst, then hard-deletes the folder's items
        /// and recurses into its subfolders.
        /// </summary>
        private void iterateMailboxFolderDeleteMails_prev(RDOFolder p_objFolder)
        {
            try
            {
                m_imailcntfrst = m_imailcntfrst + p_objFolder.Items.Count;
                int noOfItemsInFolder = p_objFolder.Items.Count;
                // Deletes from the last index down, so a deletion never shifts an item that has
                // yet to be visited. With 3 items, it deletes 3, then 2, then 1.
                for (int noOfEmail = noOfItemsInFolder; noOfEmail > 0; noOfEmail--)
                {
                    // If an item fails to delete, the outer catch ends this folder and its
                    // subfolders.
                    RDOMail rdoMail = p_objFolder.Items[noOfEmail];
                    rdoMail.Delete(rdoDeleteFlags.dfHardDelete);

                }

                foreach (RDOFolder rdoFolder in p_objFolder.Folders)
                {
                    iterateMailboxFolderDeleteMails_prev(rdoFolder);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst class iterateMailboxFolderDeleteMails_prev() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }

        //Create the folder inside the mail folder
        private void createMailTypeFolders(int p_iParentId, string p_strFolderName,string p_strFolderPath, int p_folderType)
        {

            // Sets m_objDestFolder to the PST folder that mirrors a source folder. A top-level
            // folder (p_iParentId 0) is found by its encoded name, and a deeper one by its full
            // path under the IPM root. A source folder named Trash maps to Deleted Items.
            try
            {
                string strFolderName = p_strFolderName;

                // The match is exact and case-sensitive. For example, a top-level Trash lands in
                // the PST's Deleted Items.
                if (strFolderName == "Trash")
                {
                    strFolderName = "Deleted Items";
                }

                m_objDestFolder = null;
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = createFolders(m_objDestinationStore.IPMRootFolder, strFolderName, p_folderType);
                        // If the search-or-create returned null, the name is decoded and the
                        // folder is added directly under the IPM root.
                        if (m_objDestFolder == null)
                        {
                            strFolderName = strFolderName.Replace("%5C", "\\");
                            strFolderName = strFolderName.Replace("%2F", "/");
                            strFolderName = strFolderName.Replace("%25", "%");

                            m_objDestFolder = m_objDestinationStore.IPMRootFolder.Folders.Add(strFolderName, p_folderType);
                        }
                    }
                    else if (p_iParentId > 0)
                    {
                        string parentPath = null;                        
                        m_objParentFolder = null;
                        parentPath = p_strFolderPath;
                        // Only a leading Trash segment is renamed. Trash\Old becomes Deleted
                        // Items\Old, while Stuff\Trash is kept as it is.
                        if (parentPath.StartsWith("Trash\\") == true)
                        {
                            parentPath = "Deleted Items" + parentPath.Substring("Trash".Length);
                        }
                        // The full path is walked from the root, creating any missing parent
                        // levels on the way.
                        m_objDestFolder = createFolders(m_objDestinationStore.IPMRootFolder, parentPath, p_folderType);
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createMailTypeFolders() :  On " + ex.StackTrace + ex.Message);
            }
        }

        // calculate the parentID of folder
        private void calculateParentIDofFolder(RDOFolder objFolder)
        {
            // Works out the folder's depth below the mailbox's top level and its path relative to
            // the store, then calls createMailTypeFolders, which sets m_objDestFolder. For
            // FolderPath \\Store\Inbox\Sub, the steps give Store\Inbox\Sub, then \Inbox\Sub, then
            // Inbox\Sub, which splits into two levels, so the depth is 1. For \\Store\Inbox the
            // depth is 0.
            try
            {
                int idValue = 0;
                string strSubFolderName = objFolder.Name;
                string folderPath = objFolder.Name;
               // If FolderPath cannot be read, folderPath stays the plain name and the depth stays
               // 0, so the folder is mirrored at the top level.
               try
	            {
                    folderPath = ((RDOFolder2)objFolder).FolderPath;
                    folderPath = folderPath.TrimStart(new char[] { '\\' });

                    // Drops the store segment. A path with no backslash left after trimming is
                    // kept as it is.
                    if (folderPath.IndexOf('\\') > 0)
                    {
                        folderPath = folderPath.Substring(folderPath.IndexOf('\\'));
                    }

                    folderPath = folderPath.TrimStart(new char[] { '\\' });
                    string[] levelTree = folderPath.Split(new char[] { '\\' });

                    if (levelTree.Length > 0)
                    {
                        idValue = levelTree.Length - 1;
                    }

	            }
	            catch (Exception ex)
	            {
                    m_objLogFile.Error("ExportToPst Class calculateParentIDofFolder() parentID calculation: " + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
	            }
               

                // Only the leaf name is encoded, percent first. The relative path passed for
                // deeper folders is used as it was read.
                strSubFolderName = strSubFolderName.Replace("%", "%25");
                strSubFolderName = strSubFolderName.Replace(@"\", "%5C");
                strSubFolderName = strSubFolderName.Replace(@"/", "%2F");

                createMailTypeFolders(idValue, strSubFolderName, folderPath, returnFolderType(objFolder));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class calculateParentIDofFolder(): " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

       

        //Exports the mails if the delete after export is false
        private void ExportMailsWithoutDelete(RDOFolder objFolder , string p_strMailboxName)
        {
            // Copies each mail item into m_objDestFolder through copyMail. When dumpster items are
            // allowed, it then copies the folder's deleted items into a fresh folder under the
            // Dumpster folder.
            try
            {
                int notesCounter = 1;
                int noOfItemsInFolder = objFolder.Items.Count;
                RDOMail objRdoMail = null;
                if (objFolder.Items.Count > 0)
                {
                    for (int itemCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++)
                    {
                        try
                        {
                            objRdoMail = objFolder.Items[itemCntr];
                            if (objRdoMail != null)
                            {
                                // Items outside the received-date window, ends included, are
                                // skipped before the demo counter is touched, so they do not use
                                // up the 50-item limit. Both bounds are parsed again for every
                                // item.
                                if (this.m_blchkbxRecvdIntrvl)
                                {
                                    if (!((objRdoMail.ReceivedTime >= DateTime.Parse(m_strDateFrom)) && (objRdoMail.ReceivedTime <= DateTime.Parse(m_strDateTo))))
                                    {
                                        continue;
                                    }
                                }
                                if (m_bIsDemoVersion && notesCounter > 50)
                                {
                                    break;
                                }
                                
                                // The mail counter grows only when the copy succeeds, but
                                // notesCounter grows on every attempt, so failed copies still
                                // count toward the demo limit.
                                if (copyMail(objRdoMail, m_objDestFolder))
                                {
                                    m_iMailCnt = m_iMailCnt + 1;
                                }
                                notesCounter = notesCounter + 1;
                                // The grid is refreshed after every attempt, whether the copy
                                // succeeded or not.
                                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                            }
                        }
                        catch (Exception ex)
                        {
                            ExportToPst.m_objLogFile.Error("ExportToPst Class ExportMails() For Loop Mails Iteration: " + ex.Message);
                            ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
                try
                {
                    //Dumpster item codes
                    if (m_bAllowDumpsterItems)
                    {
                        // The demo counter restarts, giving deleted items their own 50-item limit.
                        notesCounter = 1;
                        m_objDeletedItems = objFolder.DeletedItems;
                        if (m_objDeletedItems.Count > 0)
                        {
                            RDOMail rdoDeletedItem = null;
                            try
                            {
                                // The folder is named after the source folder, with a number
                                // appended if that name is taken. It is null if the Dumpster
                                // folder itself is missing.
                                m_objFirstLevelDestFolder = createDumpsterFolder(objFolder.Name);

                                for (int k = 1; k <= m_objDeletedItems.Count; k++)
                                {
                                    try
                                    {
                                        rdoDeletedItem = m_objDeletedItems.Item(k);
                                        if (m_bIsDemoVersion && notesCounter > 50)
                                        {
                                            break;
                                        }
                                        // Deleted items are copied with CopyTo rather than
                                        // copyMail, and the date filter does not apply to them.
                                        rdoDeletedItem.CopyTo(m_objFirstLevelDestFolder);
                                        notesCounter = notesCounter + 1;
                                        m_iMailCnt = m_iMailCnt + 1;
                                        m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                                    }
                                    catch (Exception ex)
                                    {
                                        ExportToPst.m_objLogFile.Error("ExportToPst Class ExportMails() copying dumpster mails: " + ex.Message);
                                        ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class ExportMails(): " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        //Exports the mails if the delete after export is true
        private void ExportMailsWithDelete(RDOFolder objFolder , string p_strMailboxName)
        {
            // Copies each mail item through copyMail and hard-deletes it from the mailbox only
            // after the copy succeeds. Dumpster items are then handled as in
            // ExportMailsWithoutDelete, with no deletion.
            try
            {
                int btnCounter = 1;
                int noOfItemsInFolder = objFolder.Items.Count;
                RDOMail objRdoMail = null;

                // itemCntr is the live index into the shrinking collection, and loopCntr counts
                // passes. With 3 items that all copy, each pass deletes index 1 and steps back, so
                // passes 1 to 3 all read index 1. On pass 4, index 1 no longer exists and the read
                // throws. Because loopCntr 4 exceeds the original 3, the catch breaks out.
                for (int itemCntr = 1, loopCntr = 1; itemCntr <= noOfItemsInFolder; itemCntr++, loopCntr++)
                {
                    try
                    {
                        objRdoMail = objFolder.Items[itemCntr];
                        if (objRdoMail != null)
                        {
                            if (this.m_blchkbxRecvdIntrvl)
                            {
                                if (!((objRdoMail.ReceivedTime >= DateTime.Parse(m_strDateFrom)) && (objRdoMail.ReceivedTime <= DateTime.Parse(m_strDateTo))))
                                {
                                    continue;
                                }
                            }
                            if (m_bIsDemoVersion && btnCounter > 50)
                            {
                                break;
                            }
                            // The demo counter grows before the copy, so failed copies also use up
                            // the 50-item limit.
                            btnCounter = btnCounter + 1;
                            // A failed copy leaves the item in place, and the loop moves to the
                            // next index without deleting it.
                            if (!copyMail(objRdoMail, m_objDestFolder))
                            {
                                continue;
                            }
                            try
                            {
                                objRdoMail.Delete(rdoDeleteFlags.dfHardDelete);
                                m_iMailCnt = m_iMailCnt + 1;
                                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                                // Steps back because the next item has moved into this index after
                                // the delete. If Delete throws, this line is skipped and the loop
                                // moves past the item that was not deleted.
                                itemCntr = itemCntr - 1;
                            }
                            catch (Exception ex)
                            {
                                ExportToPst.m_objLogFile.Error("ExportToPst Class ExportMails() deleting mails from exchange: " + ex.Message);
                                ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                    catch
                    {
                        // A read error that comes before all the original passes are used is
                        // ignored, and the loop continues with the next index.
                        if (loopCntr > noOfItemsInFolder)
                        {
                            break;
                        }
                    }
                }

                //Dumpster item codes

                try
                {
                    if (m_bAllowDumpsterItems)
                    {
                        // A fresh 50-item limit for deleted items. Here they are copied but never
                        // deleted.
                        btnCounter = 1;
                        m_objDeletedItems = objFolder.DeletedItems;
                        if (m_objDeletedItems.Count > 0)
                        {
                            RDOMail rdoDeletedItem = null;
                            try
                            {
                                m_objFirstLevelDestFolder = createDumpsterFolder(objFolder.Name);

                                for (int k = 1; k <= m_objDeletedItems.Count; k++)
                                {
                                    try
                                    {
                                        rdoDeletedItem = m_objDeletedItems.Item(k);
                                        if (m_bIsDemoVersion && btnCounter > 50)
                                        {
                                            break;
                                        }
                                        btnCounter = btnCounter + 1;
                                        rdoDeletedItem.CopyTo(m_objFirstLevelDestFolder);
                                        m_iMailCnt = m_iMailCnt + 1;
                                        m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                                    }
                                    catch (Exception ex)
                                    {
                                        ExportToPst.m_objLogFile.Error("ExportToPst Class ExportMails() copying dumpster mails: " + ex.Message);
                                        ExportToPst.m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class ExportMails(): " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds a mail-type subfolder under the Dumpster folder, retrying with a growing numeric
        /// suffix while Add throws. For example, Inbox fails, then Inbox1 is tried, then Inbox12,
        /// and so on. If m_objDumpsterFolder is null, the first Add throws, the loop condition
        /// stops the retries, and null is returned.
        /// </summary>
        private RDOFolder createDumpsterFolder(string folderName)
        {
            int iCntr = 1;
            bool isCreated = false;
            RDOFolder objFolder = null;
            try
            {
                do
                {
                    try
                    {
                        objFolder = m_objDumpsterFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderInbox);
                        if (objFolder != null)
                        {
                            isCreated = true;
                        }
                    }
                    catch (Exception)
                    {
                        folderName = folderName + iCntr++;
                    }
                }
                while (isCreated == false && m_objDumpsterFolder != null);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst Class createDumpsterFolder(): " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return objFolder;
        }

        /// <summary>
        /// Method to copy the mails from one mail folder to another mail folder
        /// </summary>
        /// <param name="rdoMail"></param>
        /// <param name="f_objDestFolder"></param>
        private bool copyMail(RDOMail rdoMail, RDOFolder f_objDestFolder)
        {
            // Copies one item into f_objDestFolder as a new saved item marked as sent. It returns
            // true on success, and false after logging on any exception. Both mail export methods
            // decide counting and deletion from this result.
            try
            {
                //copy as outlook item if it is matches predefined class
                RDOFolder2 objDestFolder = (RDOFolder2)f_objDestFolder;
                // The comparison is exact and case-sensitive, so only these eight classes are
                // copied item to item. Any other class, such as IPM.Note.SMIME or
                // IPM.Schedule.Meeting.Request, goes through a temporary MSG file.
                if (rdoMail.MessageClass != "IPM.Note" && rdoMail.MessageClass != "IPM.Appointment" && rdoMail.MessageClass != "IPM.Task" && rdoMail.MessageClass != "IPM.TaskRequest.Accept" && rdoMail.MessageClass != "IPM.TaskRequest.Decline" && rdoMail.MessageClass != "IPM.TaskRequest" && rdoMail.MessageClass != "IPM.TaskRequest.Update" && rdoMail.MessageClass != "IPM.Contact")
                {
                    // One file per mailbox: several mailboxes are exported at the same time.
                    string msgFilePath = Application.StartupPath + "\\import_" + m_strMailboxName + ".msg";
                    // The same file is overwritten for each item, so it has to be saved before the
                    // Import below reads it back.
                    rdoMail.SaveAs(msgFilePath, rdoSaveAsType.olMSG);

                    // The new item takes the destination folder's default item type, and Import
                    // then fills it from the MSG file.
                    RDOMail new_mail = objDestFolder.Items.Add(objDestFolder.DefaultItemType); //outlook mail in pst                                                                                               

                    new_mail.Import(msgFilePath, rdoSaveAsType.olMSG);

                    new_mail.Sent = true;
                    new_mail.Save();
                }
                else //rdo item 
                {
                    // Creates an item of the source's own message class and copies the source onto
                    // it, before it is marked as sent and saved.
                    RDOMail el = objDestFolder.Items.Add(rdoMail.MessageClass);
                    rdoMail.CopyTo(el);
                    el.Sent = true;  // it prevents Outlook msg opening dialog box popup
                    el.Save();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst    ->  copyMail    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Adds every mail-type folder (DefaultItemType 0) below p_objRootFolder, at any depth, to
        /// the search containers of m_newSearchFolder. The root itself is not added. An exception
        /// ends the walk and is logged.
        /// </summary>
        private void iterateMailboxFolders(RDOFolder p_objRootFolder)
        {

            try
            {
                foreach (RDOFolder rdoFolder in p_objRootFolder.Folders)
                {
                    if (rdoFolder.DefaultItemType == 0)
                    {
                        m_newSearchFolder.SearchContainers.Add(rdoFolder);
                    }
                    if (rdoFolder.Folders.Count > 0)
                    {
                        iterateMailboxFolders(rdoFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPst class iterateMailboxFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
    }
}
