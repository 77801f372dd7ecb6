/*
 * Builds a checkable tree of an Active Directory domain, its OUs and its Exchange-enabled users,
 * lets the user pick mailboxes, and passes the picks on to the date filter step. On load, init
 * wires ADReader events: adReader_DomainFound creates the root node, and adReader_OUFound and
 * adReader_UserFound rebuild each object's tree path from its LDAP DN and resolve the parent with
 * GetNodeFromPath. Exchange home server names collect in a static set that labelVisible displays.
 * tvwExchDomain_AfterCheck keeps arrMailBoxes in step with the checked mailbox nodes, each entry
 * being "legacyExchangeDN;SERVER;NAME". The View context menu logs on to one mailbox with
 * Redemption on a worker thread, which fills the shared m_exch counters and
 * m_exceptionOnToolTipForm that the UI thread reads after Join.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Text;
using System.Threading;
using System.Collections;
using System.IO;
using System.DirectoryServices;
using System.Globalization;
using PrinoVex.ExportMigration;
using PrinoVex.ExportMigration.Properties;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using Redemption;
using PrinoVex.Gadgets;
using System.Management;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Wizard page hosted in MainForm.mainPanel. Nearly every method wraps its body in try/catch
    /// and logs through m_objLogFile instead of throwing, so callers see a default result (null, 0,
    /// an empty list or an unchanged tree) when a step fails.
    /// </summary>
    public class ExportToPstUsrCntrl : UserControl
    {

        #region GlobalVariables.

        /// <summary>
        /// Host form whose mainPanel this control replaces when moving to the next or previous
        /// step, and whose toolbar buttons btn_Next_Click disables and re-enables.
        /// </summary>
        private MainForm m_objMainForm = null;
        /// <summary>
        /// Status report window whose grids and OK button are driven by addInitialRow,
        /// checkDataGridStatus, addErrorRowsToFinalGridView and enableStatusOkBtn.
        /// </summary>
        private StatusReport m_objStatusReport = null;
        /// <summary>
        /// Created fresh for each successful View request in contextMenuForADTreeView_Click and
        /// shown modally with the item counts.
        /// </summary>
        private ToolTipForm m_ToolTipFrm = null;
        /// <summary>
        /// Current domain root node, replaced on each adReader_DomainFound call. OU and user
        /// handlers build their lookup paths from its Text and search below it, so it must be set
        /// before those events arrive.
        /// </summary>
        private TreeNode m_DomainNode = null;
        /// <summary>
        /// Parent node for the mail-enabled entries added by serverQuery_New and
        /// executeOnServerQuery.
        /// </summary>
        private TreeNode m_objRootNode = null;
        /// <summary>
        /// Container node for accounts whose path holds CN=Users. It is created by
        /// adReader_UserExistsEvent, either through the ADReader event or lazily on the first such
        /// user.
        /// </summary>
        private TreeNode m_userNode = null;
        /// <summary>
        /// When true, tvwExchDomain_AfterCheck refuses new checks once arrMailBoxes already holds
        /// five entries.
        /// </summary>
        bool m_bIsDemoVersion = false;
        bool m_bIsRootUnchecked = false;
        bool m_firstUser = true;
        /// <summary>
        /// Set when the demo limit reverts a check. It stops further alerts and stops child
        /// cascading in the same click, and tvwExchDomain_MouseDown clears it on the next mouse
        /// press.
        /// </summary>
        bool m_bIsDemoAlertShown = false;

        /// <summary>
        /// Delegate types for calls marshalled with Invoke; ChangeCursor and CloseToolTipForm are
        /// the ones invoked in this class.
        /// </summary>
        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void CloseToolTipForm();
        public delegate void AddPendingRowsToFinalReport();
        public delegate int CheckDataGridStatus();
        public delegate void EnableForm();
        public delegate void EnableOkBtn();
        public delegate void ChangeCursor(bool busy);

        /// <summary>
        /// Domain names filled by accessActiveDir from GetDomainList.
        /// </summary>
        ArrayList arrDomainLst = null;
        /// <summary>
        /// Selected mailboxes as strings of the form "legacyExchangeDN;SERVER;NODE TEXT". Every add
        /// is guarded by Contains, so no entry appears twice. btn_Next_Click hands this same
        /// ArrayList instance to the date filter control.
        /// </summary>
        ArrayList arrMailBoxes = new ArrayList();
        /// <summary>
        /// Set of Exchange home server names (key and value are the same string), filled by
        /// adReader_UserFound and listed by labelVisible. It is static, so every instance of this
        /// control shares it.
        /// </summary>
        internal static System.Collections.Hashtable m_ExchServerNameHashTable = new Hashtable();

        string m_strDomainDN = null;
        int m_totalUsersInAD = 0;
        string m_strServerName = null;
        string m_strExchUserName = null;
        string m_strExchPwd = null;
        string m_strPathToSave = null;
        string m_strFullDomainName = null;
        string m_strUserFolderName = null;
        /// <summary>
        /// Comma-separated DC components as produced by createDCString, used by serverQuery_New to
        /// build its LDAP path.
        /// </summary>
        string m_strDCString = null;//eg. "DC=com,DC=ABC,DC=XYZ";
        int iflgdeserialize = 0;
        string m_strRdDSrzStore = null;
        /// <summary>
        /// Static. When non-null it is shown uppercased at load, and labelVisible reveals its
        /// labels only when it is also non-empty.
        /// </summary>
        internal static string m_ADServerName = null;
        Serialization m_objrdDSrzStore = null;
        Serialization obj_wrtSrzStore = null;
        /// <summary>
        /// File name relative to the application startup folder that serialize writes the
        /// connection details to.
        /// </summary>
        string strSrzFilename = @"PrinoVexerializationExport.txt";
        /// <summary>
        /// Exchange session object.
        /// </summary>
        RDOSession m_objExchSession = null;

        /// <summary>
        /// Redemption session object.
        /// </summary>
        RDOSession m_objRdoSession = null;

        /// <summary>
        /// PST store most recently added by createPst.
        /// </summary>
        RDOPstStore m_objDestinationStore = null;

        int m_iFolderCnt = 0;
        int m_iMailCnt = 0;
        int m_iCalendarCnt = 0;
        int m_iContactsCnt = 0;
        int m_iTasksCnt = 0;
        int m_iNotesCnt = 0;
        int m_iJournalCnt = 0;

        /// <summary>
        /// Item totals for one mailbox, written by the worker thread in
        /// logonAndCalculateItemCountInExchange and calculateItemCountInExchange. They are reset at
        /// the start of each logon and read on the UI thread only after Join, so the two threads do
        /// not touch them at the same time.
        /// </summary>
        int m_exchMailCnt = 0;
        int m_exchJournalCnt = 0;
        int m_exchTaskCnt = 0;
        int m_exchCalendarCnt = 0;
        int m_exchContactCnt = 0;
        int m_exchNotesCnt = 0;

        /// <summary>
        /// Values used: 0 means counts are ready, 1 means a COMException while reading a store
        /// (shown as a permission alert), 2 means logon or setup failed (shown as an
        /// unable-to-contact alert). It is reset to 0 before each worker run.
        /// </summary>
        int m_exceptionOnToolTipForm = 0;//To flag the ToolTip class Exception(Not Able to Logon) for individual mailboxes.

        /// <summary>
        /// Static logger shared by every instance; its configuration is loaded in the constructor.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("");

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView tvwExchDomain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOut;
        internal System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserdlg;
        private System.Windows.Forms.ImageList appImages;
        private System.Windows.Forms.Button btn_Cancel;
        public System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenuForADTreeView;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        internal System.Windows.Forms.TableLayoutPanel tableLayoutPanelForTreeAndDetailsExplorer;
        internal System.Windows.Forms.Panel panelForExchangeAndADDetails;
        private System.Windows.Forms.Label lblADExchHeader;
        internal System.Windows.Forms.Label lblADExchActiveDirectoryNameValue;
        private System.Windows.Forms.Label lblADExchActiveDirectoryName;
        internal System.Windows.Forms.Label lblADExchExchangeServerNameValue;
        private System.Windows.Forms.Label lblADExchExchangeServerName;
        internal System.Windows.Forms.Label lblADExchDomainNameValue;
        private System.Windows.Forms.Label lblADExchDomainName;
        internal System.Windows.Forms.Panel panelForHeaderInformation;
        private System.Windows.Forms.Label lblStatusBarForInformation;

        #endregion

        #region Constructor.

        /// <summary>
        /// Intialize all the neccessary components to kick - off the process.
        /// </summary>
        /// <param name="p_objMainForm">Reference to invoking form.</param>
        public ExportToPstUsrCntrl(MainForm p_objMainForm, bool p_bIsDemoVersion)
        {
            // Designer setup must run first so that the controls exist before Load and the AD
            // events touch them.
            InitializeComponent();
            this.m_objMainForm = p_objMainForm;
            this.m_bIsDemoVersion = p_bIsDemoVersion;
            // Reads log4net settings from the application configuration file; this runs each time
            // a control is constructed.
            log4net.Config.XmlConfigurator.Configure();
            m_objLogFile.Debug("*********************************************************************");
            m_objLogFile.Debug("------------------------- Start Export -------------------------");
            // Pumps pending window messages so that the host can repaint before the Load event
            // starts the AD read.
            System.Windows.Forms.Application.DoEvents();
        }

        #endregion

        #region Common Methods.

        /// <summary>
        /// Switches between the wait cursor and the default cursor. contextMenuForADTreeView_Click
        /// calls it through the ChangeCursor delegate around the blocking mailbox count, and
        /// failures are swallowed.
        /// </summary>
        public void changeCursor(bool busy)
        {
            try
            {
                if (busy)
                {
                    this.Cursor = Cursors.WaitCursor;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the Processing dialog modally on the thread that calls it, so the Load handler
        /// starts it on a separate thread to keep the dialog up while the UI thread reads AD.
        /// </summary>
        public void showProcess()
        {
            try
            {
                PrinoVex.ExportMigration.Processing prcs = new PrinoVex.ExportMigration.Processing();
                prcs.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #region Active Directory Reading.
        #region Main controls behavior

        /// <summary>
        /// Perform AD initilization for the first time control is loaded.
        /// </summary>
        /// <param name="sender">Control being loaded.</param>
        /// <param name="e">Object with any extra parameters.</param>
        private void ExportToPstUsrCntrl_Load(object sender, EventArgs e)
        {
            try
            {
                // Hides the details panel, buttons and background while the tree is being filled,
                // so that half-filled labels are not shown.
                labelVisible(false);
                System.Windows.Forms.Application.DoEvents();
                try
                {
                    ObjectHolder.obj_ProcessingTextMsg = MessageClass.strProcessing;
                    ObjectHolder.obj_isCopyDone = false;
                    Thread oThread1 = new Thread(showProcess);
                    oThread1.Name = "ShowProcessing";
                    oThread1.Start();
                }
                catch (Exception)
                {
                }
                // Runs synchronously on the UI thread; all tree nodes, the domain label and the
                // server name set are in place when it returns.
                init();

                // The AD server label value is set before labelVisible(true), because labelVisible
                // decides label visibility from the same static field.
                if (m_ADServerName != null)
                {
                    lblADExchActiveDirectoryNameValue.Text = m_ADServerName.ToUpper();
                }

                ObjectHolder.obj_isCopyDone = true;

                // Restores the panels, and shows each detail label only if its data was found
                // during init.
                labelVisible(true);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class ExportToPstUsrCntrl_Load() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Shows or hides the details column and buttons together. When showing, each label pair
        /// appears only if its data exists: the domain once its value text differs from the
        /// designer placeholder "######", the AD name when m_ADServerName is non-empty, and the
        /// server names when the static set holds any.
        /// </summary>
        private void labelVisible(bool p)
        {
            try
            {
                if (p == true)
                {
                    panelForHeaderInformation.Visible = p;
                    panelForExchangeAndADDetails.Visible = p;
                    btn_Cancel.Visible = p;
                    btn_Next.Visible = p;
                    this.BackgroundImage = Resources.back;

                    lblADExchHeader.Visible = p;

                    // The domain value label keeps the designer text "######" until
                    // adReader_DomainFound overwrites it, so this test means a domain was found.
                    if (lblADExchDomainNameValue.Text != null && lblADExchDomainNameValue.Text != "######")
                    {
                        lblADExchDomainName.Visible = p;
                        lblADExchDomainNameValue.Visible = p;
                    }

                    if (m_ADServerName != null && m_ADServerName != "")
                    {
                        lblADExchActiveDirectoryName.Visible = p;
                        lblADExchActiveDirectoryNameValue.Visible = p;
                    }

                    if (m_ExchServerNameHashTable != null && m_ExchServerNameHashTable.Count > 0)
                    {
                        lblADExchExchangeServerName.Visible = p;

                        string serverNames = null;
                        try
                        {
                            // Joins every server name with a newline after each one. For example,
                            // keys EX1 and EX2 give "EX1\nEX2\n", in Hashtable key order, which is
                            // unspecified.
                            foreach (string s in ExportToPstUsrCntrl.m_ExchServerNameHashTable.Keys)
                            {
                                serverNames = serverNames + s + "\n";
                            }
                        }
                        catch (Exception)
                        {
                        }
                        lblADExchExchangeServerNameValue.Visible = p;
                        lblADExchExchangeServerNameValue.Text = serverNames;
                    }

                    try
                    {
                        if (tvwExchDomain != null)
                        {
                            // The right-click hint is shown only when the tree has at least one
                            // node to right-click.
                            if (tvwExchDomain.Nodes != null && tvwExchDomain.Nodes.Count != 0)
                            {
                                lblStatusBarForInformation.Visible = p;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    tableLayoutPanelForTreeAndDetailsExplorer.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                }
                else
                {
                    // The hide branch turns off every label explicitly, because the show branch
                    // may have made any of them visible earlier.
                    lblStatusBarForInformation.Visible = p;
                    panelForHeaderInformation.Visible = p;
                    panelForExchangeAndADDetails.Visible = p;
                    btn_Cancel.Visible = p;
                    btn_Next.Visible = p;
                    this.BackgroundImage = null;

                    lblADExchHeader.Visible = p;

                    tableLayoutPanelForTreeAndDetailsExplorer.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                    lblADExchDomainName.Visible = p;
                    lblADExchDomainNameValue.Visible = p;
                    lblADExchActiveDirectoryName.Visible = p;
                    lblADExchActiveDirectoryNameValue.Visible = p;
                    lblADExchExchangeServerName.Visible = p;
                    lblADExchExchangeServerNameValue.Visible = p;
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Initializations.

        /// <summary>
        /// Initialize and start the AD reading.
        /// </summary>
        internal void init()
        {
            // Creates an ADReader and subscribes this control's handlers before calling Init. The
            // handlers build the tree as the reader reports the domain, the Users container, the
            // OUs and the users.
            try
            {
                ADReader objReader = new ADReader();
                objReader.DomainFound += new ADReader.OnDomainFound(adReader_DomainFound);
                objReader.UserExistsEvent += new ADReader.UserExists(adReader_UserExistsEvent);
                objReader.OUFound += new ADReader.OnOUFound(adReader_OUFound);
                objReader.UserFound += new ADReader.OnUserFound(adReader_UserFound);

                // Init raises the events subscribed above. Expand assumes adReader_DomainFound has
                // set m_DomainNode; if it has not, the NullReferenceException is logged by the
                // catch below and Sort is skipped.
                objReader.Init();
                m_DomainNode.Expand();
                // TreeView.Sort orders the nodes at every level by their Text, after all nodes
                // have been added.
                tvwExchDomain.Sort();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class init() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        #endregion

        #region TreeView Population.

        /// <summary>
        /// Add Node to the TreeView based on the criteria.
        /// </summary>
        void adReader_UserExistsEvent(string userFolderName)
        {
            // Creates the container node for the Users container, with image 3 (Folder2.ico),
            // under the current domain node. It also stores the node in m_userNode so that later
            // CN=Users accounts attach to it.
            try
            {
                // Add the specific node to the tree view based on invocation from calling function & add it to domain node

                m_userNode = new TreeNode(userFolderName);
                m_userNode.ImageIndex = 3;
                m_userNode.SelectedImageIndex = 3;
                m_DomainNode.Nodes.Add(m_userNode);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class adReader_UserExistsEvent() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the each individual user node to appropriate container node in tree view.
        /// </summary>
        void adReader_UserFound(DirectoryEntry userEntry)
        {
            // Adds one AD user to the tree only when the user has both legacyExchangeDN and an
            // Exchange home server. The node text is the first non-empty value of sAMAccountName,
            // displayName, mailnickname or cn, uppercased. The Tag is "legacyDN;SERVER". The
            // parent is either the Users container or the OU node found by rebuilding the OU path
            // from the entry's LDAP path.
            TreeNode userMailNode = null;

            try
            {
                string exchHomeServerName = null;
                string legExch = null;
                string mailbox = null;
                bool exchMbxFlag = false;

                try
                {
                    if (userEntry.Properties["legacyExchangeDN"].Value != null)
                    {
                        legExch = userEntry.Properties["legacyExchangeDN"].Value.ToString();
                    }

                    // msExchHomeServerName is a DN-style string whose last CN= component names the
                    // server. For example, ".../cn=Servers/cn=EX01" is cut at the last "CN="
                    // (found case-insensitively) to "cn=EX01", then uppercased with the prefix
                    // removed, giving "EX01".
                    if (userEntry.Properties["msExchHomeServerName"].Value != null)
                    {
                        exchHomeServerName = userEntry.Properties["msExchHomeServerName"].Value.ToString();
                        // The test is > 0, so a value whose only "CN=" is at position 0 leaves
                        // exchMbxFlag false and the user is skipped.
                        if (exchHomeServerName.ToUpper().LastIndexOf("CN=") > 0)
                        {
                            exchHomeServerName = exchHomeServerName.Substring(exchHomeServerName.ToUpper().LastIndexOf("CN="));
                            exchHomeServerName = exchHomeServerName.ToUpper().Replace("CN=", "");

                            if (ExportToPstUsrCntrl.m_ExchServerNameHashTable != null)
                            {
                                exchMbxFlag = true;
                                // The set keeps each server name once, however many users share
                                // that server.
                                if (!ExportToPstUsrCntrl.m_ExchServerNameHashTable.ContainsKey(exchHomeServerName))
                                {
                                    ExportToPstUsrCntrl.m_ExchServerNameHashTable.Add(exchHomeServerName, exchHomeServerName);
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // A failure reading either attribute is logged only. Because exchMbxFlag stays
                    // false, the user is then left out of the tree.
                    m_objLogFile.Error("ExportToPstUsrCntrl class adReader_UserFound() : ExchHomeServerName" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }

                // Entries without an Exchange home server or a legacy DN are not added, so only
                // mailbox users can be selected.
                if (exchMbxFlag && !string.IsNullOrEmpty(exchHomeServerName) && !string.IsNullOrEmpty(legExch))
                {
                    string mailAddr = null;
                    string nodePath = null;
                    mailbox = null;

                    // The name fallbacks run in order and each runs only while mailbox is still
                    // empty, so the first non-empty attribute wins.
                    if (userEntry.Properties["sAMAccountName"].Value != null && !string.IsNullOrEmpty(userEntry.Properties["sAMAccountName"].Value.ToString()))
                    {
                        mailbox = userEntry.Properties["sAMAccountName"].Value.ToString();
                    }

                    if (string.IsNullOrEmpty(mailbox) && userEntry.Properties["displayName"].Value != null && !string.IsNullOrEmpty(userEntry.Properties["displayName"].Value.ToString()))
                    {
                        mailbox = userEntry.Properties["displayName"].Value.ToString();
                    }

                    if (string.IsNullOrEmpty(mailbox) && userEntry.Properties["mailnickname"].Value != null && !string.IsNullOrEmpty(userEntry.Properties["mailnickname"].Value.ToString()))
                    {
                        mailbox = userEntry.Properties["mailnickname"].Value.ToString();
                    }

                    if (string.IsNullOrEmpty(mailbox) && userEntry.Properties["cn"].Value != null && !string.IsNullOrEmpty(userEntry.Properties["cn"].Value.ToString()))
                    {
                        mailbox = userEntry.Properties["cn"].Value.ToString();
                    }

                    if (!string.IsNullOrEmpty(mailbox))
                    {
                        userMailNode = new TreeNode(mailbox.ToUpper());
                        // Two fields separated by ';'. contextMenuForADTreeView_Click splits this
                        // back and acts only when it yields exactly two parts.
                        // getLogonDetailsByTreeNode appends the node text to form the arrMailBoxes
                        // entry.
                        userMailNode.Tag = legExch + ";" + exchHomeServerName;
                        // Image index 1 (Person.ico) is the marker used throughout to recognise
                        // mailbox nodes.
                        userMailNode.ImageIndex = 1;
                        userMailNode.SelectedImageIndex = 1;

                        mailAddr = userEntry.Path;
                        if (!string.IsNullOrEmpty(mailAddr))
                        {
                            // The whole path is tested case-insensitively, so any account whose
                            // path contains CN=Users goes to the Users container instead of an OU
                            // node.
                            if (!mailAddr.ToUpper().Contains("CN=USERS"))
                            {
                                TreeNode nodeToAttach = m_DomainNode;

                                if (mailAddr.Contains("DC="))
                                {
                                    while (mailAddr.Contains("DC="))
                                    {
                                        mailAddr = mailAddr.Substring(0, mailAddr.LastIndexOf("DC="));
                                    }
                                }

                                mailAddr = mailAddr.TrimEnd(new char[] { ',' });

                                if (mailAddr.Contains("OU="))
                                {
                                    // Drops the server prefix and the user's own CN by cutting at
                                    // the first "OU=". Continuing the example, this gives
                                    // "OU=Sales,OU=East".
                                    while (mailAddr.Contains("CN="))
                                    {
                                        mailAddr = mailAddr.Substring(mailAddr.IndexOf("OU="));
                                    }

                                    nodePath = m_DomainNode.Text + "\\";
                                    if (mailAddr.Contains("OU="))
                                    {
                                        string[] OUArr = mailAddr.Split(new char[] { ',' });
                                        // Walks the OU components from outermost to innermost to
                                        // match the tree's nesting. The example gives
                                        // "CORP.LOCAL\East\Sales", which is uppercased and
                                        // compared with TreeNode.FullPath using the default "\"
                                        // separator.
                                        for (int i = OUArr.Length - 1; i >= 0; i--)
                                        {
                                            nodePath = nodePath + OUArr[i].Substring(OUArr[i].IndexOf('=') + 1) + "\\";
                                        }
                                        nodePath = nodePath.TrimEnd(new char[] { '\\' });
                                    }
                                }
                                else
                                {
                                    // A user outside any OU is attached directly to the domain
                                    // node, because the path is just the domain node's text.
                                    nodePath = m_DomainNode.Text;
                                }

                                nodeToAttach = GetNodeFromPath(m_DomainNode, nodePath.ToUpper());

                                // No match means the OU node was not created before this user was
                                // reported. The user is then only logged and is not counted.
                                if (nodeToAttach != null)
                                {
                                    nodeToAttach.Nodes.Add(userMailNode);
                                    m_totalUsersInAD = m_totalUsersInAD + 1;
                                }
                                else
                                {
                                    m_objLogFile.Debug("nodeToAttach is null ");
                                    m_objLogFile.Debug("Path = " + userEntry.Path);
                                }
                            }
                            else
                            {
                                // The Users container is created on demand, with its name taken
                                // from the USERS app setting, when no container event came first.
                                if (m_userNode == null)
                                {
                                    adReader_UserExistsEvent(ConfigurationManager.AppSettings["USERS"]);
                                }
                                if (m_userNode != null)
                                {
                                    m_userNode.Nodes.Add(userMailNode);
                                    m_totalUsersInAD = m_totalUsersInAD + 1;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class adReader_UserFound() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Add Each OU to the appropriate domain Node.
        /// </summary>
        /// <param name="ouPath">Complete path of OU container.</param>
        void adReader_OUFound(string ouPath, string ouName)
        {
            try
            {
                //Find the appropriate domain node
                TreeNode nodeToAttach = m_DomainNode;

                while (ouPath.Contains("DC="))
                {
                    ouPath = ouPath.Substring(0, ouPath.LastIndexOf("DC="));
                }

                ouPath = ouPath.TrimEnd(new char[] { ',' });

                if (ouPath.IndexOf("//") > 0)
                {
                    ouPath = ouPath.Substring(ouPath.IndexOf("//") + 2);
                }

                string[] OUArr = ouPath.Split(new char[] { ',' });

                // Create the new node.

                string strNodePath = m_DomainNode.Text + "\\";
                for (int i = OUArr.Length - 1; i >= 1; i--)
                {
                    strNodePath = strNodePath + OUArr[i].Substring(OUArr[i].IndexOf('=') + 1) + "\\";
                }

                strNodePath = strNodePath.TrimEnd(new char[] { '\\' });

                // If the parent OU has not been added yet, nodeToAttach is null, the Add below
                // throws, and the catch logs it without adding the OU. Parents must therefore be
                // reported before their children.
                nodeToAttach = GetNodeFromPath(m_DomainNode, strNodePath.ToUpper());

                // The node text comes from ouName with any "OU=" removed, so the OU's own name is
                // not parsed from the path.
                TreeNode ouNode = new TreeNode(ouName.Replace("OU=", ""));

                ouNode.ImageIndex = 0;
                ouNode.SelectedImageIndex = 0;
                nodeToAttach.Nodes.Add(ouNode);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class adReader_OUFound() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Add each Domain Node to AD container.
        /// </summary>
        /// <param name="domainName">Domain name extracted from current LDAP path.</param>
        void adReader_DomainFound(string domainName)
        {
            // Turns the domain DN into a dotted, uppercase name. For example, "DC=corp,DC=local"
            // splits into "corp," and "local", is joined as "corp,.local", loses its commas to
            // become "corp.local", and is uppercased to "CORP.LOCAL". Each call replaces
            // m_DomainNode, so later OU and user events attach to the newest domain.
            try
            {
                m_DomainNode = new TreeNode((String.Join(".", (domainName.Split(new string[] { "DC=" }, StringSplitOptions.RemoveEmptyEntries)))).Replace(",", string.Empty).ToUpper());
                m_DomainNode.ImageIndex = 5;
                m_DomainNode.SelectedImageIndex = 5;

                tvwExchDomain.Nodes.Add(m_DomainNode);
                lblADExchDomainNameValue.Text = m_DomainNode.Text.ToString();
                // The domain name is also published through ObjectHolder so that other wizard
                // steps can read it.
                ObjectHolder.domainName = m_DomainNode.Text.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class adReader_DomainFound() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Used to get the appropiate "folder" container to which it should be added as a child.
        /// </summary>
        /// <param name="node">Parent node under which all the folder containers are present.</param>
        /// <param name="path">Path that contains all the path of mail-box.</param>
        /// <returns>Treenode that specifies the folder container.</returns>
        public TreeNode GetNodeFromPath(TreeNode node, string path)
        {
            // Depth-first search for the first node at or below node whose FullPath equals path,
            // compared case-insensitively. Callers build path from the domain node's text, so it
            // must include the root's name, for example "CORP.LOCAL\EAST". Returns null when
            // nothing matches or the search throws.
            TreeNode aNode = null;

            try
            {
                if (node.FullPath.ToUpper() == path.ToUpper()) return node;
                foreach (TreeNode tn in node.Nodes)
                {
                    if (tn.FullPath.ToUpper() == path.ToUpper()) return tn;
                    // Only nodes that have children are searched further; leaf nodes were already
                    // compared on the line above.
                    if (tn.Nodes.Count > 0)
                        aNode = GetNodeFromPath(tn, path);
                    if (aNode != null) return aNode;

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class GetNodeFromPath() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return null;
        }

        #endregion

        #region Events.

        private void btnLogOn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Executes the query on AD.
        /// </summary>
        private void executeOnDomainQuery()
        {
            // Runs a search for person users as a credential and connectivity probe, discarding
            // its result. Any exception shows an alert and skips serverQuery_New. The alert text
            // is chosen by whether the message contains "not operational".
            int iflagexecuteserverquery = 0;
            try
            {
                string strLDAP = null;
                strLDAP = "LDAP://" + m_strServerName;
                DirectoryEntry ex_domn_dirEntry = new DirectoryEntry(strLDAP, m_strExchUserName, m_strExchPwd, AuthenticationTypes.Secure);
                DirectorySearcher ex_domn_SearchEng = new DirectorySearcher(ex_domn_dirEntry);
                System.Windows.Forms.Application.DoEvents();
                ex_domn_SearchEng.Filter = "(&(objectClass=user)(objectcategory=person))";
                ex_domn_SearchEng.FindAll();
            }
            catch (Exception ex)
            {
                iflagexecuteserverquery = 1;
                m_objLogFile.Error("ExportToPstUsrCntrl class executeOnDomainQuery() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                if (ex.Message.Contains("not operational"))
                {
                    Util.ShowAlert("PrinoVex", MessageClass.strAppTitle, "Active directory machine is not operational,Please restart the exchange server service(Microsoft Exchange System Attendant)", Choice.OK, IconType.Information);
                }
                else
                {
                    MessageBox.Show("Unable to connect Active Directory, Please provide appropriate Credentials or check the Active Directory Server Name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            if (iflagexecuteserverquery == 0)
            {
                serverQuery_New();
            }
        }

        /// <summary>
        /// Executes the query on AD.
        /// </summary>
        private void serverQuery_New()
        {
            try
            {
                string strLDAP = "LDAP://";
                strLDAP = strLDAP + m_strFullDomainName + "/" + m_strUserFolderName + "," + m_strDCString;
                DirectoryEntry ex_serv_dirEntry = new DirectoryEntry(strLDAP, m_strExchUserName, m_strExchPwd);
                m_objLogFile.Debug(" ------- Get the User List Entry from the domain  ------");
                m_objLogFile.Debug("DomainName : " + m_strFullDomainName);

                foreach (DirectoryEntry userEntry in ex_serv_dirEntry.Children)
                {
                    try
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (userEntry.Properties["mail"].Value != null)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            TreeNode m_objSubNode = new TreeNode(userEntry.Properties["mailnickname"].Value.ToString());
                            m_objSubNode.SelectedImageIndex = 1;
                            m_objSubNode.ImageIndex = 1;
                            m_objRootNode.Nodes.Add(m_objSubNode);
                            m_objRootNode.ExpandAll();
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            m_objLogFile.Error("User Name::" + userEntry.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Accessing User Name::");
                        }

                        m_objLogFile.Error("ExportToPstUsrCntrl class serverQuery_New() (Inner): " + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }
                }
                serialize();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class serverQuery_New() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                // Only these three exact message texts produce an alert; any other failure is only
                // logged.
                if (ex.Message.ToString().Contains("An invalid dn syntax has been specified."))
                {
                    Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Invalid folder path.", Choice.OK, IconType.Information);
                    return;
                }

                if (ex.Message.Contains("The server is not operational."))
                {
                    Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "The server is not operational.", Choice.OK, IconType.Information);
                    return;
                }
                else
                    if (ex.Message.Contains("Logon failure: unknown user name or bad password."))
                    {
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Logon failure: unknown user name or bad password.", Choice.OK, IconType.Information);
                        return;
                    }
            }
        }

        /// <summary>
        /// Serialize the connection details into a file.
        /// </summary>
        private void serialize()
        {
            // Writes the server name, user name and domain name, without the password, as a
            // BinaryFormatter stream to the fixed file in the startup folder. The lock makes
            // concurrent calls on this instance write one at a time.
            try
            {
                System.Windows.Forms.Application.DoEvents();
                obj_wrtSrzStore = new Serialization();
                obj_wrtSrzStore.StrSrzServerName = this.m_strServerName;
                obj_wrtSrzStore.StrSrzUserName = this.m_strExchUserName;
                obj_wrtSrzStore.StrSrzDomainName = this.m_strFullDomainName;
                string strSerializeStoreLocation = System.Windows.Forms.Application.StartupPath + "\\" + strSrzFilename;
                lock (this)
                {
                    FileStream writer = new FileStream(strSerializeStoreLocation, FileMode.OpenOrCreate, FileAccess.Write);
                    BinaryFormatter w_iSerializer = new BinaryFormatter();
                    w_iSerializer.Serialize(writer, obj_wrtSrzStore);
                    writer.Close();
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class serialize() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike serverQuery_New, this runs a DirectorySearcher, whose default scope is the whole
        /// subtree, for person users. It adds a node for each one that has a mail value and
        /// disposes each entry and the searcher objects when done. Any failure shows a generic
        /// retry alert.
        /// </summary>
        private void executeOnServerQuery()
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();

                DirectoryEntry ex_domn_dirEntry = new DirectoryEntry("LDAP://" + m_strServerName, m_strExchUserName, m_strExchPwd, AuthenticationTypes.Secure);
                DirectorySearcher ex_domn_SearchEng = new DirectorySearcher(ex_domn_dirEntry);
                ex_domn_SearchEng.Filter = "(&(objectClass=user)(objectcategory=person))";
                SearchResultCollection allUsers = ex_domn_SearchEng.FindAll();

                System.Windows.Forms.Application.DoEvents();
                foreach (SearchResult resEnt in allUsers)
                {
                    DirectoryEntry userEntry = resEnt.GetDirectoryEntry();
                    if (userEntry.Properties["mail"].Value != null)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        TreeNode m_objSubNode = new TreeNode(userEntry.Properties["mailnickname"].Value.ToString());
                        m_objSubNode.SelectedImageIndex = 1;
                        m_objSubNode.ImageIndex = 1;
                        m_objRootNode.Nodes.Add(m_objSubNode);

                        m_objRootNode.ExpandAll();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    userEntry.Dispose();
                }
                allUsers.Dispose();
                ex_domn_SearchEng.Dispose();
                ex_domn_dirEntry.Dispose();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class executeOnServerQuery() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to connect, Please try again.", Choice.OK, IconType.Stop);
            }
        }

        /// <summary>
        /// Extracts the DC string based on thier respective domain names.
        /// </summary>
        private void createDCString(String FullDomainName, out String p_strDCString, out String p_strDomainDN)
        {
            // Splits a dotted domain name. For example, "corp.example.com" gives p_strDCString
            // "DC=corp,DC=example,DC=com" and p_strDomainDN "corp.example", because every
            // occurrence of "." plus the last label is removed. A single label "corp" gives
            // "DC=corp" and "corp". A null input leaves both outputs null.
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder DCString = new StringBuilder();

            try
            {
                System.Windows.Forms.Application.DoEvents();
                string[] arr = FullDomainName.Split('.');
                // Replace removes every occurrence, not only the trailing one. For example,
                // "a.com.b.com" gives "a.b".
                p_strDomainDN = FullDomainName.Replace("." + arr[arr.Length - 1].ToString(), "");
                foreach (string str in arr)
                {
                    DCString.Append("DC=" + str + ",");
                }
                p_strDCString = DCString.ToString();
                System.Windows.Forms.Application.DoEvents();
                p_strDCString = p_strDCString.TrimEnd(new char[] { ',' });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class createDCString() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                m_objLogFile.Debug("p_strDCString : " + p_strDCString);
            }
        }

        /// <summary>
        /// GetDomainList handles its own errors, so arrDomainLst always ends up as a list, which
        /// may be empty.
        /// </summary>
        private void accessActiveDir()
        {
            try
            {
                arrDomainLst = new ArrayList();
                System.Windows.Forms.Application.DoEvents();
                arrDomainLst = GetDomainList(m_strServerName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class accessActiveDir() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets all the domain names associated with the given Active Directory.
        /// </summary>
        /// <param name="p_strServerName">name of the server.</param>
        /// <returns>Arraylist of all the domain names in AD</returns>
        private ArrayList GetDomainList(string p_strServerName)
        {
            // Searches the given server for domain objects and collects every value of their name
            // attribute. On failure it alerts the user and returns whatever was collected before
            // the error, possibly an empty list.
            ArrayList arrAllDomainNames = new ArrayList();

            try
            {
                System.Windows.Forms.Application.DoEvents();
                DirectoryEntry adRootEntry = new DirectoryEntry("LDAP://" + p_strServerName, m_strExchUserName, m_strExchPwd);
                DirectorySearcher adSearcher = new DirectorySearcher(adRootEntry);
                adSearcher.Filter = "objectCategory=Domain";
                SearchResultCollection searchResCollection = adSearcher.FindAll();
                foreach (SearchResult searchResult in searchResCollection)
                {
                    ResultPropertyCollection resultProperties = searchResult.Properties;
                    foreach (Object domainObj in resultProperties["name"])
                    {
                        System.Windows.Forms.Application.DoEvents();
                        arrAllDomainNames.Add(domainObj.ToString());
                    }
                }
                m_objLogFile.Debug(" ------- Get the domainname ------");
            }
            catch (Exception ex)
            {
                Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to connect, Please try again.", Choice.OK, IconType.Stop);
                m_objLogFile.Error("ExportToPstUsrCntrl class GetDomainList() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

            return arrAllDomainNames;
        }

        /// <summary>
        /// Spins, pumping window messages, until ThreadPool.GetAvailableThreads reports exactly 4
        /// available worker threads. There is no timeout, so it returns only when that exact count
        /// is seen.
        /// </summary>
        public void checkThreadPool()
        {
            try
            {
                int availableWorkerThreads, minAvailableWorkerThreads, availablePortThreads;
                System.Threading.ThreadPool.GetAvailableThreads(out minAvailableWorkerThreads, out availablePortThreads);

                while (true)
                {
                    System.Threading.ThreadPool.GetAvailableThreads(out availableWorkerThreads, out availablePortThreads);
                    System.Windows.Forms.Application.DoEvents();
                    if (availableWorkerThreads == 4)
                    {
                        break;
                    }

                    if (minAvailableWorkerThreads > availableWorkerThreads)
                        minAvailableWorkerThreads = availableWorkerThreads;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class checkThreadPool() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds a PST file "&lt;mailbox&gt;.pst" in m_strPathToSave to the Redemption session, with
        /// the mailbox name as its display name. It then deletes each folder directly under the
        /// PST's IPM root, leaving the store with no top-level folders before anything is copied
        /// in.
        /// </summary>
        private void createPst(string p_strMailBoxName)
        {
            try
            {
                m_objDestinationStore = m_objRdoSession.Stores.AddPSTStore(System.IO.Path.Combine(m_strPathToSave, p_strMailBoxName + ".pst"), 1, p_strMailBoxName);
                System.Windows.Forms.Application.DoEvents();

                foreach (RDOFolder objSubFolder in m_objDestinationStore.IPMRootFolder.Folders)
                {
                    objSubFolder.Delete();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class createPst() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Keeps check states and arrMailBoxes consistent. Setting Checked in code raises
        /// AfterCheck again for that node, so cascades run partly through this handler and partly
        /// through recursiveCheck and recursiveUnCheck. Mailbox nodes are recognised by
        /// SelectedImageIndex 1, and that test comes before any Tag access because OU and container
        /// nodes have no Tag.
        /// </summary>
        private void tvwExchDomain_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (m_bIsDemoVersion == true)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (arrMailBoxes.Count > 4 && e.Node.Checked)
                    {
                        if (!m_bIsDemoAlertShown)
                        {
                            Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Demo version allows only 5 mailboxes to select.", Choice.OK, IconType.Stop);
                        }

                        m_bIsDemoAlertShown = true;
                        // Unchecking here re-enters this handler through the unchecked branch,
                        // which removes nothing because the node was never added.
                        e.Node.Checked = false;
                        return;
                    }
                }

                if (e.Node.Checked == false)
                {

                    // Unchecking a node clears its direct children and removes their entries here.
                    // Each child's own AfterCheck and recursiveUnCheck carry the change further
                    // down.
                    foreach (TreeNode objSubNode in e.Node.Nodes)
                    {
                        objSubNode.Checked = false;
                        if (objSubNode.Nodes.Count > 0)
                        {
                            recursiveUnCheck(objSubNode);
                        }

                        if (objSubNode.SelectedImageIndex == 1 && !string.IsNullOrEmpty(objSubNode.Tag.ToString()))
                        {
                            string logonDetails = getLogonDetailsByTreeNode(objSubNode.Tag.ToString(), objSubNode.Text);
                            if (arrMailBoxes.Contains(logonDetails))
                            {
                                arrMailBoxes.Remove(logonDetails);
                            }
                        }
                    }
                }
                else
                {
                    // The first root node, the domain, checks every child subtree itself and
                    // returns, so it is never added to arrMailBoxes.
                    if (e.Node.Text == this.tvwExchDomain.Nodes[0].Text)
                    {
                        if (e.Node.Checked)
                        {
                            foreach (TreeNode objSubNode in this.tvwExchDomain.Nodes[0].Nodes)
                            {
                                objSubNode.Checked = true;
                                recursiveCheck(objSubNode);
                            }
                        }
                        else
                        {
                            if (e.Node.Checked == false)
                            {
                                foreach (TreeNode objSubNode in this.tvwExchDomain.Nodes[0].Nodes)
                                {
                                    objSubNode.Checked = false;
                                    recursiveUnCheck(objSubNode);

                                    if (objSubNode.SelectedImageIndex == 1 && !string.IsNullOrEmpty(objSubNode.Tag.ToString()))
                                    {
                                        string logonDetails = getLogonDetailsByTreeNode(objSubNode.Tag.ToString(), objSubNode.Text);
                                        if (arrMailBoxes.Contains(logonDetails))
                                        {
                                            arrMailBoxes.Remove(logonDetails);
                                        }
                                    }
                                }
                            }
                        }
                        return;
                    }
                    else
                    {
                        // An OU or container checks its children only while no demo alert has
                        // fired in this click. Each child's AfterCheck then adds it if it is a
                        // mailbox.
                        foreach (TreeNode objSubNode in e.Node.Nodes)
                        {
                            if (!m_bIsDemoAlertShown)
                            {
                                objSubNode.Checked = true;
                                if (objSubNode.Nodes.Count > 0)
                                {
                                    recursiveCheck(objSubNode);
                                }
                            }
                        }
                    }
                }

                // Adds the mailbox entry for the node itself. For example, Tag
                // "/o=Org/cn=ann;EX01" and text "ANN" give "/o=Org/cn=ann;EX01;ANN".
                if (e.Node.Checked && e.Node.SelectedImageIndex == 1 && !string.IsNullOrEmpty(e.Node.Tag.ToString()))
                {
                    string logonDetails = getLogonDetailsByTreeNode(e.Node.Tag.ToString(), e.Node.Text);
                    if (!arrMailBoxes.Contains(logonDetails))
                    {
                        arrMailBoxes.Add(logonDetails);
                    }
                }

                if (e.Node.Checked == false && e.Node.SelectedImageIndex == 1 && !string.IsNullOrEmpty(e.Node.Tag.ToString()))
                {
                    string logonDetails = getLogonDetailsByTreeNode(e.Node.Tag.ToString(), e.Node.Text);

                    if (arrMailBoxes.Contains(logonDetails))
                    {
                        arrMailBoxes.Remove(logonDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class tvwExchDomain_AfterCheck() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets the user SMTP address based on the treenode.
        /// </summary>
        /// <param name="tag">Primary SMTP address.</param>
        /// <param name="text">User Name.</param>
        /// <returns>SMTP address as well as user name.</returns>
        private string getLogonDetailsByTreeNode(string tag, string text)
        {
            string logonDetails = null;
            try
            {
                logonDetails = tag + ";" + text;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class getLogonDetailsByTreeNode() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

            return logonDetails;
        }

        /// <summary>
        /// Perform checks on child nodes recursively.
        /// </summary>
        /// <param name="p_objSubNode">Selected node.</param>
        private void recursiveCheck(TreeNode p_objSubNode)
        {
            // Marks the node and its direct children checked. Each assignment raises
            // tvwExchDomain_AfterCheck, which adds mailbox nodes to arrMailBoxes and checks the
            // children of non-root nodes in turn.
            try
            {
                p_objSubNode.Checked = true;
                foreach (TreeNode objSubNode in p_objSubNode.Nodes)
                {
                    objSubNode.Checked = true;
                    if (objSubNode.Nodes.Count > 0)
                    {
                        recursiveCheck(objSubNode.Nodes[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class recursiveCheck() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        ///  Perform unckeck on child nodes recursively.
        /// </summary>
        /// <param name="p_objSubNode">Selected node.</param>
        private void recursiveUnCheck(TreeNode p_objSubNode)
        {
            // Unchecks the node and its direct children and removes the mailbox entry of each one
            // it touches. Each assignment also raises tvwExchDomain_AfterCheck for that node.
            try
            {
                p_objSubNode.Checked = false;
                if (p_objSubNode.SelectedImageIndex == 1 && !string.IsNullOrEmpty(p_objSubNode.Tag.ToString()))
                {
                    string logonDetails = getLogonDetailsByTreeNode(p_objSubNode.Tag.ToString(), p_objSubNode.Text);
                    if (arrMailBoxes.Contains(logonDetails))
                    {
                        arrMailBoxes.Remove(logonDetails);
                    }
                }

                foreach (TreeNode objSubNode in p_objSubNode.Nodes)
                {
                    objSubNode.Checked = false;
                    if (objSubNode.SelectedImageIndex == 1 && !string.IsNullOrEmpty(objSubNode.Tag.ToString()))
                    {
                        string logonDetails = getLogonDetailsByTreeNode(objSubNode.Tag.ToString(), objSubNode.Text);
                        if (arrMailBoxes.Contains(logonDetails))
                        {
                            arrMailBoxes.Remove(logonDetails);
                        }
                    }

                    if (objSubNode.Nodes.Count > 0)
                    {
                        recursiveUnCheck(objSubNode.Nodes[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class recursiveUnCheck() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Used to check on which node the cursor is moving.
        /// </summary>
        /// <param name="sender">Actual tree node select event.</param>
        /// <param name="e">All extra parameters passed along with the event.</param>
        private void tvwExchDomain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Event kept empty on purpouse;
        }

        /// <summary>
        /// Add the rows to grid view for the first time.
        /// </summary>
        /// <param name="strMailBoxName">Name of the mail box.</param>
        private void addInitialRow(string strMailBoxName)
        {
            // Adds one row to the status report's current grid: the mailbox name followed by six
            // pending images, one per column after the name.
            try
            {
                this.m_objStatusReport.grdvwCurrent.Rows.Add(new
                          object[] { strMailBoxName,
                                               Resources.pending,
                                               Resources.pending,
                                               Resources.pending,
                                               Resources.pending,
                                               Resources.pending,
                                               Resources.pending});
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Enables Parent form.
        /// </summary>
        private void enableParentForm()
        {
            try
            {
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class enableParentForm() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Enables ok button in frmStatusReport.
        /// </summary>
        private void enableStatusOkBtn()
        {
            try
            {
                // Also sets the status strip text to the completed message.
                m_objStatusReport.btnOk.Enabled = true;
                m_objStatusReport.toolStripStatusLabel1.Text = "Completed Successfully.";
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class enableStatusOkBtn() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Checks the progress in the frmStatusReport datagrid.
        /// </summary>
        /// <returns>Number of rows in the datagrid.</returns>
        private int checkDataGridStatus()
        {
            // Returns 0 when the status report or its grid cannot be read, the same value as an
            // empty grid.
            int count = 0;
            try
            {
                count = m_objStatusReport.grdvwCurrent.Rows.Count;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class checkDataGridStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

            return count;
        }
        /// <summary>
        /// Add rows to final grid report displaying what has been done.
        /// </summary>
        private void addErrorRowsToFinalGridView()
        {
            // Copies each row still in the current grid into the completed grid, with "Error" in
            // all six status columns, then empties the current grid. Rows still pending at that
            // point are therefore reported as failed.
            try
            {
                foreach (DataGridViewRow dr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    m_objStatusReport.grdvwComplete.Rows.Add(new
                                object[]
                           {
                               dr.Cells[0].Value.ToString(),
                               "Error",
                               "Error",
                               "Error",
                               "Error",
                               "Error",
                               "Error"
                           });
                }

                m_objStatusReport.grdvwCurrent.Rows.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class addErrorRowsToFinalGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        private void makeLabelsVisible()
        {
        }

        #endregion
        #region contextMenu
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.Close();
        }

        /// <summary>
        /// Moves to the date filter step with the current selection. Toolbar navigation is disabled
        /// first, and re-enabled only when nothing is selected and the page stays.
        /// </summary>
        public void btn_Next_Click(object sender, EventArgs e)
        {
            try
            {
                this.m_objMainForm.homeToolStripButton.Enabled = false;
                this.m_objMainForm.toolStrpMigrationBtn.Enabled = false;
                this.m_objMainForm.viewLogToolStripMenuItem.Enabled = false;

                if (this.arrMailBoxes.Count == 0)
                {
                    this.m_objMainForm.homeToolStripButton.Enabled = true;
                    this.m_objMainForm.toolStrpMigrationBtn.Enabled = true;
                    this.m_objMainForm.viewLogToolStripMenuItem.Enabled = true;
                    Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please select the mailboxes to proceed further.", Choice.OK, IconType.Stop);
                    return;
                }

                // The whole main panel is cleared before the next step control is added.
                this.m_objMainForm.mainPanel.Controls.Clear();

                // With m_flagDateFilter 0, a new UsrCntl_DateFilter is built with the current
                // arrMailBoxes and server name. Otherwise the existing instance, built with its
                // own earlier arguments, is shown again.
                if (m_objMainForm.m_flagDateFilter == 0)
                {
                    m_objMainForm.m_DatefilterUC = new UsrCntl_DateFilter(this.arrMailBoxes, m_objMainForm, m_bIsDemoVersion, m_strServerName);
                    m_objMainForm.m_DatefilterUC.Dock = DockStyle.Fill;
                    m_objMainForm.mainPanel.Controls.Add(m_objMainForm.m_DatefilterUC);
                    System.Windows.Forms.Application.DoEvents();
                }
                else
                {
                    m_objMainForm.m_DatefilterUC.Dock = DockStyle.Fill;
                    m_objMainForm.mainPanel.Controls.Add(m_objMainForm.m_DatefilterUC);
                    m_objMainForm.m_flagDateFilter = 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class btn_Next_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Replaces this page with a new MigrationOptionUsrControl built with the same main form
        /// and demo flag.
        /// </summary>
        private void btn_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                m_objMainForm.mainPanel.Controls.Clear();
                PrinoVex.ExportImportMigration.MigrationOptionUsrControl objhome = new PrinoVex.ExportImportMigration.MigrationOptionUsrControl(this.m_objMainForm, this.m_bIsDemoVersion);
                objhome.Dock = DockStyle.Fill;
                m_objMainForm.mainPanel.Controls.Add(objhome);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class btn_Previous_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        private void tvwExchDomain_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                    return;

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class tvwExchDomain_MouseClick() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Close the ToolTipForm from thread safe manner.
        /// </summary>
        private void closeToolTipForm()
        {
            // When called from a thread other than the one that owns the ToolTipForm, the call is
            // marshalled onto that form's thread with Invoke.
            try
            {
                if (this.m_ToolTipFrm.InvokeRequired)
                {
                    this.m_ToolTipFrm.Invoke(new CloseToolTipForm(closeToolTipForm));
                }

                if (m_ToolTipFrm != null)
                {
                    m_ToolTipFrm.Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class closeToolTipForm() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Logon to mailbox and calculate itemcount.
        /// </summary>
        private void logonAndCalculateItemCountInExchange(object info)
        {
            // Worker-thread body started by contextMenuForADTreeView_Click with a
            // ThreadDataForLogon. It logs on to one mailbox, sums item counts over every
            // non-public-folder store into the m_exch counters, and reports failures through
            // m_exceptionOnToolTipForm. The session is logged off in the finally block.
            RDOSession objThreadRDOSession = null;

            try
            {
                RDOStore objStore = null;
                ThreadDataForLogon objTemp = (ThreadDataForLogon)info;
                string tag = objTemp.legacyExc;
                string text = objTemp.servName;
                string mailName = objTemp.userName;
                // Looks up the SMTP address by treating the node text as a sAMAccountName. The
                // result is null when no account matches, for example when the node was named from
                // displayName.
                String mailAddress = getUserSMTPAddress(mailName);

                if (!string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(mailName))
                {
                    try
                    {
                        m_exchMailCnt = 0;
                        m_exchCalendarCnt = 0;
                        m_exchContactCnt = 0;
                        m_exchJournalCnt = 0;
                        m_exchTaskCnt = 0;
                        m_exchNotesCnt = 0;
                        int storeCount;

                        try
                        {
                            objThreadRDOSession = new RDOSession();

                            // First tries a direct Exchange mailbox logon to the server from the
                            // node Tag. Reading ExchangeMailboxServerName verifies that logon. If
                            // it fails, the code falls back to a hosted logon over RPC over HTTP
                            // with the SMTP address and an empty password.
                            objThreadRDOSession.LogonExchangeMailbox(mailName, text);

                            try
                            {
                                string serverN = objThreadRDOSession.ExchangeMailboxServerName;
                            }
                            catch (Exception)
                            {
                                objThreadRDOSession.Logoff();
                                objThreadRDOSession = new RDOSession();
                                objThreadRDOSession.ExchangeConnectionProperties.UseROH = true;
                                objThreadRDOSession.LogonHostedExchangeMailbox(mailAddress, mailName, "");
                            }
                        }
                        catch (Exception)
                        {
                            objThreadRDOSession = new RDOSession();
                            objThreadRDOSession.ExchangeConnectionProperties.UseROH = true;
                            objThreadRDOSession.LogonHostedExchangeMailbox(mailAddress, mailName, "");
                            bool bflgLogon = objThreadRDOSession.LoggedOn;
                        }

                        storeCount = objThreadRDOSession.Stores.Count;
                        // Stores are indexed from 1 to Count, as this collection is indexed here,
                        // so a loop starting at 0 would not match.
                        for (int x = 1; x <= storeCount; x++)
                        {
                            try
                            {
                                objStore = objThreadRDOSession.Stores[x];
                                // Public folder stores are skipped. Items directly in the root
                                // folder count as mail, and each top-level folder is then walked
                                // recursively by type.
                                if (objStore.StoreKind != TxStoreKind.skPublicFolders)
                                {
                                    int iFolderCount = objStore.IPMRootFolder.Folders.Count;
                                    m_exchMailCnt = m_exchMailCnt + objStore.IPMRootFolder.Items.Count;

                                    for (int i = 1; i <= iFolderCount; i++)
                                    {
                                        try
                                        {
                                            RDOFolder tmpObjInFolder = objStore.IPMRootFolder.Folders[i];
                                            if (tmpObjInFolder != null)
                                            {
                                                calculateItemCountInExchange(tmpObjInFolder);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.Error("ExportToPstUsrCntrl Class logonAndCalculateItemCountInExchange() For Loop for Folders Iteration: " + ex.Message);
                                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                        }
                                    }
                                }
                            }
                            catch (System.Runtime.InteropServices.COMException ex)
                            {
                                m_exceptionOnToolTipForm = 1;
                                m_objLogFile.Error("ExportToPstUsrCntrl Class logonAndCalculateItemCountInExchange() For Loop for stores Iteration: " + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("ExportToPstUsrCntrl Class logonAndCalculateItemCountInExchange() For Loop for stores Iteration: " + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_exceptionOnToolTipForm = 2;
                        m_objLogFile.Error("ExportToPstUsrCntrl class logonAndCalculateItemCountInExchange() : " + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }
                    finally
                    {
                        try
                        {
                            // If the session was never created, this throws and the catch below
                            // logs it.
                            if (objThreadRDOSession.LoggedOn)
                            {
                                objThreadRDOSession.Logoff();
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("ExportToPstUsrCntrl class logonAndCalculateItemCountInExchange() : Inside finally block" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class logonAndCalculateItemCountInExchange() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Get the user primary SMTP address
        /// </summary>
        private string getUserSMTPAddress(string p_SamAccountName)
        {
            // Binds to rootDSE to read the default naming context of the current domain, then
            // searches the whole subtree for a user with the given sAMAccountName. It returns that
            // user's mail value, or null when no match or no mail value exists, because FindOne
            // returns null and the resulting exception is caught and logged.
            String mailID = null;
            string strdefNamingContext = null;
            try
            {
                DirectoryEntry objRootDSE = new DirectoryEntry("LDAP://rootDSE");
                if (objRootDSE != null)
                {
                    if (objRootDSE.Properties["defaultNamingContext"].Value != null)
                    {
                        strdefNamingContext = objRootDSE.Properties["defaultNamingContext"].Value.ToString();

                        if (!string.IsNullOrEmpty(strdefNamingContext))
                        {
                            objRootDSE = new DirectoryEntry("LDAP://" + strdefNamingContext);

                            if (objRootDSE != null)
                            {

                                // The account name is escaped before it goes into the filter, so
                                // characters such as '*' or ')' match literally instead of
                                // changing the query.
                                DirectorySearcher objSearcher = new DirectorySearcher(objRootDSE, "(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(p_SamAccountName) + "))", null, SearchScope.Subtree);
                                SearchResult objSearchRes = objSearcher.FindOne();
                                DirectoryEntry objUsers = objSearchRes.GetDirectoryEntry();
                                mailID = objUsers.Properties["mail"].Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.StackTrace);
            }
            return mailID;
        }

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP search filter.
        /// </summary>
        private static string escapeLdapFilterValue(string value)
        {
            // Replaces each filter metacharacter with a backslash and its two-digit hex code. For
            // example, "a*(b)" becomes "a\2a\28b\29". Each input character is handled once, so the
            // backslashes added here are not escaped again. Null input returns null.
            if (value == null)
            {
                return null;
            }

            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Show the no. of items in users inbox, calendars, contacts etc.
        /// </summary>
        /// <param name="sender">Context menu item.</param>
        /// <param name="e">All the event parameters.</param>
        private void contextMenuForADTreeView_Click(object sender, EventArgs e)
        {
            // Acts only when the selected node is a mailbox (image index 1) whose Tag splits into
            // exactly two parts, the legacy DN and then the server. The count runs on a new
            // thread, but Join blocks the UI thread until it ends, and only then are the shared
            // counters and flag read.
            try
            {
                if (tvwExchDomain.SelectedNode != null)
                {
                    if (tvwExchDomain.SelectedNode.SelectedImageIndex == 1)
                    {
                        ChangeCursor x = new ChangeCursor(changeCursor);
                        this.Invoke(x, new object[] { true });
                        string[] user = null;
                        if (tvwExchDomain.SelectedNode.Tag != null)
                        {
                            user = tvwExchDomain.SelectedNode.Tag.ToString().Split(new char[] { ';' });
                            if (user != null && user.Length == 2)
                            {
                                // The flag is cleared before each run, because the worker only
                                // ever sets it to a failure value.
                                m_exceptionOnToolTipForm = 0;

                                //===> Thread For Rdo Logon
                                ThreadDataForLogon tmp = new ThreadDataForLogon(user[1].ToString(), user[0].ToString(), tvwExchDomain.SelectedNode.Text);
                                Thread t1 = new Thread(logonAndCalculateItemCountInExchange);
                                // The thread is started only when tmp exists. Join on a thread
                                // that never started would throw, and the catch below would log
                                // that.
                                if (tmp != null)
                                    t1.Start(tmp);
                                t1.Join();

                                ChangeCursor y = new ChangeCursor(changeCursor);
                                this.Invoke(y, new object[] { false });
                                int checkException = m_exceptionOnToolTipForm;

                                // Flag 1 shows a permission alert and flag 2 an alert naming the
                                // server from the Tag. Flag 0 shows the counts dialog modally; any
                                // other value shows nothing.
                                switch (checkException)
                                {
                                    case 1:
                                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "You do not have neccessary permission to view the mailbox of user " + tvwExchDomain.SelectedNode.Text.ToUpper() + ".", Choice.OK, IconType.Stop);
                                        break;
                                    case 2:
                                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to contact " + user[1].ToString() + " for the mailbox " + tvwExchDomain.SelectedNode.Text.ToUpper() + ".", Choice.OK, IconType.Stop);
                                        break;
                                    case 0://Normal Behaviour
                                        m_ToolTipFrm = new ToolTipForm();
                                        m_ToolTipFrm.lblHeader.Text = tvwExchDomain.SelectedNode.Text.ToUpper();
                                        m_ToolTipFrm.lblMailsCnt.Text = ":    " + m_exchMailCnt;
                                        m_ToolTipFrm.lblCalendarsCnt.Text = ":    " + m_exchCalendarCnt;
                                        m_ToolTipFrm.lblContactsCnt.Text = ":    " + m_exchContactCnt;
                                        m_ToolTipFrm.lblJournalsCnt.Text = ":    " + m_exchJournalCnt;
                                        m_ToolTipFrm.lblTaskCnt.Text = ":    " + m_exchTaskCnt;
                                        m_ToolTipFrm.lblNotesCnt.Text = ":    " + m_exchNotesCnt;
                                        m_ToolTipFrm.ShowDialog();
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl class contextMenuForADTreeView_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Calculates the each folder item count.
        /// </summary>
        /// <param name="objFolder">Current folder object.</param>
        private void calculateItemCountInExchange(RDOFolder objFolder)
        {
            // Adds the folder's item count to one counter chosen by DefaultItemType; other types
            // add nothing. It then recurses into every subfolder, so nested folders count toward
            // the same totals. For example, a mail folder with 10 items and a mail subfolder with
            // 3 add 13 to m_exchMailCnt.
            try
            {
                switch (objFolder.DefaultItemType)
                {
                    case 0://For Mails
                        m_exchMailCnt = m_exchMailCnt + objFolder.Items.Count;
                        break;
                    case 2://For Contacts
                        m_exchContactCnt = m_exchContactCnt + objFolder.Items.Count;
                        break;
                    case 1://For Calendar
                        m_exchCalendarCnt = m_exchCalendarCnt + objFolder.Items.Count;
                        break;
                    case 4://For Journals
                        m_exchJournalCnt = m_exchJournalCnt + objFolder.Items.Count;
                        break;
                    case 3://For Tasks
                        m_exchTaskCnt = m_exchTaskCnt + objFolder.Items.Count;
                        break;
                    case 5://For Notes
                        m_exchNotesCnt = m_exchNotesCnt + objFolder.Items.Count;
                        break;

                }

                if (objFolder.Folders.Count > 0)
                {
                    int iFolderCount = objFolder.Folders.Count;
                    RDOFolder objInnrFolder = null;

                    // Subfolders are indexed from 1 to Count. A failure in one subfolder is logged
                    // and the loop goes on to the next.
                    for (int i = 1; i <= iFolderCount; i++)
                    {
                        try
                        {
                            objInnrFolder = objFolder.Folders[i];
                            if (objInnrFolder != null)
                            {
                                calculateItemCountInExchange(objInnrFolder);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("ExportToPstUsrCntrl Class calculateItemCountInExchange() For Loop for stores Iteration: " + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl Class calculateItemCountInExchange() switch for folder Default Item Type: " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        #endregion
        #endregion

        private void tvwExchDomain_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Clears the demo alert flag so that the next check can alert again. It also
                // selects the node under the pointer, because a right-click does not change the
                // TreeView selection by itself and the View menu acts on SelectedNode.
                m_bIsDemoAlertShown = false;
                tvwExchDomain.SelectedNode = tvwExchDomain.GetNodeAt(e.X, e.Y);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPstUsrCntrl Class tvwExchDomain_MouseDown() switch for folder Default Item Type: " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Disposes the designer components container, which holds the image list and context menu,
        /// before the base control cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the page. The tree has check boxes, uses appImages and the View
        /// context menu, and has its check, select and mouse handlers wired here. The image keys
        /// define the node kinds used in code: 0 Folder for OUs, 1 Person for mailboxes, 3 Folder2
        /// for the Users container, and 5 domain for the root.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToPstUsrCntrl));
            this.tvwExchDomain = new System.Windows.Forms.TreeView();
            this.contextMenuForADTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appImages = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanelOut = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.lblStatusBarForInformation = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanelForTreeAndDetailsExplorer = new System.Windows.Forms.TableLayoutPanel();
            this.panelForExchangeAndADDetails = new System.Windows.Forms.Panel();
            this.panelForHeaderInformation = new System.Windows.Forms.Panel();
            this.lblADExchHeader = new System.Windows.Forms.Label();
            this.lblADExchActiveDirectoryNameValue = new System.Windows.Forms.Label();
            this.lblADExchActiveDirectoryName = new System.Windows.Forms.Label();
            this.lblADExchExchangeServerNameValue = new System.Windows.Forms.Label();
            this.lblADExchExchangeServerName = new System.Windows.Forms.Label();
            this.lblADExchDomainNameValue = new System.Windows.Forms.Label();
            this.lblADExchDomainName = new System.Windows.Forms.Label();
            this.folderBrowserdlg = new System.Windows.Forms.FolderBrowserDialog();
            this.contextMenuForADTreeView.SuspendLayout();
            this.tableLayoutPanelOut.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.tableLayoutPanelForTreeAndDetailsExplorer.SuspendLayout();
            this.panelForExchangeAndADDetails.SuspendLayout();
            this.panelForHeaderInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvwExchDomain
            // 
            this.tvwExchDomain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvwExchDomain.CheckBoxes = true;
            this.tvwExchDomain.ContextMenuStrip = this.contextMenuForADTreeView;
            this.tvwExchDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwExchDomain.HideSelection = false;
            this.tvwExchDomain.ImageIndex = 0;
            this.tvwExchDomain.ImageList = this.appImages;
            this.tvwExchDomain.Indent = 22;
            this.tvwExchDomain.ItemHeight = 18;
            this.tvwExchDomain.Location = new System.Drawing.Point(1, 1);
            this.tvwExchDomain.Margin = new System.Windows.Forms.Padding(0);
            this.tvwExchDomain.Name = "tvwExchDomain";
            this.tvwExchDomain.SelectedImageIndex = 0;
            this.tvwExchDomain.ShowNodeToolTips = true;
            this.tvwExchDomain.Size = new System.Drawing.Size(542, 388);
            this.tvwExchDomain.TabIndex = 0;
            this.tvwExchDomain.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwExchDomain_AfterCheck);
            this.tvwExchDomain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvwExchDomain_MouseClick);
            this.tvwExchDomain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwExchDomain_AfterSelect);
            this.tvwExchDomain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwExchDomain_MouseDown);
            // 
            // contextMenuForADTreeView
            // 
            this.contextMenuForADTreeView.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuForADTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem});
            this.contextMenuForADTreeView.Name = "contextMenuForADTreeView";
            this.contextMenuForADTreeView.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMenuForADTreeView.Size = new System.Drawing.Size(105, 26);
            this.contextMenuForADTreeView.Click += new System.EventHandler(this.contextMenuForADTreeView_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Image = Resources.m_about;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // appImages
            // 
            this.appImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("appImages.ImageStream")));
            this.appImages.TransparentColor = System.Drawing.Color.Transparent;
            this.appImages.Images.SetKeyName(0, "Folder.ico");
            this.appImages.Images.SetKeyName(1, "Person.ico");
            this.appImages.Images.SetKeyName(2, "Preview File.ico");
            this.appImages.Images.SetKeyName(3, "Folder2.ico");
            this.appImages.Images.SetKeyName(4, "Inbox.ico");
            this.appImages.Images.SetKeyName(5, "domain.ico");
            // 
            // tableLayoutPanelOut
            // 
            this.tableLayoutPanelOut.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelOut.ColumnCount = 1;
            this.tableLayoutPanelOut.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelOut.Controls.Add(this.pnlAction, 0, 2);
            this.tableLayoutPanelOut.Controls.Add(this.topPanel, 0, 0);
            this.tableLayoutPanelOut.Controls.Add(this.tableLayoutPanelForTreeAndDetailsExplorer, 0, 1);
            this.tableLayoutPanelOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelOut.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelOut.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelOut.Name = "tableLayoutPanelOut";
            this.tableLayoutPanelOut.RowCount = 2;
            this.tableLayoutPanelOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.07601F));
            this.tableLayoutPanelOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 91.92399F));
            this.tableLayoutPanelOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelOut.Size = new System.Drawing.Size(796, 475);
            this.tableLayoutPanelOut.TabIndex = 0;
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.Color.Transparent;
            this.pnlAction.BackgroundImage = Resources.back3;
            this.pnlAction.Controls.Add(this.lblStatusBarForInformation);
            this.pnlAction.Controls.Add(this.btn_Cancel);
            this.pnlAction.Controls.Add(this.btn_Next);
            this.pnlAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAction.Location = new System.Drawing.Point(0, 424);
            this.pnlAction.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(796, 51);
            this.pnlAction.TabIndex = 5;
            // 
            // lblStatusBarForInformation
            // 
            this.lblStatusBarForInformation.AutoSize = true;
            this.lblStatusBarForInformation.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusBarForInformation.ForeColor = System.Drawing.Color.White;
            this.lblStatusBarForInformation.Location = new System.Drawing.Point(16, 19);
            this.lblStatusBarForInformation.Name = "lblStatusBarForInformation";
            this.lblStatusBarForInformation.Size = new System.Drawing.Size(398, 13);
            this.lblStatusBarForInformation.TabIndex = 5;
            this.lblStatusBarForInformation.Text = "Note : Right click the username  to view the mailbox details.";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.White;
            this.btn_Cancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Cancel.Location = new System.Drawing.Point(673, 11);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(116, 36);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.BackColor = System.Drawing.Color.White;
            this.btn_Next.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Next.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Next.Location = new System.Drawing.Point(552, 11);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(116, 36);
            this.btn_Next.TabIndex = 3;
            this.btn_Next.Text = "Next >>";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // topPanel
            // 
            this.topPanel.BackgroundImage = Resources.sectionheader;
            this.topPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(796, 34);
            this.topPanel.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(211, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Step 1: Active Directory Details";
            // 
            // tableLayoutPanelForTreeAndDetailsExplorer
            // 
            this.tableLayoutPanelForTreeAndDetailsExplorer.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanelForTreeAndDetailsExplorer.ColumnCount = 2;
            this.tableLayoutPanelForTreeAndDetailsExplorer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.46734F));
            this.tableLayoutPanelForTreeAndDetailsExplorer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.53266F));
            this.tableLayoutPanelForTreeAndDetailsExplorer.Controls.Add(this.tvwExchDomain, 0, 0);
            this.tableLayoutPanelForTreeAndDetailsExplorer.Controls.Add(this.panelForExchangeAndADDetails, 1, 0);
            this.tableLayoutPanelForTreeAndDetailsExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelForTreeAndDetailsExplorer.Location = new System.Drawing.Point(0, 34);
            this.tableLayoutPanelForTreeAndDetailsExplorer.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelForTreeAndDetailsExplorer.Name = "tableLayoutPanelForTreeAndDetailsExplorer";
            this.tableLayoutPanelForTreeAndDetailsExplorer.RowCount = 1;
            this.tableLayoutPanelForTreeAndDetailsExplorer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelForTreeAndDetailsExplorer.Size = new System.Drawing.Size(796, 390);
            this.tableLayoutPanelForTreeAndDetailsExplorer.TabIndex = 7;
            // 
            // panelForExchangeAndADDetails
            // 
            this.panelForExchangeAndADDetails.BackColor = System.Drawing.Color.Transparent;
            this.panelForExchangeAndADDetails.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelForExchangeAndADDetails.Controls.Add(this.panelForHeaderInformation);
            this.panelForExchangeAndADDetails.Controls.Add(this.lblADExchActiveDirectoryNameValue);
            this.panelForExchangeAndADDetails.Controls.Add(this.lblADExchActiveDirectoryName);
            this.panelForExchangeAndADDetails.Controls.Add(this.lblADExchExchangeServerNameValue);
            this.panelForExchangeAndADDetails.Controls.Add(this.lblADExchExchangeServerName);
            this.panelForExchangeAndADDetails.Controls.Add(this.lblADExchDomainNameValue);
            this.panelForExchangeAndADDetails.Controls.Add(this.lblADExchDomainName);
            this.panelForExchangeAndADDetails.Location = new System.Drawing.Point(544, 1);
            this.panelForExchangeAndADDetails.Margin = new System.Windows.Forms.Padding(0);
            this.panelForExchangeAndADDetails.Name = "panelForExchangeAndADDetails";
            this.panelForExchangeAndADDetails.Size = new System.Drawing.Size(251, 388);
            this.panelForExchangeAndADDetails.TabIndex = 1;
            // 
            // panelForHeaderInformation
            // 
            this.panelForHeaderInformation.BackColor = System.Drawing.Color.SteelBlue;
            this.panelForHeaderInformation.Controls.Add(this.lblADExchHeader);
            this.panelForHeaderInformation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelForHeaderInformation.Location = new System.Drawing.Point(0, 0);
            this.panelForHeaderInformation.Margin = new System.Windows.Forms.Padding(0);
            this.panelForHeaderInformation.Name = "panelForHeaderInformation";
            this.panelForHeaderInformation.Size = new System.Drawing.Size(251, 26);
            this.panelForHeaderInformation.TabIndex = 7;
            // 
            // lblADExchHeader
            // 
            this.lblADExchHeader.AutoSize = true;
            this.lblADExchHeader.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblADExchHeader.ForeColor = System.Drawing.Color.White;
            this.lblADExchHeader.Location = new System.Drawing.Point(3, 5);
            this.lblADExchHeader.Name = "lblADExchHeader";
            this.lblADExchHeader.Size = new System.Drawing.Size(94, 16);
            this.lblADExchHeader.TabIndex = 0;
            this.lblADExchHeader.Text = "Information";
            // 
            // lblADExchActiveDirectoryNameValue
            // 
            this.lblADExchActiveDirectoryNameValue.AutoSize = true;
            this.lblADExchActiveDirectoryNameValue.Location = new System.Drawing.Point(5, 117);
            this.lblADExchActiveDirectoryNameValue.Name = "lblADExchActiveDirectoryNameValue";
            this.lblADExchActiveDirectoryNameValue.Size = new System.Drawing.Size(61, 13);
            this.lblADExchActiveDirectoryNameValue.TabIndex = 6;
            this.lblADExchActiveDirectoryNameValue.Text = "######";
            this.lblADExchActiveDirectoryNameValue.Visible = false;
            // 
            // lblADExchActiveDirectoryName
            // 
            this.lblADExchActiveDirectoryName.AutoSize = true;
            this.lblADExchActiveDirectoryName.BackColor = System.Drawing.Color.Transparent;
            this.lblADExchActiveDirectoryName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblADExchActiveDirectoryName.Location = new System.Drawing.Point(5, 101);
            this.lblADExchActiveDirectoryName.Name = "lblADExchActiveDirectoryName";
            this.lblADExchActiveDirectoryName.Size = new System.Drawing.Size(154, 13);
            this.lblADExchActiveDirectoryName.TabIndex = 5;
            this.lblADExchActiveDirectoryName.Text = "Active Directory Name";
            this.lblADExchActiveDirectoryName.Visible = false;
            // 
            // lblADExchExchangeServerNameValue
            // 
            this.lblADExchExchangeServerNameValue.AutoSize = true;
            this.lblADExchExchangeServerNameValue.Location = new System.Drawing.Point(6, 176);
            this.lblADExchExchangeServerNameValue.Name = "lblADExchExchangeServerNameValue";
            this.lblADExchExchangeServerNameValue.Size = new System.Drawing.Size(61, 13);
            this.lblADExchExchangeServerNameValue.TabIndex = 4;
            this.lblADExchExchangeServerNameValue.Text = "######";
            // 
            // lblADExchExchangeServerName
            // 
            this.lblADExchExchangeServerName.AutoSize = true;
            this.lblADExchExchangeServerName.BackColor = System.Drawing.Color.Transparent;
            this.lblADExchExchangeServerName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblADExchExchangeServerName.Location = new System.Drawing.Point(5, 158);
            this.lblADExchExchangeServerName.Name = "lblADExchExchangeServerName";
            this.lblADExchExchangeServerName.Size = new System.Drawing.Size(178, 13);
            this.lblADExchExchangeServerName.TabIndex = 3;
            this.lblADExchExchangeServerName.Text = "Exchange Server Name(s)";
            // 
            // lblADExchDomainNameValue
            // 
            this.lblADExchDomainNameValue.AutoSize = true;
            this.lblADExchDomainNameValue.Location = new System.Drawing.Point(5, 52);
            this.lblADExchDomainNameValue.Name = "lblADExchDomainNameValue";
            this.lblADExchDomainNameValue.Size = new System.Drawing.Size(61, 13);
            this.lblADExchDomainNameValue.TabIndex = 2;
            this.lblADExchDomainNameValue.Text = "######";
            // 
            // lblADExchDomainName
            // 
            this.lblADExchDomainName.AutoSize = true;
            this.lblADExchDomainName.BackColor = System.Drawing.Color.Transparent;
            this.lblADExchDomainName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblADExchDomainName.Location = new System.Drawing.Point(5, 37);
            this.lblADExchDomainName.Name = "lblADExchDomainName";
            this.lblADExchDomainName.Size = new System.Drawing.Size(97, 13);
            this.lblADExchDomainName.TabIndex = 1;
            this.lblADExchDomainName.Text = "Domain Name";
            // 
            // ExportToPstUsrCntrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tableLayoutPanelOut);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExportToPstUsrCntrl";
            this.Size = new System.Drawing.Size(796, 475);
            this.Load += new System.EventHandler(this.ExportToPstUsrCntrl_Load);
            this.contextMenuForADTreeView.ResumeLayout(false);
            this.tableLayoutPanelOut.ResumeLayout(false);
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.tableLayoutPanelForTreeAndDetailsExplorer.ResumeLayout(false);
            this.panelForExchangeAndADDetails.ResumeLayout(false);
            this.panelForExchangeAndADDetails.PerformLayout();
            this.panelForHeaderInformation.ResumeLayout(false);
            this.panelForHeaderInformation.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
