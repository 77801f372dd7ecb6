/*
 * Builds the second step of an export wizard, where the user picks item categories, an optional
 * received-date range for emails, dumpster and delete options, and a destination folder, then
 * starts exporting mailboxes to PST files. Clicking the final Export button validates these
 * choices. It turns the date pickers into yyyy-MM-dd strings held in m_FromDate and m_ToDate,
 * opens a modal StatusReport and starts parentThread on its own thread. parentThread splits each
 * mailbox entry, queues one threadCall per valid entry on the thread pool, and waits on doneEvent
 * until a shared counter falls to zero. Background threads touch the status dialog only through
 * Invoke with the declared delegates, and once the dialog closes the main form is closed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using log4net;
using PrinoVex.Gadgets;
using System.Text;
namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Receive Email Date Filter User Control
    /// </summary>
    public class UsrCntl_DateFilter : System.Windows.Forms.UserControl
    {
        #region Designer Variables
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gpbx_Destination;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_DestiLocatn;
        private System.Windows.Forms.GroupBox gpbx_Options;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkbx_Dumpster;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.CheckBox chkbx_deletedItem;
        private System.Windows.Forms.GroupBox gpbx_filterDate;
        private System.Windows.Forms.DateTimePicker dtp_To;
        private System.Windows.Forms.DateTimePicker dtp_From;
        private System.Windows.Forms.Label lbl_From;
        private System.Windows.Forms.Label lbl_To;
        private System.Windows.Forms.CheckBox chkbx_RcvdInterval;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Export;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserdlg;
        /// <summary>
        /// btnCancel, btnExportFinal and btnPrevious are the visible buttons; btn_Cancel,
        /// btn_Export and btn_previous are hidden in InitializeComponent but still have handlers
        /// wired.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExportFinal;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.GroupBox gpbx_Category;
        public System.Windows.Forms.CheckBox chkCalendar;
        public System.Windows.Forms.CheckBox chkTasks;
        public System.Windows.Forms.CheckBox chkContacts;
        public System.Windows.Forms.CheckBox chkMails;
        public System.Windows.Forms.CheckBox chkJournal;
        public System.Windows.Forms.Button btnPrevious;
        public System.Windows.Forms.Button btn_previous;
        private System.Windows.Forms.CheckBox chkNotes;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label label4;
        #endregion Designer Variables

        #region private Variables
        /// <summary>
        /// Set by either constructor; it triggers an alert before export and is passed through to
        /// every convertMailboxToPst call.
        /// </summary>
        private Boolean m_bIsDemoVersion = false;
        /// <summary>
        /// Each entry is read as three semicolon-separated fields: legacy Exchange DN, server name
        /// and mailbox name. parentThread skips entries of any other shape.
        /// </summary>
        private ArrayList arrMailBoxes = null;
        /// <summary>
        /// Written by getFromDate and getToDate on the UI thread before the export thread starts,
        /// and read by every threadCall worker; the text is always date-only yyyy-MM-dd.
        /// </summary>
        public string m_FromDate;
        public string m_ToDate;
        /// <summary>
        /// Outstanding-work counter: one for the coordinator in parentThread plus one per queued
        /// mailbox. Whichever decrement brings it to zero signals doneEvent, and it is changed only
        /// through Interlocked.
        /// </summary>
        private int m_siNumBusy;
        private MainForm m_objMainForm = null;
        /// <summary>
        /// Destination folder recorded in btnBrowse_Click and copied into each worker's
        /// ExportToPstThreadData.
        /// </summary>
        private string m_strPathToSave;
        /// <summary>
        /// Server name from the four-argument constructor, given to every ExportToPst instance as
        /// m_ServrNm. It is separate from the per-mailbox server parsed from each entry.
        /// </summary>
        private string m_strSrvrName;
        
        /// <summary>
        /// Created anew for each export before the coordinator thread starts, because workers
        /// invoke onto it and read its grids.
        /// </summary>
        private StatusReport m_objStatusReport = null;
        /// <summary>
        /// Created at the start of each parentThread run and closed once its wait returns.
        /// </summary>
        private ManualResetEvent doneEvent;
        /// <summary>
        /// Static, so every instance of this control writes to the same logger.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("UsrCntl_DateFilter class");

        #endregion Private Variables

        #region Delegates

        /// <summary>
        /// These delegate types wrap methods of this control so background threads can run them on
        /// the UI thread through Control.Invoke. EnableForm is invoked on this control and the
        /// others on the status report.
        /// </summary>
        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void AddPendingRowsToFinalReport();
        public delegate void EnableForm();
        public delegate void EnableOkBtn();
        public delegate int CheckDataGridStatus();

        #endregion Delegates

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="p_objMainForm">
        /// MainForm
        /// </param>
        /// <param name="p_bIsDemoVersion">
        /// Demo version is true or false.
        /// </param>
        public UsrCntl_DateFilter(MainForm p_objMainForm, Boolean p_bIsDemoVersion)
        {

            // Leaves arrMailBoxes and m_strSrvrName unset and keeps the designer's enabled state
            // for the date pickers and the final Export button; only the four-argument constructor
            // supplies the mailbox list.
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            this.m_bIsDemoVersion = p_bIsDemoVersion;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="p_objArray">
        /// mailboxes.
        /// </param>
        /// <param name="p_mainform">
        /// MainForm
        /// </param>
        /// <param name="p_blvalue">
        /// Demo version is true or false.
        /// </param>
        public UsrCntl_DateFilter(ArrayList p_objArray, MainForm p_mainform, Boolean p_blvalue, string m_strServerName)
        {

            try
            {
                InitializeComponent();
                Application.DoEvents();
                // The pickers start disabled because the interval box starts unchecked. Export
                // stays disabled until btnBrowse_Click records a non-empty folder.
                this.dtp_From.Enabled = false;
                this.dtp_To.Enabled = false;
                this.m_objMainForm = p_mainform;
                this.m_bIsDemoVersion = p_blvalue;
                this.arrMailBoxes = p_objArray;
                this.btnExportFinal.Enabled = false;
                this.m_strSrvrName = m_strServerName;
            }
            catch (System.Exception ex)
            {
               // A failure here is only logged, so the control can come back partly initialized.
               m_objLogFile.Error("UsrCntl_DateFilter class UsrCntl_DateFilter() : " + ex.Message);
               m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        #region Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-row table of header, options panel and button panel at roughly 6, 82
        /// and 12 percent of the height. All six category boxes start checked. Of the checkboxes,
        /// only chkMails and chkbx_RcvdInterval get change handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gpbx_Category = new System.Windows.Forms.GroupBox();
            this.chkNotes = new System.Windows.Forms.CheckBox();
            this.chkJournal = new System.Windows.Forms.CheckBox();
            this.chkCalendar = new System.Windows.Forms.CheckBox();
            this.chkTasks = new System.Windows.Forms.CheckBox();
            this.chkContacts = new System.Windows.Forms.CheckBox();
            this.chkMails = new System.Windows.Forms.CheckBox();
            this.gpbx_Destination = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_DestiLocatn = new System.Windows.Forms.TextBox();
            this.gpbx_Options = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkbx_Dumpster = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkbx_deletedItem = new System.Windows.Forms.CheckBox();
            this.gpbx_filterDate = new System.Windows.Forms.GroupBox();
            this.dtp_To = new System.Windows.Forms.DateTimePicker();
            this.dtp_From = new System.Windows.Forms.DateTimePicker();
            this.lbl_From = new System.Windows.Forms.Label();
            this.lbl_To = new System.Windows.Forms.Label();
            this.chkbx_RcvdInterval = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_previous = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExportFinal = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Export = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.folderBrowserdlg = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1.SuspendLayout();
            this.gpbx_Category.SuspendLayout();
            this.gpbx_Destination.SuspendLayout();
            this.gpbx_Options.SuspendLayout();
            this.gpbx_filterDate.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.gpbx_Category);
            this.panel1.Controls.Add(this.gpbx_Destination);
            this.panel1.Controls.Add(this.gpbx_Options);
            this.panel1.Controls.Add(this.gpbx_filterDate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(796, 381);
            this.panel1.TabIndex = 0;
            // 
            // gpbx_Category
            // 
            this.gpbx_Category.Controls.Add(this.chkNotes);
            this.gpbx_Category.Controls.Add(this.chkJournal);
            this.gpbx_Category.Controls.Add(this.chkCalendar);
            this.gpbx_Category.Controls.Add(this.chkTasks);
            this.gpbx_Category.Controls.Add(this.chkContacts);
            this.gpbx_Category.Controls.Add(this.chkMails);
            this.gpbx_Category.Location = new System.Drawing.Point(18, 2);
            this.gpbx_Category.Name = "gpbx_Category";
            this.gpbx_Category.Size = new System.Drawing.Size(757, 76);
            this.gpbx_Category.TabIndex = 11;
            this.gpbx_Category.TabStop = false;
            this.gpbx_Category.Text = "Category";
            // 
            // chkNotes
            // 
            this.chkNotes.AutoSize = true;
            this.chkNotes.Checked = true;
            this.chkNotes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNotes.Location = new System.Drawing.Point(665, 33);
            this.chkNotes.Name = "chkNotes";
            this.chkNotes.Size = new System.Drawing.Size(63, 17);
            this.chkNotes.TabIndex = 20;
            this.chkNotes.Text = "Notes";
            this.chkNotes.UseVisualStyleBackColor = true;
            // 
            // chkJournal
            // 
            this.chkJournal.AutoSize = true;
            this.chkJournal.Checked = true;
            this.chkJournal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkJournal.Location = new System.Drawing.Point(538, 33);
            this.chkJournal.Name = "chkJournal";
            this.chkJournal.Size = new System.Drawing.Size(74, 17);
            this.chkJournal.TabIndex = 19;
            this.chkJournal.Text = "Journal";
            this.chkJournal.UseVisualStyleBackColor = true;
            // 
            // chkCalendar
            // 
            this.chkCalendar.AutoSize = true;
            this.chkCalendar.Checked = true;
            this.chkCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCalendar.Location = new System.Drawing.Point(267, 33);
            this.chkCalendar.Name = "chkCalendar";
            this.chkCalendar.Size = new System.Drawing.Size(91, 17);
            this.chkCalendar.TabIndex = 17;
            this.chkCalendar.Text = "Calendars";
            this.chkCalendar.UseVisualStyleBackColor = true;
            // 
            // chkTasks
            // 
            this.chkTasks.AutoSize = true;
            this.chkTasks.Checked = true;
            this.chkTasks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTasks.Location = new System.Drawing.Point(413, 33);
            this.chkTasks.Name = "chkTasks";
            this.chkTasks.Size = new System.Drawing.Size(64, 17);
            this.chkTasks.TabIndex = 18;
            this.chkTasks.Text = "Tasks";
            this.chkTasks.UseVisualStyleBackColor = true;
            // 
            // chkContacts
            // 
            this.chkContacts.AutoSize = true;
            this.chkContacts.Checked = true;
            this.chkContacts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkContacts.Location = new System.Drawing.Point(131, 33);
            this.chkContacts.Name = "chkContacts";
            this.chkContacts.Size = new System.Drawing.Size(82, 17);
            this.chkContacts.TabIndex = 16;
            this.chkContacts.Text = "Contacts";
            this.chkContacts.UseVisualStyleBackColor = true;
            // 
            // chkMails
            // 
            this.chkMails.AutoSize = true;
            this.chkMails.Checked = true;
            this.chkMails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMails.Location = new System.Drawing.Point(13, 33);
            this.chkMails.Name = "chkMails";
            this.chkMails.Size = new System.Drawing.Size(69, 17);
            this.chkMails.TabIndex = 15;
            this.chkMails.Text = "Emails";
            this.chkMails.UseVisualStyleBackColor = true;
            this.chkMails.CheckedChanged += new System.EventHandler(this.chkMails_CheckedChanged);
            // 
            // gpbx_Destination
            // 
            this.gpbx_Destination.Controls.Add(this.btnBrowse);
            this.gpbx_Destination.Controls.Add(this.label2);
            this.gpbx_Destination.Controls.Add(this.txt_DestiLocatn);
            this.gpbx_Destination.Location = new System.Drawing.Point(17, 285);
            this.gpbx_Destination.Name = "gpbx_Destination";
            this.gpbx_Destination.Size = new System.Drawing.Size(758, 90);
            this.gpbx_Destination.TabIndex = 10;
            this.gpbx_Destination.TabStop = false;
            this.gpbx_Destination.Text = "Destination ";
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.White;
            this.btnBrowse.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnBrowse.Location = new System.Drawing.Point(666, 31);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(86, 27);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(11, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(204, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Select the destination folder  :";
            // 
            // txt_DestiLocatn
            // 
            this.txt_DestiLocatn.BackColor = System.Drawing.Color.White;
            this.txt_DestiLocatn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_DestiLocatn.ForeColor = System.Drawing.Color.Black;
            this.txt_DestiLocatn.Location = new System.Drawing.Point(228, 35);
            this.txt_DestiLocatn.Name = "txt_DestiLocatn";
            this.txt_DestiLocatn.ReadOnly = true;
            this.txt_DestiLocatn.Size = new System.Drawing.Size(432, 21);
            this.txt_DestiLocatn.TabIndex = 16;
            // 
            // gpbx_Options
            // 
            this.gpbx_Options.Controls.Add(this.label1);
            this.gpbx_Options.Controls.Add(this.chkbx_Dumpster);
            this.gpbx_Options.Controls.Add(this.label3);
            this.gpbx_Options.Controls.Add(this.chkbx_deletedItem);
            this.gpbx_Options.Location = new System.Drawing.Point(17, 182);
            this.gpbx_Options.Name = "gpbx_Options";
            this.gpbx_Options.Size = new System.Drawing.Size(758, 100);
            this.gpbx_Options.TabIndex = 9;
            this.gpbx_Options.TabStop = false;
            this.gpbx_Options.Text = "Options ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(265, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(366, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "( Migrate Items From  The Dumpster Of The Selected Mailbox )";
            // 
            // chkbx_Dumpster
            // 
            this.chkbx_Dumpster.AutoSize = true;
            this.chkbx_Dumpster.Location = new System.Drawing.Point(14, 27);
            this.chkbx_Dumpster.Name = "chkbx_Dumpster";
            this.chkbx_Dumpster.Size = new System.Drawing.Size(128, 17);
            this.chkbx_Dumpster.TabIndex = 0;
            this.chkbx_Dumpster.Text = "Allow Dumpster";
            this.chkbx_Dumpster.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(265, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(371, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "( Permanently Delete Emails From The Mailbox After Migration )";
            // 
            // chkbx_deletedItem
            // 
            this.chkbx_deletedItem.AutoSize = true;
            this.chkbx_deletedItem.Location = new System.Drawing.Point(14, 69);
            this.chkbx_deletedItem.Name = "chkbx_deletedItem";
            this.chkbx_deletedItem.Size = new System.Drawing.Size(207, 17);
            this.chkbx_deletedItem.TabIndex = 11;
            this.chkbx_deletedItem.Text = "Delete Emails From Mailbox";
            this.chkbx_deletedItem.UseVisualStyleBackColor = true;
            // 
            // gpbx_filterDate
            // 
            this.gpbx_filterDate.BackColor = System.Drawing.Color.Transparent;
            this.gpbx_filterDate.Controls.Add(this.dtp_To);
            this.gpbx_filterDate.Controls.Add(this.dtp_From);
            this.gpbx_filterDate.Controls.Add(this.lbl_From);
            this.gpbx_filterDate.Controls.Add(this.lbl_To);
            this.gpbx_filterDate.Controls.Add(this.chkbx_RcvdInterval);
            this.gpbx_filterDate.Location = new System.Drawing.Point(18, 82);
            this.gpbx_filterDate.Name = "gpbx_filterDate";
            this.gpbx_filterDate.Size = new System.Drawing.Size(758, 97);
            this.gpbx_filterDate.TabIndex = 0;
            this.gpbx_filterDate.TabStop = false;
            this.gpbx_filterDate.Text = "Email Filter";
            // 
            // dtp_To
            // 
            this.dtp_To.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtp_To.Location = new System.Drawing.Point(540, 33);
            this.dtp_To.Name = "dtp_To";
            this.dtp_To.Size = new System.Drawing.Size(200, 21);
            this.dtp_To.TabIndex = 9;
            // 
            // dtp_From
            // 
            this.dtp_From.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtp_From.Location = new System.Drawing.Point(268, 35);
            this.dtp_From.Name = "dtp_From";
            this.dtp_From.Size = new System.Drawing.Size(200, 21);
            this.dtp_From.TabIndex = 8;
            // 
            // lbl_From
            // 
            this.lbl_From.AutoSize = true;
            this.lbl_From.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_From.Location = new System.Drawing.Point(209, 39);
            this.lbl_From.Name = "lbl_From";
            this.lbl_From.Size = new System.Drawing.Size(49, 13);
            this.lbl_From.TabIndex = 2;
            this.lbl_From.Text = "From  :";
            // 
            // lbl_To
            // 
            this.lbl_To.AutoSize = true;
            this.lbl_To.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_To.Location = new System.Drawing.Point(499, 37);
            this.lbl_To.Name = "lbl_To";
            this.lbl_To.Size = new System.Drawing.Size(34, 13);
            this.lbl_To.TabIndex = 2;
            this.lbl_To.Text = "To  :";
            // 
            // chkbx_RcvdInterval
            // 
            this.chkbx_RcvdInterval.AutoSize = true;
            this.chkbx_RcvdInterval.Location = new System.Drawing.Point(14, 39);
            this.chkbx_RcvdInterval.Name = "chkbx_RcvdInterval";
            this.chkbx_RcvdInterval.Size = new System.Drawing.Size(163, 17);
            this.chkbx_RcvdInterval.TabIndex = 7;
            this.chkbx_RcvdInterval.Text = "Received On Interval";
            this.chkbx_RcvdInterval.UseVisualStyleBackColor = true;
            this.chkbx_RcvdInterval.CheckedChanged += new System.EventHandler(this.chkbx_RcvdInterval_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.topPanel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.423983F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 81.58458F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.81839F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(796, 467);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::PrinoVex.ExportMigration.Properties.Resources.back3;
            this.panel2.Controls.Add(this.btn_previous);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnExportFinal);
            this.panel2.Controls.Add(this.btnPrevious);
            this.panel2.Controls.Add(this.btn_Cancel);
            this.panel2.Controls.Add(this.btn_Export);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 411);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(796, 56);
            this.panel2.TabIndex = 9;
            // 
            // btn_previous
            // 
            this.btn_previous.BackColor = System.Drawing.Color.White;
            this.btn_previous.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_previous.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_previous.Location = new System.Drawing.Point(142, 13);
            this.btn_previous.Name = "btn_previous";
            this.btn_previous.Size = new System.Drawing.Size(90, 27);
            this.btn_previous.TabIndex = 20;
            this.btn_previous.Text = "<< ";
            this.btn_previous.UseVisualStyleBackColor = false;
            this.btn_previous.Visible = false;
            this.btn_previous.Click += new System.EventHandler(this.btn_previous_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(673, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 36);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExportFinal
            // 
            this.btnExportFinal.BackColor = System.Drawing.Color.White;
            this.btnExportFinal.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportFinal.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnExportFinal.Location = new System.Drawing.Point(552, 14);
            this.btnExportFinal.Name = "btnExportFinal";
            this.btnExportFinal.Size = new System.Drawing.Size(116, 36);
            this.btnExportFinal.TabIndex = 3;
            this.btnExportFinal.Text = "Export";
            this.btnExportFinal.UseVisualStyleBackColor = false;
            this.btnExportFinal.Click += new System.EventHandler(this.btnExportFinal_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackColor = System.Drawing.Color.White;
            this.btnPrevious.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnPrevious.Location = new System.Drawing.Point(431, 14);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(116, 36);
            this.btnPrevious.TabIndex = 2;
            this.btnPrevious.Text = "<< Previous";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.White;
            this.btn_Cancel.Location = new System.Drawing.Point(690, 17);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(86, 27);
            this.btn_Cancel.TabIndex = 15;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Visible = false;
            // 
            // btn_Export
            // 
            this.btn_Export.BackColor = System.Drawing.Color.White;
            this.btn_Export.Location = new System.Drawing.Point(43, 9);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(86, 27);
            this.btn_Export.TabIndex = 14;
            this.btn_Export.Text = "Export";
            this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Visible = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click_1);
            // 
            // topPanel
            // 
            this.topPanel.BackgroundImage = global::PrinoVex.ExportMigration.Properties.Resources.sectionheader;
            this.topPanel.Controls.Add(this.label4);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(796, 30);
            this.topPanel.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(6, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Step 2: Select Criteria";
            // 
            // UsrCntl_DateFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::PrinoVex.ExportMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "UsrCntl_DateFilter";
            this.Size = new System.Drawing.Size(796, 467);
            this.panel1.ResumeLayout(false);
            this.gpbx_Category.ResumeLayout(false);
            this.gpbx_Category.PerformLayout();
            this.gpbx_Destination.ResumeLayout(false);
            this.gpbx_Destination.PerformLayout();
            this.gpbx_Options.ResumeLayout(false);
            this.gpbx_Options.PerformLayout();
            this.gpbx_filterDate.ResumeLayout(false);
            this.gpbx_filterDate.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion Designer Code

        #region WINDOW_CODE
        /// <summary>
        /// Export
        /// </summary>
        /// <param name="sender">
        /// object
        /// </param>
        /// <param name="e">
        /// Event Args
        /// </param>
        private void btn_Export_Click_1(object sender, EventArgs e)
        {
            // Reached from btnExportFinal_Click after validation. The To date is moved one day
            // forward, so choosing the 7th produces a string naming the 8th; AddDays rolls month
            // and year over, so the 31st becomes the 1st of the next month.
            DateTime objFrom = dtp_From.Value;
            DateTime objTo = dtp_To.Value.AddDays(1);

            
            // Both strings must be set before the thread starts, since workers read m_FromDate and
            // m_ToDate directly. They are computed even when the interval box is unchecked, and
            // the worker also receives that box's state.
            getFromDate(objFrom);
            getToDate(objTo);
            
            try
            {
                Application.DoEvents();
                if (chkMails.Checked)
                {
                    chkbx_RcvdInterval.Visible = true;
                }
                // The status dialog must exist before parentThread runs because the workers invoke
                // onto it. ShowDialog blocks this handler until the dialog closes while still
                // pumping messages, which lets the workers' Invoke calls run on the UI thread.
                m_objStatusReport = new StatusReport(2);
                m_objStatusReport.flag_StatusReport = 2;
                // Stays disabled for the whole run; parentThread re-enables it through the
                // EnableForm delegate after all workers finish.
                this.Enabled = false;
                Thread thread = new Thread(parentThread);
                thread.Start();
                m_objStatusReport.ShowDialog();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class btn_Export_Click_1() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        ///  build date for the filter.
        /// </summary>
        /// <param name="obj_To"></param>
        private void getToDate(DateTime obj_To)
        {
            try
            {
                Application.DoEvents();
                // Splits the date into parts for ANSIDateFormat and stores the text in m_ToDate.
                // On an exception the error is only logged, and m_ToDate keeps its previous value.
                int sYear = obj_To.Year;
                int iMonth = obj_To.Month;
                int iDay = obj_To.Day;
                // Hour, minute and second come from obj_To.Date, whose time part is removed, so
                // they are always zero; with OnlyDate true they are not printed anyway.
                int iHr = obj_To.Date.Hour;
                int iMin = obj_To.Date.Minute;
                int iSec = obj_To.Date.Second;
                m_ToDate = ANSIDateFormat(sYear, iMonth, iDay, iHr, iMin, iSec, true);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class getToDate() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// build date for the fliter.
        /// </summary>
        /// <param name="obj_From">
        /// date from.
        /// </param>
        private void getFromDate(DateTime obj_From)
        {
            try
            {
                Application.DoEvents();
                // Same steps as getToDate, but the result goes to m_FromDate and the date is used
                // as picked, with no added day.
                int sYear = obj_From.Year;
                int iMonth = obj_From.Month;
                int iDay = obj_From.Day;
                int iHr = obj_From.Date.Hour;
                int iMin = obj_From.Date.Minute;
                int iSec = obj_From.Date.Second;
                m_FromDate = ANSIDateFormat(sYear, iMonth, iDay, iHr, iMin, iSec, true);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class getFromDate() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// build ANSIDateFormat string.
        /// </summary>
        /// <param name="p_iYear">
        /// year.
        /// </param>
        /// <param name="p_iMonth">
        /// Month.
        /// </param>
        /// <param name="p_iDay">
        /// day.
        /// </param>
        /// <param name="p_iHr">
        /// hours.
        /// </param>
        /// <param name="p_iMin">
        /// minute.
        /// </param>
        /// <param name="p_iSec">
        /// second.
        /// </param>
        /// <param name="OnlyDate">
        /// date.
        /// </param>
        /// <returns>
        /// datestring.
        /// </returns>
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec,Boolean OnlyDate)
        {

            Application.DoEvents();
            // Zero-pads each part below 10 to two digits: month 3 gives "03", day 17 stays "17",
            // hour 0 gives "00". The year is used as given, with no padding.
            int iDay = 0;
            int iMonth = 0;
            int iHr = 0;
            int iMin = 0;
            int iSec = 0;
            string strMin = "";
            string strDay = "";
            string strMonth = "";
            string strHr = "";
            string strSec = "";
            string strYear = "";
            string strDate = "";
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
                StringBuilder strBuildDate = new StringBuilder(100);
                // With OnlyDate true the result is year-month-day only. Otherwise the padded time
                // is appended after a space as HH:mm:ss.
                if (OnlyDate)
                {
                    strBuildDate.AppendFormat("{0}-{1}-{2}", strYear, strMonth, strDay);
                }
                else
                {
                    strBuildDate.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", strYear, strMonth, strDay, strHr, strMin, strSec);
                }
                strDate = strBuildDate.ToString();

            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class -> ANSIDateFormat() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // If an exception occurs, strDate is still the empty string it was initialised to, and
            // that is returned.
            return strDate;
        }
        #endregion Window Code

        #region THREAD CODE

        /// <summary>
        /// Export
        /// </summary>
        private void parentThread()
        {
            try
            {
                // Asks the pool for at most four worker and four completion-port threads, which
                // limits how many mailbox exports run at once. The setting is process-wide, and
                // the call changes nothing if four is below the processor count.
                ThreadPool.SetMaxThreads(4, 4);
                int siCount = 0;
                int nCurThread = 0;
                // The mailboxes queued, plus one until the last is queued.
                m_siNumBusy = 1;
                doneEvent = new ManualResetEvent(false);
                foreach (string temp in arrMailBoxes)
                {
                    string[] tempArray = temp.Split(';');
                    // Entries that don't split into exactly three fields, or that have an empty DN
                    // or server, are skipped with no status row and no log entry.
                    if (tempArray != null && tempArray.Length == 3)
                    {
                        string strLegacyExchangeDN = tempArray[0].ToString();
                        string strServerName = tempArray[1].ToString();
                        string strMailboxName = tempArray[2].ToString();
                        if (!string.IsNullOrEmpty(strLegacyExchangeDN) && !string.IsNullOrEmpty(strServerName))
                        {
                            Application.DoEvents();
                            siCount++;
                            ExportToPstThreadData objExportToPstData = new ExportToPstThreadData();
                            objExportToPstData.legacyExchangeDN = strLegacyExchangeDN;
                            objExportToPstData.strMailboxName = strMailboxName;
                            objExportToPstData.strPathToSave = m_strPathToSave;
                            objExportToPstData.strServerName = strServerName;
                            if (chkbx_Dumpster.Checked)
                                objExportToPstData.bAllowDumpsterItems = true;
                            else
                                objExportToPstData.bAllowDumpsterItems = false;
                            Application.DoEvents();
                            // nCurThread counts only queued entries, so ThreadIndex runs 0, 1, 2
                            // across them whatever entries were skipped.
                            objExportToPstData.ThreadIndex = nCurThread;
                            // Incremented before queuing so that a worker's finally-block
                            // decrement can't bring the counter to zero while other work is still
                            // pending.
                            Interlocked.Increment(ref m_siNumBusy);
                            WaitCallback threadPoolCallback = new WaitCallback(threadCall);
                            ThreadPool.QueueUserWorkItem(threadPoolCallback, objExportToPstData);
                            nCurThread++;
                        }
                    }
                }
                // Worked case with three valid entries: the counter goes 1, 2, 3, 4 as they are
                // queued. This decrement and the three worker decrements bring it to 0 in whatever
                // order they finish, and only the one that reaches 0 sets the event. With no valid
                // entries, this decrement reaches 0 at once.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
                // Blocks this background thread, not the UI, until every worker is done. The event
                // is then closed, since each run creates its own.
                doneEvent.WaitOne();
                doneEvent.Close();
                // Invoke runs enableParentForm on the UI thread and waits for it to finish before
                // the report is checked.
                this.Invoke(new EnableForm(enableParentForm));
                {
                    // A count of zero rows left in the current grid is taken as success. Otherwise
                    // every remaining row is copied to the complete grid marked Error before the
                    // failure alert.
                    int iDataGrdStatus = (int)m_objStatusReport.Invoke(new CheckDataGridStatus(checkDataGridStatus));
                    if (iDataGrdStatus == 0)
                    {
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Exchange to PST migration has been done successfully.",Choice.OK,IconType.Warning);
                        m_objLogFile.Debug("------------------------ Migration ended Successfully ----------------------- ");
                    }
                    else
                    {
                        m_objStatusReport.Invoke(new AddPendingRowsToFinalReport(addErrorRowsToFinalGridView));
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to export the following mailboxes to the MS Outlook PST file(s).",Choice.OK,IconType.Warning);
                        m_objLogFile.Debug("------------------------ Unable to export the mailboxes ----------------------- ");
                    }
                    // The status dialog's OK and save buttons are enabled in both outcomes, so the
                    // user can close it and let btnExportFinal_Click continue.
                    m_objStatusReport.Invoke(new EnableOkBtn(enableStatusOkBtn));
                    m_objLogFile.Debug("------------------------ END Export ------------------------------ ");
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class parentThread() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        
        private void enableParentForm()
        {
            try
            {
                this.Enabled = true;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class enableParentForm() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Export to Pst thread.
        /// </summary>
        /// <param name="p_objExportToPstData">
        /// ExportToPstThreadData.
        /// </param>
        void threadCall(object p_objExportToPstData)
        {
            try
            {
                    // Runs on a pool thread once per queued mailbox. It first adds the mailbox's
                    // row to the current grid on the UI thread. Then it builds a new ExportToPst
                    // bound to the same status report and copies the shared date strings and
                    // checkbox states into it before converting.
                    ExportToPstThreadData objExportToPstData = (ExportToPstThreadData)p_objExportToPstData;
                    m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { objExportToPstData.strMailboxName });
                    ExportToPst threadPST = new ExportToPst(m_objStatusReport);
                    Application.DoEvents();
                    threadPST.m_ServrNm = this.m_strSrvrName;
                    threadPST.m_strDateFrom = m_FromDate;
                    threadPST.m_strDateTo = m_ToDate;
                    threadPST.m_boolMailsChkBx = chkMails.Checked;
                    threadPST.m_boolTasksChkBx = chkTasks.Checked;
                    threadPST.m_boolCalendarsChkBx = chkCalendar.Checked;
                    threadPST.m_boolContactsChkBx = chkContacts.Checked;
                    threadPST.m_boolDeleteEmailsChkBx = chkbx_deletedItem.Checked;
                    threadPST.m_boolJournalsChkBx = chkJournal.Checked;
                    threadPST.m_blchkbxRecvdIntrvl = chkbx_RcvdInterval.Checked;
                    threadPST.m_boolNotesChkBx = chkNotes.Checked;
                    // Server and DN here come from the parsed entry, while m_ServrNm above comes
                    // from the constructor.
                    threadPST.convertMailboxToPst(objExportToPstData.strMailboxName,
                    objExportToPstData.strPathToSave, objExportToPstData.strServerName, objExportToPstData.legacyExchangeDN, objExportToPstData.bAllowDumpsterItems, this.m_bIsDemoVersion);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class threadCall() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                // Placed in finally so the counter drops even when the export throws; without it
                // doneEvent would never be set and parentThread would wait forever.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
            
        }
        

        /// <summary>
        /// Display Report, current grid.
        /// </summary>
        /// <returns>
        /// count.
        /// </returns>
        private int checkDataGridStatus()
        {
            // Called through Invoke from parentThread. If reading the grid throws, the error is
            // logged and 0 is returned.
            int siCount = 0;
            try
            {
                siCount = m_objStatusReport.grdvwCurrent.Rows.Count;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class checkDataGridStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return siCount;
        }
        /// <summary>
        /// Report Display.
        /// </summary>
        private void addErrorRowsToFinalGridView()
        {
            try
            {
                // Each leftover row keeps its first cell, the mailbox name written by
                // addInitialRow, and gets Error in the other six columns. The current grid is then
                // emptied.
                foreach (DataGridViewRow temp in m_objStatusReport.grdvwCurrent.Rows)
                {
                    m_objStatusReport.grdvwComplete.Rows.Add(temp.Cells[0].Value.ToString(), "Error", "Error", "Error", "Error", "Error", "Error");
                }
                m_objStatusReport.grdvwCurrent.Rows.Clear();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class addErrorRowsToFinalGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// OK Btn
        /// </summary>
        private void enableStatusOkBtn()
        {
            try
            {
                Application.DoEvents();
                // Invoked from parentThread after all workers have finished, so the dialog can
                // only be dismissed through these buttons once the run is over.
                m_objStatusReport.btnOk.Enabled = true;
                m_objStatusReport.btnSaveReport.Enabled = true;
                m_objStatusReport.toolStripStatusLabel1.Text = "Completed Successfully.";
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class enableStatusOkBtn() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }
        /// <summary>
        /// Add initial row
        /// </summary>
        /// <param name="strMailBoxName">
        /// mailbox name.
        /// </param>
        private void addInitialRow(string strMailBoxName)
        {
            try
            {
                Application.DoEvents();
                // Seven columns: the mailbox name followed by six counters starting at "0",
                // matching the seven values written by addErrorRowsToFinalGridView.
                m_objStatusReport.grdvwCurrent.Rows.Add(strMailBoxName, "0", "0", "0", "0", "0", "0");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        #endregion Thread Code

        #region BUTTON CODE
        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender">
        /// object.
        /// </param>
        /// <param name="e">
        /// Event Args
        /// </param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Closes the main form without setting m_flg_Close, unlike shutdownProg.
            this.m_objMainForm.Close();
        }
        /// <summary>
        ///  Fliter Export
        /// </summary>
        /// <param name="sender">
        /// object.
        /// </param>
        /// <param name="e">
        /// Event Args
        /// </param>
        private void btnExportFinal_Click(object sender, System.EventArgs e)
        {

            try
            {
                Application.DoEvents();
                // The date order is checked only when emails and the interval are both selected,
                // since only then are the pickers in use. The comparison uses the full picker
                // values, time included.
                if (chkMails.Checked && chkbx_RcvdInterval.Checked)
                {
                    if (dtp_From.Value > dtp_To.Value)
                    {
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "'From-Date' cannot be greater than 'To-Date'.", Choice.OK, IconType.Error);
                        return;
                    }
                }
                Application.DoEvents();
                // At least one of the six categories must be selected.
                if (!chkMails.Checked && !chkContacts.Checked && !chkTasks.Checked && !chkCalendar.Checked && !chkJournal.Checked && !chkNotes.Checked)
                {
                    Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please check atleast one category.", Choice.OK, IconType.Warning);
                    return;
                }
                // Each failed check returns from inside the try, so the lines after the try block
                // are skipped and the wizard stays open for corrections.
                if (txt_DestiLocatn.Text == "")
                {
                    Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please provide a path for the destination folder.", Choice.OK, IconType.Warning);
                    return;
                }
                else
                {
                    if (m_bIsDemoVersion)
                    {
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Demo version will export only 50 items per folder.", Choice.OK, IconType.Warning);
                    }
                    btnPrevious.Enabled = false;
                    // Runs the export; it returns only after the modal status dialog is closed.
                    btn_Export_Click_1(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class btnExportFinal_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            // Reached after an export finishes or after an exception, and then the whole main form
            // is closed.
            m_objMainForm.Enabled = true;
            shutdownProg();
            
        }

        private void shutdownProg()
        {
            try
            {
                Application.DoEvents();
                // The flag is set before Close, so the main form carries value 1 when closing by
                // this path.
                this.m_objMainForm.m_flg_Close = 1;
                this.m_objMainForm.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class shutdownProg() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);        
            }
        }

        /// <summary>
        /// FolderBrowser
        /// </summary>
        /// <param name="sender">
        /// object.
        /// </param>
        /// <param name="e">
        /// Event Args
        /// </param>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Cancelling leaves the previous path and the Export button state unchanged.
                if (folderBrowserdlg.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                txt_DestiLocatn.Text = folderBrowserdlg.SelectedPath;

                // Only a non-empty selection updates m_strPathToSave and enables Export. The text
                // box is read-only, so the user can't type a path into it.
                if (txt_DestiLocatn.Text != "")
                {
                    m_strPathToSave = txt_DestiLocatn.Text;
                    btnExportFinal.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class btnBrowse_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        #endregion Button Code
        #region CHKBX_CODE
        /// <summary>
        /// Checked Changed
        /// </summary>
        /// <param name="sender">
        /// object.
        /// </param>
        /// <param name="e">
        /// Event Args.
        /// </param>
        private void chkMails_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Checking emails re-enables the email-only options and matches the pickers to the
                // interval box. Unchecking disables those options and both pickers, so the date
                // range can't be edited without emails selected.
                if (chkMails.Checked)
                {
                    chkbx_deletedItem.Enabled = true;
                    chkbx_RcvdInterval.Enabled = true;
                    chkbx_Dumpster.Enabled = true;
                    if (!chkbx_RcvdInterval.Checked)
                    {
                        dtp_From.Enabled = false;
                        dtp_To.Enabled = false;
                    }
                    else
                    {
                        Application.DoEvents();
                        dtp_From.Enabled = true;
                        dtp_To.Enabled = true;
                    }
                }
                if (!chkMails.Checked)
                {
                    Application.DoEvents();
                    chkbx_deletedItem.Enabled = false;
                    chkbx_RcvdInterval.Enabled = false;
                    dtp_From.Enabled = false;
                    dtp_To.Enabled = false;
                    chkbx_Dumpster.Enabled = false;
                }

            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class chkMails_CheckedChanged() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checked Changed
        /// </summary>
        /// <param name="sender">
        /// object.
        /// </param>
        /// <param name="e">
        /// Event Args.
        /// </param>
        private void chkbx_RcvdInterval_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Enables both pickers exactly when the box is checked. The box can only be
                // toggled while chkMails is checked, because chkMails_CheckedChanged disables it
                // otherwise.
                if (!chkbx_RcvdInterval.Checked)
                {
                    Application.DoEvents();
                    dtp_From.Enabled = false;
                    dtp_To.Enabled = false;
                }
                else
                {
                    dtp_From.Enabled = true;
                    dtp_To.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.Error("UsrCntl_DateFilter class chkbx_RcvdInterval_CheckedChanged() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        #endregion CHKBX_CODE

        private void btn_previous_Click(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Replaces the main panel's content with the main form's m_ExprttopstUC and sets
                // m_flagDateFilter to 1 on the main form. Clearing the panel removes this control
                // from it without disposing it.
                this.m_objMainForm.mainPanel.Controls.Clear();
                this.m_objMainForm.m_ExprttopstUC.Dock = DockStyle.Fill;
                this.m_objMainForm.homeToolStripButton.Enabled = true;
                this.m_objMainForm.mainPanel.Controls.Add(this.m_objMainForm.m_ExprttopstUC);
                this.m_objMainForm.m_flagDateFilter = 1;
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("UsrCntl_DateFilter class btn_previous_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // The visible << Previous button forwards to the same handler as the hidden
            // btn_previous.
            btn_previous_Click(sender, e);
        }
    }
}
