/*
 * Provides the main window: a tool strip with Home, Migration and View Log, above a panel that
 * holds one page at a time. The constructor builds the controls and then shows the migration
 * options page. Home and Migration both return to that page, disposing the page it replaces. View
 * Log reads the file written by the first log4net file appender and shows it in a modal read-only
 * box. Closing the window asks for confirmation unless m_flg_Close is 1.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using PrinoVex.Gadgets;
using PrinoVex.UIFramework;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// The main window: a toolbar and the panel that holds the current page.
    /// </summary>
    public class MainForm : Form
    {
        public Panel mainPanel;
        public ToolStripButton homeToolStripButton;
        public ToolStripButton toolStrpMigrationBtn;
        public ToolStripMenuItem viewLogToolStripMenuItem;
        public int m_flagDateFilter;
        /// <summary>
        /// Set to 1 to let the window close without the exit prompt.
        /// </summary>
        public int m_flg_Close;
        public UsrCntl_DateFilter m_DatefilterUC;
        public ExportToPstUsrCntrl m_ExprttopstUC;
        private ToolStrip mainToolStrip;
        private bool m_bIsDemoVersion;
        public static ILog m_objLogFile = LogManager.GetLogger("MainForm class");

        public MainForm(bool p_bIsDemoVersion)
        {
            // Stored before the first page is built, because that page receives the demo flag.
            m_bIsDemoVersion = p_bIsDemoVersion;
            InitializeComponent();
            showMigrationOptions();
        }

        private void InitializeComponent()
        {
            this.mainPanel = new Panel();
            this.mainToolStrip = new ToolStrip();
            this.homeToolStripButton = new ToolStripButton("Home", Images.MenuImages.Images[(int)Images.MenuImageIndex.Home]);
            this.toolStrpMigrationBtn = new ToolStripButton("Migration", Images.MenuImages.Images[(int)Images.MenuImageIndex.SavePST]);
            this.viewLogToolStripMenuItem = new ToolStripMenuItem("View Log", Images.MenuImages.Images[(int)Images.MenuImageIndex.Open]);
            this.homeToolStripButton.Click += new EventHandler(this.homeToolStripButton_Click);
            this.toolStrpMigrationBtn.Click += new EventHandler(this.homeToolStripButton_Click);
            this.viewLogToolStripMenuItem.Click += new EventHandler(this.viewLogToolStripMenuItem_Click);
            this.mainToolStrip.Items.AddRange(new ToolStripItem[] { this.homeToolStripButton, this.toolStrpMigrationBtn, this.viewLogToolStripMenuItem });
            this.mainPanel.Dock = DockStyle.Fill;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.mainToolStrip);
            this.ClientSize = new Size(800, 580);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = MessageClass.strAppTitle + " " + MessageClass.strDisplayVersion;
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        }

        /// <summary>
        /// Shows the migration options page in the main panel.
        /// </summary>
        private void showMigrationOptions()
        {
            MigrationOptionUsrControl objMigOptCntrl = new MigrationOptionUsrControl(this, m_bIsDemoVersion);
            objMigOptCntrl.Dock = DockStyle.Fill;
            // Iterates over a copied array because disposing a control removes it from the
            // collection being walked; Clear alone would not dispose the old pages.
            foreach (Control objPage in mainPanel.Controls.Cast<Control>().ToArray())
                objPage.Dispose();
            mainPanel.Controls.Clear();
            mainPanel.Controls.Add(objMigOptCntrl);
        }

        private void homeToolStripButton_Click(object sender, EventArgs e)
        {
            showMigrationOptions();
        }

        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // First throws when no file appender is configured; the catch below turns that
                // into an alert.
                FileAppender objAppender = LogManager.GetRepository().GetAppenders().OfType<FileAppender>().First();
                string strLog;
                // FileShare.ReadWrite lets the file be read while log4net still has it open for
                // writing.
                using (StreamReader objReader = new StreamReader(new FileStream(objAppender.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    strLog = objReader.ReadToEnd();
                }
                using (Form objLogForm = new Form())
                {
                    TextBox txtLog = new TextBox();
                    txtLog.Multiline = true;
                    txtLog.ReadOnly = true;
                    txtLog.ScrollBars = ScrollBars.Both;
                    txtLog.Dock = DockStyle.Fill;
                    txtLog.Text = strLog;
                    objLogForm.Text = MessageClass.strAppTitle + " - " + objAppender.File;
                    objLogForm.Size = new Size(700, 500);
                    objLogForm.StartPosition = FormStartPosition.CenterParent;
                    objLogForm.Controls.Add(txtLog);
                    // ShowDialog blocks until the log window closes; the using block then disposes
                    // the form together with its text box.
                    objLogForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MainForm class viewLogToolStripMenuItem_Click() : " + ex.Message);
                Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to open the log file.", Choice.OK, IconType.Information);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When m_flg_Close is 1 the condition short-circuits and no prompt appears; any answer
            // other than Yes keeps the window open.
            if (m_flg_Close != 1 && Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle,
                "Do you want to exit the application?", Choice.YesNo, IconType.Information) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }
    }
}
