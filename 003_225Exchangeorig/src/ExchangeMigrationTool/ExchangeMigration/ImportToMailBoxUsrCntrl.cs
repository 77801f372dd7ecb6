/*
 * Drives a WinForms page that collects PST files, pairs each with a mailbox nickname typed into a
 * grid, and then imports them into Exchange. Files reach the grid from the file and folder
 * dialogs, from a drop on the control or from a search dialog, and each cell edit is checked for
 * forbidden characters and repeated names. On Import, the grid is validated again, Exchange
 * details come from a modal dialog, and an Active Directory user is created for each row on the UI
 * thread. A background thread then queues one thread-pool work item per row. Workers report to the
 * status form through Invoke, and a shared counter plus a reset event tell that thread when every
 * import has ended, after which the main form is closed.
 */
using System;
using System.IO;
using System.Data;
using System.Threading;
using System.DirectoryServices;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using log4net.Config;


namespace PrinoVex.ExportImportMigration
{
    public partial class ImportToMailBoxUsrCntrl : UserControl
    {
        /// <summary>
        /// Maps a share name (the key) to a path; ShareDeletion reads each pair to delete that
        /// share.
        /// </summary>
        public Hashtable m_hsShareDel;
        /// <summary>
        /// Paths picked in the search dialog. The field is public, and btnSearch_Click reads it
        /// after PrinoVex_Search, which is given this control, has closed.
        /// </summary>
        public ArrayList m_FilesSelected;
        /// <summary>
        /// Static, so one writer is shared by every instance. btn_Import_Click opens it only when
        /// Remove Duplicates is checked and closes it in its finally block.
        /// </summary>
        public static StreamWriter strmWr;
        private MainForm m_objMainForm;
        private StatusReport m_objStatusReport;
        /// <summary>
        /// Exchange details copied from ExchangeDtlsForm. btn_Import_Click fills every field, while
        /// btnCreateUser_Click fills only some of them.
        /// </summary>
        private ExchangeInfoClass m_objExchInfo;
        private CreateUserStatusForm m_objCreateUserStatus;
        private SerializationImport obj_wrtSrzStore;
        /// <summary>
        /// File name that ImportSerialization appends to the startup folder path.
        /// </summary>
        private string strSrzFilename;
        private ExchangeDtlsForm objExchdtlsFrm;
        /// <summary>
        /// PST paths found to be already listed during a multi-file add; the list is rebuilt on
        /// each call.
        /// </summary>
        private ArrayList arryDuplicateFiles;
        /// <summary>
        /// File names found to be already listed during a folder add; the list is rebuilt on each
        /// call.
        /// </summary>
        private ArrayList arryDuplicateFilesinFldrs;
        /// <summary>
        /// Newline-separated duplicate list shown in the message box; it is reset to null before
        /// each build.
        /// </summary>
        private string m_strduplicatefile;
        /// <summary>
        /// Number of queued imports that have not finished. It is set to the row count before
        /// queueing, and each worker decrements it atomically.
        /// </summary>
        private int m_siNumBusy;
        /// <summary>
        /// Set by the worker that brings m_siNumBusy to zero; parentThread waits on it.
        /// </summary>
        private ManualResetEvent doneEvent;
        private bool m_bIsDemoVersion;
        /// <summary>
        /// Set when a mailbox name repeats another row's name. CellEndEdit clears it, and
        /// checkMailBoxNames only sets it.
        /// </summary>
        private bool m_bIsDuplicate;
        /// <summary>
        /// Set when a mailbox name holds a forbidden character; it is cleared and set the same way
        /// as m_bIsDuplicate.
        /// </summary>
        private bool m_bIsSpecialChar;
        /// <summary>
        /// Snapshot of the grid that parentThread walks on its own thread.
        /// </summary>
        private DataTable objSourceDataTable;
        private ArrayList objListOfMailboxes;
        /// <summary>
        /// Number of PST files added through the file dialog in the demo; btnRemove_Click resets
        /// it.
        /// </summary>
        private int m_iDemoPstCnt;
        public static ILog m_objLogFile = LogManager.GetLogger("ImportToMailBoxUsrCntrl class");

        /// <summary>
        /// These signatures are used with Control.Invoke so that the worker threads run grid and
        /// form updates on the thread that owns the controls.
        /// </summary>
        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void AddPendingRowsToFinalReport();
        public delegate int CheckDataGridStatus();
        public delegate void EnableForm();
        public delegate void EnableOkBtn();

        /// <summary>
        /// Keeps the main form, whose panel this page is swapped in and out of, and the demo flag,
        /// which limits the file count and blocks folder adds and user creation.
        /// </summary>
        public ImportToMailBoxUsrCntrl(MainForm p_objMainForm, bool p_bIsDemoVersion)
        {
            InitializeComponent();
            
            strSrzFilename = " PrinoVexImportSerialization.txt ";
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemoVersion;
            m_hsShareDel = new Hashtable();
            objListOfMailboxes = new ArrayList();
            m_FilesSelected = new ArrayList();
            // Loads the log4net settings from the application's configuration file, so
            // m_objLogFile writes wherever that file says.
            log4net.Config.XmlConfigurator.Configure();
            // The SearchButton app setting must exist, since ToString is called on it directly and
            // a missing key throws inside the constructor. Only the exact lower-case string "true"
            // shows the button.
            if ((System.Configuration.ConfigurationManager.AppSettings["SearchButton"]).ToString() == "true")
            {
                btnSearch.Visible = true;
                btnSearch.Enabled = true;
            }
            else
            {
                btnSearch.Visible = false;
                btnSearch.Enabled = false;
            }

        }

        /// <summary>
        /// Clears the main panel and docks a fresh MigrationOptionUsrControl in its place, which
        /// drops this page and everything in its grid. Load hides this link, so btn_Previous_Click
        /// is the visible route that does the same thing.
        /// </summary>
        private void lnklblBack_Click(object sender, EventArgs e)
        {
            try
            {
                m_objMainForm.mainPanel.Controls.Clear();
                MigrationOptionUsrControl objMigOptCntrl = new MigrationOptionUsrControl(m_objMainForm, m_bIsDemoVersion);
                objMigOptCntrl.Dock = DockStyle.Fill;
                Application.DoEvents();
                m_objMainForm.mainPanel.Controls.Add(objMigOptCntrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class lnklblBack_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        private void btnAddPST_Click(object sender, EventArgs e)
        {
            try
            {
                bool blAlreadyAdded = false;
                // Clearing FileName first keeps the designer's prompt text out of the dialog's
                // name box.
                openPstFileDialog.FileName = "";
                openPstFileDialog.Filter = "Pst Files (*.pst)|*.pst";
                openPstFileDialog.ShowDialog(this);
                foreach (string strPstPath in openPstFileDialog.FileNames)
                {
                    if (strPstPath == "")
                    {
                        return;
                    }
                    // The demo counter carries over between clicks, and only btnRemove_Click
                    // resets it. Example: picking two files in the demo adds the first at count 1;
                    // the second raises the count to 2, shows the message and returns, so it is
                    // not added.
                    if (m_bIsDemoVersion)
                    {
                        Application.DoEvents();
                        m_iDemoPstCnt++;
                        if (m_iDemoPstCnt > 1)
                        {
                            MessageBox.Show("Demo version allows only 1 PST file to import.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            btnRemove.Enabled = true;
                            return;
                        }
                    }
                    blAlreadyAdded = false;
                    // Full paths are compared exactly and case-sensitively, so a path that differs
                    // only in letter case is added as a new row.
                    foreach (DataGridViewRow drow in dgViewForPSTColl.Rows)
                    {
                        if (drow.Cells[0].Value.ToString() == strPstPath)
                        {
                            blAlreadyAdded = true;
                        }
                    }
                    if (blAlreadyAdded)
                    {
                        MessageBox.Show("Current MS Outlook PST file is already added in the list.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The placeholder text is what checkMailBoxNames and the content-click
                        // handler look for. Editing starts on a keystroke or F2.
                        dgViewForPSTColl.Rows.Add(strPstPath, "<Enter Mailbox Name>");
                        dgViewForPSTColl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    }
                }
                btnRemove.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnAddPST_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Adds every PST file under a chosen folder and its subfolders, skipping paths already in
        /// the grid and listing the skipped file names in one message.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                arryDuplicateFilesinFldrs = new ArrayList();
                int duplicate = 0;
                // Only an empty SelectedPath stops the method here; the value returned by
                // ShowDialog is not used.
                PSTFolderBrowserDlg.ShowDialog();
                if (PSTFolderBrowserDlg.SelectedPath == "")
                {
                    return;
                }
                string strFolderPath = PSTFolderBrowserDlg.SelectedPath;
                string[] arrPstFiles = Directory.GetFiles(strFolderPath, "*.pst", SearchOption.AllDirectories);
                foreach (string strPstPath in arrPstFiles)
                {
                    Application.DoEvents();
                    bool blAdded = false;
                    foreach (DataGridViewRow drow in dgViewForPSTColl.Rows)
                    {
                        if (drow.Cells[0].Value.ToString() == strPstPath)
                        {
                            blAdded = true;
                        }
                    }
                    if (blAdded)
                    {
                        // Duplicates are recorded by file name only, although the comparison above
                        // uses the full path.
                        arryDuplicateFilesinFldrs.Add(Path.GetFileName(strPstPath));
                        duplicate = 1;
                    }
                    else
                    {
                        Application.DoEvents();
                        dgViewForPSTColl.Rows.Add(strPstPath, "<Enter Mailbox Name>");
                    }
                }
                Application.DoEvents();
                if (duplicate == 1)
                {
                    m_strduplicatefile = null;
                    // Each name is placed in front of the text built so far, so the list comes out
                    // in reverse order. Example: duplicates a.pst then b.pst give
                    // "b.pst\na.pst\n".
                    for (int i = 0; i < arryDuplicateFilesinFldrs.Count; i++)
                    {
                        m_strduplicatefile = arryDuplicateFilesinFldrs[i].ToString() + "\n" + m_strduplicatefile;
                    }
                    MessageBox.Show("Duplicate Files :\n" + m_strduplicatefile);
                }
                btnRemove.Enabled = true;
                // Puts the current cell on the first row's mailbox cell so typing starts there.
                // With an empty grid this indexer throws, and the catch logs the exception.
                dgViewForPSTColl.CurrentCell = dgViewForPSTColl[1, 0];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnAddFolder_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns true when any mailbox cell still holds the placeholder or is empty, or when
        /// reading a cell fails. Forbidden characters and repeated names are reported only through
        /// m_bIsSpecialChar and m_bIsDuplicate, which this method sets but never clears. A cell
        /// whose Value is null throws on ToString, and the catch turns that into true, so the
        /// caller shows its missing-name message.
        /// </summary>
        private bool checkMailBoxNames()
        {
            bool nullval = false;
            try
            {
                foreach (DataGridViewRow objRow in dgViewForPSTColl.Rows)
                {
                    
                    Application.DoEvents();
                    if (objRow.Cells[1].Value.ToString() == "<Enter Mailbox Name>" || objRow.Cells[1].Value.ToString() == null || objRow.Cells[1].Value.ToString() == "")
                    {
                        nullval = true;
                    }
                    // The same forbidden set as in CellEndEdit: a space and the listed
                    // punctuation. Letters, digits and any character not in the list pass.
                    if (objRow.Cells[1].Value.ToString().Contains(" ")
                        || objRow.Cells[1].Value.ToString().Contains("<")
                        || objRow.Cells[1].Value.ToString().Contains(">")
                        || objRow.Cells[1].Value.ToString().Contains("@")
                        || objRow.Cells[1].Value.ToString().Contains("#")
                        || objRow.Cells[1].Value.ToString().Contains("$")
                        || objRow.Cells[1].Value.ToString().Contains("%")
                        || objRow.Cells[1].Value.ToString().Contains("&")
                        || objRow.Cells[1].Value.ToString().Contains("*")
                        || objRow.Cells[1].Value.ToString().Contains("(")
                        || objRow.Cells[1].Value.ToString().Contains(")")
                        || objRow.Cells[1].Value.ToString().Contains("-")
                        || objRow.Cells[1].Value.ToString().Contains("^")
                        || objRow.Cells[1].Value.ToString().Contains("/")
                        || objRow.Cells[1].Value.ToString().Contains("\\")
                        || objRow.Cells[1].Value.ToString().Contains("`")
                        || objRow.Cells[1].Value.ToString().Contains("~")
                        || objRow.Cells[1].Value.ToString().Contains(",")
                        || objRow.Cells[1].Value.ToString().Contains(".")
                        || objRow.Cells[1].Value.ToString().Contains("[")
                        || objRow.Cells[1].Value.ToString().Contains("]")
                        || objRow.Cells[1].Value.ToString().Contains("{")
                        || objRow.Cells[1].Value.ToString().Contains("}")
                        || objRow.Cells[1].Value.ToString().Contains("?")
                        || objRow.Cells[1].Value.ToString().Contains("\"")
                        || objRow.Cells[1].Value.ToString().Contains(":")
                        || objRow.Cells[1].Value.ToString().Contains("+")
                        || objRow.Cells[1].Value.ToString().Contains("|")
                        || objRow.Cells[1].Value.ToString().Contains("="))
                    {
                        Application.DoEvents();
                        m_bIsSpecialChar = true;
                        
                    }
                    // Every row is compared with every other row, so n rows cost n×n comparisons.
                    // Example: for the names a, b, a, the flag is set when row 0 meets row 2.
                    foreach (DataGridViewRow dr in dgViewForPSTColl.Rows)
                    {
                        if (dr.Cells[1].Value.ToString() == objRow.Cells[1].Value.ToString() && dr.Index != objRow.Index)
                        {
                            m_bIsDuplicate = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class checkMailBoxNames() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                nullval = true;
            }
            return nullval;
        }
        /// <summary>
        /// Creates Active Directory users from the grid; InitializeComponent hides this button. It
        /// fills only the server, domain, store, MDB, MTA and home-server fields of m_objExchInfo,
        /// not the user name, password or OU path that threadCall passes on.
        /// </summary>
        private void btnCreateUser_Click(object sender, EventArgs e)
        {
            bool blMailboxNameMissing = false;
            Application.DoEvents();
            try
            {
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    MessageBox.Show("Please select one or more MS Outlook PST file(s) to import.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                blMailboxNameMissing = checkMailBoxNames();
                if (blMailboxNameMissing)
                {
                    MessageBox.Show("Please enter the mailbox names in the table corresponding to each PST name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The demo is stopped here, after the grid has been validated.
                if (m_bIsDemoVersion)
                {
                    MessageBox.Show("Please purchase full version to import the MS Outlook PST file(s) to Exchange mailbox(s).", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Application.DoEvents();
                ExchangeDtlsForm objExchdtlsFrm = new ExchangeDtlsForm();
                objExchdtlsFrm.ShowDialog();
                
                // m_bIsSuccessful is read after the modal dialog has returned; when it is false
                // the page is left as it is.
                if (!objExchdtlsFrm.m_bIsSuccessful)
                {
                    objExchdtlsFrm.Close();
                    return;
                }
                m_objExchInfo = new ExchangeInfoClass();
                m_objExchInfo.m_strServerName = objExchdtlsFrm.m_strServerName;
                m_objExchInfo.m_strDomainName = objExchdtlsFrm.m_strDomainName;
                m_objExchInfo.m_strMailStoreName = objExchdtlsFrm.m_strMailStoreName;
                m_objExchInfo.m_strHomeMDBPath = objExchdtlsFrm.m_strHomeMDBPath;
                m_objExchInfo.m_strHomeMTAPath = objExchdtlsFrm.m_strHomeMTAPath;
                m_objExchInfo.m_strExchHomeServerName = objExchdtlsFrm.m_strExchHomeServerName;
                Application.DoEvents();
                // A new ExportToExchangeMailBox is made for each row and given the PST path and
                // nickname. An exception in any row jumps to the catch, skipping the later rows
                // and the success message.
                foreach (DataGridViewRow objRow in dgViewForPSTColl.Rows)
                {
                    ExportToExchangeMailBox objExchMBox = new ExportToExchangeMailBox(m_objStatusReport);
                    objExchMBox.createActiveDirUser(m_objExchInfo, objRow.Cells[0].Value.ToString(),objRow.Cells[1].Value.ToString());
                }
                MessageBox.Show("User's Created successfully in the Active Directory !!", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                btnImport.Enabled = true;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnCreateUser_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                
            }
        }
        /// <summary>
        /// Closes the whole main form after an import run. m_flg_Close is set to 1 before Close, so
        /// code that runs while the form closes sees the flag.
        /// </summary>
        private void shutdownProg()
        {
            try
            {
                Application.DoEvents();
                System.GC.Collect();
                m_objMainForm.m_flg_Close = 1;
                m_objMainForm.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class shutdownProg() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

            }
        }
        /// <summary>
        /// Runs on the thread started by btn_Import_Click, not on the UI thread, so it reaches
        /// controls only through Invoke. It needs objSourceDataTable to hold at least one row,
        /// because only the workers decrement the counter; btn_Import_Click rejects an empty grid
        /// before starting it.
        /// </summary>
        private void parentThread()
        {
            try
            {
                Application.DoEvents();
                ThreadPool.SetMaxThreads(5, 5);//limiting number of threads to 5
                int threadIndex = 0;
                // The count is set before any work item is queued, so a worker that finishes early
                // cannot bring it to zero while other rows are still unqueued. Example: three rows
                // start it at 3, and the third worker to finish sets the event.
                m_siNumBusy = objSourceDataTable.Rows.Count;
                doneEvent = new ManualResetEvent(false);
                foreach (DataRow dr in this.objSourceDataTable.Rows)
                {
                    Application.DoEvents();
                    // Column 0 holds the PST path and column 1 the mailbox name, as built by
                    // convertDataGridToDataTable.
                    ThreadData td = new ThreadData(dr[0].ToString(), dr[1].ToString());
                    td.ThreadIndex = threadIndex;
                    WaitCallback headerWorkerDelegate = new WaitCallback(threadCall);
                    ThreadPool.QueueUserWorkItem(headerWorkerDelegate, td);
                    threadIndex++;
                }
                //// Wait for all threads in the pool to calculate...
                        doneEvent.WaitOne();
                // Re-enables this control on its own UI thread once every worker has finished.
                this.Invoke(new EnableForm(enableParentForm));
                // Zero rows left in the status form's current grid is taken as full success. Any
                // rows left are treated as failed imports and are copied to the final grid marked
                // Error.
                int numRows = (int)m_objStatusReport.Invoke(new CheckDataGridStatus(checkDataGridStatus));
                if (numRows == 0)
                {
                    Application.DoEvents();
                    MessageBox.Show("MS Outlook PST file(s) imported into the Exchange Server successfully !!", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    m_objStatusReport.Invoke(new AddPendingRowsToFinalReport(addErrorRowsToFinalGridView));
                    MessageBox.Show("Unable to import the following MS Outlook PST file(s) in the Exchange Server.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Runs after either outcome and enables the status form's OK button.
                m_objStatusReport.Invoke(new EnableOkBtn(enableStatusOkBtn));
                Application.DoEvents();
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class parentThread() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        
        }
        /// <summary>
        /// Worker body for one PST file: it adds a pending row to the status form, then imports the
        /// file into the named mailbox with the credentials and OU path held in m_objExchInfo,
        /// which btn_Import_Click filled before the workers started.
        /// </summary>
        private void threadCall(object p_objThreadData)
        {

            try
            {
                ThreadData td = (ThreadData)p_objThreadData;
                // Invoke runs addInitialRow on the status form's thread and blocks this worker
                // until it returns, so the row exists before the import begins.
                ImportToMailBoxUsrCntrl.AddInitialRowDelegate objInitRow = new AddInitialRowDelegate(addInitialRow);
                Object[] p = { td.strMailboxName };
                m_objStatusReport.Invoke(objInitRow, p);
                ExportToExchangeMailBox objImportMbox = new ExportToExchangeMailBox(m_objStatusReport);
                objImportMbox.BlRemvDuplicate = chk_RmvDuplcate.Checked;
                objImportMbox.importPstFile(td.strPstPath, td.strMailboxName, m_objExchInfo.m_strServerName,
                    m_objExchInfo.m_strDomainName, m_objExchInfo.m_strUserName,
                    m_objExchInfo.m_strPassword, m_objExchInfo.m_strUserOUPath);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class threadCall() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                // The decrement sits in finally so a failed import still counts down. Interlocked
                // keeps concurrent decrements exact, and only the worker that reaches zero sets
                // the event.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
            
        }
        /// <summary>
        /// Copies the grid into a two-column string table that parentThread walks on its background
        /// thread. If an exception occurs, it logs it and returns the table with the rows copied so
        /// far.
        /// </summary>
        private DataTable convertDataGridToDataTable()
        {
            System.Data.DataTable table = new System.Data.DataTable();
            try
            {
                Application.DoEvents();
                System.Data.DataColumn col1 = new System.Data.DataColumn();
                System.Data.DataColumn col2 = new System.Data.DataColumn();
                col1.ColumnName = "Pst Path";
                col2.ColumnName = "Mailbox Name";
                col1.DataType = System.Type.GetType("System.String");//Text
                col2.DataType = System.Type.GetType("System.String");//Text
                //Allow Null values.
                col1.AllowDBNull = true;
                col2.AllowDBNull = true;
                //Add Columns to data table.
                table.Columns.Add(col1);
                table.Columns.Add(col2);
                Application.DoEvents();
                foreach (DataGridViewRow objRow in dgViewForPSTColl.Rows)
                {
                    table.Rows.Add(objRow.Cells[0].Value.ToString(), objRow.Cells[1].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class convertDataGridToDataTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return table;
        }
        /// <summary>
        /// MultiSelect is off, so at most one selected row is removed per click. Remove is disabled
        /// once the grid is empty, and in the demo any click resets the file counter to 0, which
        /// lets one new file be added.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow drow in dgViewForPSTColl.SelectedRows)
                {
                   
                    if (drow.Selected)
                    {

                        dgViewForPSTColl.Rows.Remove(drow);
                    }
                }
                Application.DoEvents();
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    btnRemove.Enabled = false;
                }
                if (m_bIsDemoVersion)
                {
                    m_iDemoPstCnt = 0;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnRemove_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts with Remove disabled until a file is added and hides the Back link. In the demo
        /// it disables folder adds, and btnSearch_Click keeps that rule when it re-enables buttons.
        /// </summary>
        private void ImportToMailBoxUsrCntrl_Load(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                this.lnklblBack.Visible = false;
                btnRemove.Enabled = false;
                if (m_bIsDemoVersion)
                {
                    btnAddFolder.Enabled = false;
                }
                btnAddPST.Focus();
               
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class ImportToMailBoxUsrCntrl_Load() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the status form's thread through Invoke from threadCall. The new row holds the
        /// mailbox name followed by six copies of the pending image.
        /// </summary>
        private void addInitialRow(string strMailBoxName)
        {
            try
            {
                Application.DoEvents();
                Object[] initRow = { strMailBoxName, global::PrinoVex.ExportMigration.Properties.Resources.pending, global::PrinoVex.ExportMigration.Properties.Resources.pending, global::PrinoVex.ExportMigration.Properties.Resources.pending,
                                    global::PrinoVex.ExportMigration.Properties.Resources.pending, global::PrinoVex.ExportMigration.Properties.Resources.pending,global::PrinoVex.ExportMigration.Properties.Resources.pending };
                m_objStatusReport.grdvwCurrent.Rows.Add(initRow);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Called directly on the UI thread by btn_Import_Click after each user is created. Every
        /// row whose first cell equals the name gets the complete image, so rows with the same name
        /// change together.
        /// </summary>
        private void updateCreateUserStatus(string p_strMailboxName)
        {
            try
            {
                foreach (DataGridViewRow drow in m_objCreateUserStatus.dgviewCreateUser.Rows)
                {
                    Application.DoEvents();
                    if (drow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        drow.Cells[1].Value = global::PrinoVex.ExportMigration.Properties.Resources.complete;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class updateCreateUserStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Undoes the this.Enabled = false set in btn_Import_Click and sets the status strip to
        /// Complete. parentThread invokes it after doneEvent has been set.
        /// </summary>
        private void enableParentForm()
        {
            try
            {
                Application.DoEvents();
                this.m_objStatusReport.toolStripStatusLabel1.Text = "Complete";
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class enableParentForm() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The last step parentThread invokes, after either result message. It enables the status
        /// form's OK button and replaces the strip text set by enableParentForm.
        /// </summary>
        private void enableStatusOkBtn()
        {
            try
            {
                Application.DoEvents();
                this.m_objStatusReport.btnOk.Enabled = true;
                this.m_objStatusReport.toolStripStatusLabel1.Text = "Completed Successfully.";
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class enableStatusOkBtn() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns the number of rows in the status form's current grid. If reading fails it
        /// returns 0, which parentThread reads as success.
        /// </summary>
        private int checkDataGridStatus()
        {
            int numRows = 0;
            try
            {
                Application.DoEvents();
                numRows = m_objStatusReport.grdvwCurrent.Rows.Count;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class checkDataGridStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return numRows;
        }
        /// <summary>
        /// Each leftover row becomes a row in the complete grid holding its first cell and six
        /// "Error" cells. The current grid is then cleared, so a second call would add nothing.
        /// </summary>
        private void addErrorRowsToFinalGridView()
        {
            try
            {
                foreach (DataGridViewRow dgRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    m_objStatusReport.grdvwComplete.Rows.Add(dgRow.Cells[0].Value.ToString(), "Error", 
                    "Error", "Error", "Error", "Error", "Error");
                }
                m_objStatusReport.grdvwCurrent.Rows.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class addErrorRowsToFinalGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Clears the placeholder when a mailbox cell is clicked, so the user types into an empty
        /// cell. A null cell value throws in ToString, and the exception is only logged.
        /// </summary>
        private void dgViewForPSTColl_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                Application.DoEvents();
                if (dgViewForPSTColl.CurrentCell.ColumnIndex == 1 && dgViewForPSTColl.CurrentCell.Value.ToString() == "<Enter Mailbox Name>")
                {
                    dgViewForPSTColl.CurrentCell.Value = "";
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class dgViewForPSTColl_CellContentClick() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds each path containing ".pst" unless the same full path is already in the grid. The
        /// test is a case-sensitive substring match, and the first path that fails it ends the
        /// method, so no later path is added and no duplicate message appears. Example: a.pst,
        /// b.txt, c.pst adds only a.pst.
        /// </summary>
        private void addPstFileInDataGridView(string[] p_strPstName)
        {
            try
            {
                Application.DoEvents();
                arryDuplicateFiles = new ArrayList();
                int duplicate = 0;
                for (int pstCnt = 0; pstCnt < p_strPstName.Length; pstCnt++)
                {
                    

                    string path = p_strPstName[pstCnt].ToString();
                    if (path.Contains(".pst"))
                    {

                        bool blAdded;

                        // With an empty grid the path is added without a scan. A path repeated
                        // later in the same array is still caught, because the grid is no longer
                        // empty by then.
                        if (dgViewForPSTColl.Rows.Count == 0)
                        {

                            dgViewForPSTColl.Rows.Add(path, "<Enter Mailbox Name>");
                        }
                        else
                        {
                            blAdded = false;
                            Application.DoEvents();
                            foreach (DataGridViewRow drow in dgViewForPSTColl.Rows)
                            {

                                if (drow.Cells[0].Value.ToString() == path)
                                {
                                    // Full paths are listed here, whereas btnAddFolder_Click lists
                                    // file names.
                                    arryDuplicateFiles.Add(path);
                                    blAdded = true;
                                    duplicate = 1;
                                }
                            }
                            if (!blAdded)
                            {
                                dgViewForPSTColl.Rows.Add(path, "<Enter Mailbox Name>");
                            }

                        }
                        Application.DoEvents();
                    }
                    else
                    {
                        return;
                    }
                }

                if (duplicate == 1)
                {
                    m_strduplicatefile = null;
                    for (int i = 0; i < arryDuplicateFiles.Count; i++)
                    {

                        // Built in reverse order, the same way as in btnAddFolder_Click.
                        m_strduplicatefile = arryDuplicateFiles[i].ToString() + "\n" + m_strduplicatefile;

                    }
                    MessageBox.Show("Duplicate Files :\n" + m_strduplicatefile); 
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class  addPstFileInDataGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

            }
        }
        #region "[ BUTTON CLICK EVENT ]"
        /// <summary>
        /// Validates the one cell just edited. Both flags are reset first, so after an edit they
        /// describe only that cell until checkMailBoxNames sets them again.
        /// </summary>
        private void dgViewForPSTColl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            m_bIsDuplicate = false;
            m_bIsSpecialChar = false;
            try
            {
                // A cell left with no value ends the method here with both flags cleared.
                if (dgViewForPSTColl.CurrentCell.Value == null)
                    return;
                    Application.DoEvents();
                
                // Any edited column is checked. The path column is read-only in
                // InitializeComponent, so only mailbox names get here. Characters not in the list,
                // such as digits, the underscore, '!', ';' and the apostrophe, pass.
                if (dgViewForPSTColl.CurrentCell.Value.ToString().Contains(" ")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("<")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains(">")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("@")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("#")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("$")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("%")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("&")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("*")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("(")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains(")")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("-")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("^")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("/")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("\\")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("`")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("~")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains(",")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains(".")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("[")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("]")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("{")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("}")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("?")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("\"")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains(":")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("+")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("|")
                    || dgViewForPSTColl.CurrentCell.Value.ToString().Contains("="))
                {
                    MessageBox.Show("Please enter only alphabets from {A to Z} or {a to z}", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    m_bIsSpecialChar = true;
                }
          
                Application.DoEvents();
                // Only the mailbox column is checked for repeats, and the method stops at the
                // first match. Another row whose value is null throws here, and the exception is
                // only logged.
                if (dgViewForPSTColl.CurrentCell.ColumnIndex == 1)
                {
                    foreach (DataGridViewRow dr in dgViewForPSTColl.Rows)
                    {
                        if (dr.Cells[1].Value.ToString() == dgViewForPSTColl.CurrentCell.Value.ToString() && dr.Index != dgViewForPSTColl.CurrentCell.RowIndex)
                        {
                            m_bIsDuplicate = true;
                            MessageBox.Show("Mailbox named \"" + dgViewForPSTColl.CurrentCell.Value.ToString() + "\" already added in the list", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class dgViewForPSTColl_CellEndEdit() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        #endregion
        /// <summary>
        /// Returns to the migration options page in the same way as lnklblBack_Click, discarding
        /// everything in the grid.
        /// </summary>
        private void btn_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                m_objMainForm.mainPanel.Controls.Clear();
                MigrationOptionUsrControl objMigOptCntrl = new MigrationOptionUsrControl(m_objMainForm, m_bIsDemoVersion);
                Application.DoEvents();
                objMigOptCntrl.Dock = DockStyle.Fill;
                m_objMainForm.mainPanel.Controls.Add(objMigOptCntrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btn_Previous_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the whole import from the UI thread. Every early return inside the try skips
        /// shutdownProg and leaves the page open for corrections. A run that completes, or one that
        /// throws, ends in shutdownProg, which closes the main form, and the finally closes the
        /// report writer on every path once it has been opened.
        /// </summary>
        private void btn_Import_Click(object sender, EventArgs e)
        {
            btn_prev.Enabled = false;
            bool blMailboxNameMissing = false;
            int iflgDuplicateReport = 0;
            try
            {
                // The report in the startup folder is opened for appending before any validation,
                // so each attempt that gets this far writes the header line again.
                if (chk_RmvDuplcate.Checked)
                {
                    string strLogFile = @"\Duplicate Report";
                    string strReportFilename = Application.StartupPath + strLogFile + ".csv";
                    strmWr = new StreamWriter(strReportFilename, true);
                    strmWr.WriteLine("FolderPath,Subject,SenderEmailAddress");
                    iflgDuplicateReport = 1;
                }
                Application.DoEvents();
                if (dgViewForPSTColl.Rows.Count == 0)
                    {
                        MessageBox.Show("Please select one or more MS Outlook PST file(s) to import.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Checks run in this order: missing names, forbidden characters, repeated
                    // names, then the demo's one-file limit. The two flags come from
                    // checkMailBoxNames and from the last CellEndEdit.
                    blMailboxNameMissing = checkMailBoxNames();
                    if (blMailboxNameMissing)
                    {
                        MessageBox.Show("please enter the mailbox names in the table corresponding to each pst name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (m_bIsSpecialChar)
                    {
                        MessageBox.Show("Please enter only alphabets from {A to Z} or {a to z} ", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (m_bIsDuplicate)
                    {
                        MessageBox.Show("Please enter unique mailbox names to proceed further.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (m_bIsDemoVersion && dgViewForPSTColl.Rows.Count > 1)
                    {
                        MessageBox.Show("Demo Version allow only one PST file to import at a time.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    Application.DoEvents();
                    // The grid is copied into a table before the dialogs open, so the worker
                    // threads read this table and never the grid.
                    objSourceDataTable = new System.Data.DataTable();
                    objSourceDataTable = convertDataGridToDataTable();

                    // Stored in the field because ImportSerialization reads the dialog's values
                    // from it later in this method.
                    objExchdtlsFrm = new ExchangeDtlsForm();
                    objExchdtlsFrm.ShowDialog();

                    if (!objExchdtlsFrm.m_bIsSuccessful)
                    {
                        objExchdtlsFrm.Close();
                        return;
                    }
                    m_objExchInfo = new ExchangeInfoClass();
                    m_objExchInfo.m_strUserName = objExchdtlsFrm.m_strUserName;
                    m_objExchInfo.m_strPassword = objExchdtlsFrm.m_strPwd;
                    m_objExchInfo.m_strServerName = objExchdtlsFrm.m_strServerName;
                    m_objExchInfo.m_strDomainName = objExchdtlsFrm.m_strDomainName;
                    m_objExchInfo.m_strMailStoreName = objExchdtlsFrm.m_strMailStoreName;
                    m_objExchInfo.m_strHomeMDBPath = objExchdtlsFrm.m_strHomeMDBPath;
                    m_objExchInfo.m_strHomeMTAPath = objExchdtlsFrm.m_strHomeMTAPath;
                    m_objExchInfo.m_strExchHomeServerName = objExchdtlsFrm.m_strExchHomeServerName;
                    Application.DoEvents();
                   
                    // The OU path is copied only here; threadCall passes it to every import.
                    m_objExchInfo.m_strUserOUPath = objExchdtlsFrm.m_strOUPath;

                    // Users are created one at a time on this thread, while the status form shows
                    // each name as processing and then as complete.
                    m_objCreateUserStatus = new CreateUserStatusForm();
                    m_objCreateUserStatus.Show();
                    this.Enabled = false;
                    foreach (DataGridViewRow dgRow in dgViewForPSTColl.Rows)
                    {
                        Application.DoEvents();

                        m_objCreateUserStatus.dgviewCreateUser.Rows.Add(dgRow.Cells[1].Value.ToString(),global::PrinoVex.ExportMigration.Properties.Resources.processing);
                        Application.DoEvents();
                        CreateMailbox objCreateMbox = new CreateMailbox();
                        // CreateMailbox receives only the nickname; the PST path is not used at
                        // this step.
                        objCreateMbox.createActiveDirUser(m_objExchInfo, dgRow.Cells[1].Value.ToString());
                        Application.DoEvents();
                        updateCreateUserStatus(dgRow.Cells[1].Value.ToString());
                        Application.DoEvents();
                    }
                    // Waits about 60 seconds (60 one-second sleeps) before the imports start,
                    // pumping messages around each sleep so the windows keep repainting.
                    for (int i = 0; i < 60; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                        Application.DoEvents();
                    }
                    m_objCreateUserStatus.Close();

                    Application.DoEvents();

                    int initRow = 1;
                    m_objStatusReport = new StatusReport(initRow);
                    this.Enabled = false;
                    // Called after the Exchange dialog has been stored in objExchdtlsFrm and
                    // before the workers start.
                    ImportSerialization();
                    
                    // parentThread runs on its own thread, while ShowDialog blocks here until the
                    // status form is closed. Only after that do the finally block and shutdownProg
                    // run.
                    Thread thdMain = new Thread(new ThreadStart(parentThread));
                    thdMain.Start();
                    m_objStatusReport.ShowDialog();
               
                     } 
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnImport_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                MessageBox.Show("Unable to import the MS Outlook PST file(s) into the Exchange Server.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (iflgDuplicateReport == 1)
                {
                    strmWr.Close();
                }
            }
            shutdownProg();
        }
        #region >>> functions<<<
        /// <summary>
        /// Deletes each share listed in m_hsShareDel while impersonating the Exchange credentials
        /// held in m_objExchInfo. Each path has its trailing backslashes trimmed and "$" appended
        /// before it goes to DeleteShare with its key. Example: "D:\Export\" becomes "D:\Export$".
        /// An exception is logged with its message only.
        /// </summary>
        private void ShareDeletion()
        {
            try
            {

                if (m_hsShareDel.Count != 0)
                {
                    NetApi32 objNetApi32 = new NetApi32();
                    System.Collections.ICollection keys = m_hsShareDel.Keys;
                    Impersonator objImpersonate = new Impersonator(m_objExchInfo.m_strUserName, m_objExchInfo.m_strDomainName, m_objExchInfo.m_strPassword);
                    foreach (Object o in keys)
                    {
                        string strShare = o.ToString();
                        string strPath = m_hsShareDel[o].ToString();
                        strPath = strPath.TrimEnd('\\') + "$";
                        objNetApi32.DeleteShare(strShare, strPath);
                    }
                    objImpersonate.UndoImpersonation();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class ShareDeletion() : " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Writes the server, user, domain, store, system mailbox path, OU path and Exchange server
        /// name from objExchdtlsFrm to a file in the startup folder with BinaryFormatter; the
        /// password is not among the values written. It reads the field, so it must run after
        /// btn_Import_Click has shown and stored that dialog.
        /// </summary>
        private void ImportSerialization()
        {
            try
            {
                Application.DoEvents();
                obj_wrtSrzStore = new SerializationImport();
                obj_wrtSrzStore.StrSrzServerName = objExchdtlsFrm.m_strServerName;
                obj_wrtSrzStore.StrSrzUserName = objExchdtlsFrm.m_strUserName;
                obj_wrtSrzStore.StrSrzDomainName = objExchdtlsFrm.m_strDomainName;
                obj_wrtSrzStore.StrSrzMailStorename = objExchdtlsFrm.m_strMailStoreName;
                obj_wrtSrzStore.StrSrzSystmMailbxFldrPath = objExchdtlsFrm.m_strSysMailboxPath;
                obj_wrtSrzStore.StrSrzUserOUPath = objExchdtlsFrm.m_strOUPath;
                obj_wrtSrzStore.StrSrzExchServerName = objExchdtlsFrm.m_strExchServerName;
                // This local hides the field of the same name; the field supplies the file name
                // joined to the startup path.
                string strSrzFilename = Application.StartupPath + "\\" + this.strSrzFilename;
                FileStream fs = new FileStream(strSrzFilename, FileMode.OpenOrCreate, FileAccess.Write);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, obj_wrtSrzStore);
                fs.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class ImportSerialization() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only the first dropped item is used. If its path contains ".pst" it goes to the
        /// single-string overload, and any other dropped files are ignored.
        /// </summary>
        private void ImportToMailBoxUsrCntrl_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] path = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if (path[0].Contains(".pst"))
                    {
                        addPstFileInDataGridView(path[0]); 
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class ImportToMailBoxUsrCntrl_DragDrop() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Accepts any file drop; whether the file is a PST is checked only in the drop handler.
        /// </summary>
        private void ImportToMailBoxUsrCntrl_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None; 
        }
        /// <summary>
        /// Adds one path unless the same full path is already listed, in which case a message names
        /// that path. An empty grid skips the scan.
        /// </summary>
        private void addPstFileInDataGridView(string p_strPstName)
        {
            try
            {
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    dgViewForPSTColl.Rows.Add(p_strPstName, "<Enter Mailbox Name>");
                }
                else
                {
                    bool blFound = false;
                    foreach (DataGridViewRow drow in dgViewForPSTColl.Rows)
                    {
                        if (drow.Cells[0].Value.ToString() == p_strPstName)
                        {
                            blFound = true;
                        }
                    }
                    if (blFound)
                    {
                        MessageBox.Show("PST file named \"" + p_strPstName + "\" is already present in the list.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        dgViewForPSTColl.Rows.Add(p_strPstName, "<Enter Mailbox Name>");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class checkForDuplicates() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        private void dgViewForPSTColl_DragEnter(object sender, DragEventArgs e)
        {
            MessageBox.Show("DragEnter");
        }

        private void dgViewForPSTColl_DragDrop(object sender, DragEventArgs e)
        {
            MessageBox.Show("DragDrop");
        }

        private void dgViewForPSTColl_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Disables the add, import and Previous buttons while the modal search dialog runs, then
        /// reads m_FilesSelected. Each listed path is added with the placeholder name and without
        /// the duplicate check used by the other add routes. Search is then disabled, so it can be
        /// used once per page, and folder add comes back only outside the demo.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                m_objLogFile.Info("Starting search wizard ...");
                btn_Import.Enabled = false;
                btnAddFolder.Enabled = false;
                btnAddPST.Enabled = false;
                btn_Previous.Enabled = false;
                PrinoVex_Search tsk = new PrinoVex_Search(this);
                tsk.ShowDialog();


                if (m_FilesSelected != null && m_FilesSelected.Count != 0)
                {
                    btnRemove.Enabled = true;
                    for (int i = 0; i < m_FilesSelected.Count; i++)
                    {
                        dgViewForPSTColl.Rows.Add(m_FilesSelected[i].ToString(), "<Enter Mailbox Name>");
                        dgViewForPSTColl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    }
                }
                btn_Import.Enabled = true;
                btnAddFolder.Enabled = !m_bIsDemoVersion;
                btnAddPST.Enabled = true;
                btn_Previous.Enabled = true;
                btnSearch.Enabled = false;
                m_objLogFile.Info( "Search wizard Ended");
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("btnSearch_Click of ImportToMailBoxUsrCntrl class ::"+ex.StackTrace);
            }
        }

    }
    
}
