/*
 * Shows a small fixed-size dialog with a header and a two-column grid pairing mailbox item kinds
 * with count labels that start empty. The count and header labels are internal, so other code in
 * the assembly can fill them before showing the form. The title comes from
 * MessageClass.strAppTitle at load, and OK closes the form.
 */
using PrinoVex.ExportImportMigration;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.ExportMigration
{
    public class ToolTipForm : Form
    {
        private IContainer components;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Button btnOK;
        internal Label lblHeader;
        internal Label lblTaskCnt;
        private Label lblTask;
        internal Label lblJournalsCnt;
        private Label lblJournals;
        internal Label lblContactsCnt;
        private Label lblContacts;
        internal Label lblCalendarsCnt;
        internal Label lblMailsCnt;
        private Label lblMails;
        private Label lblCalendars;
        private Panel panel3;
        private Label lblNotes;
        internal Label lblNotesCnt;

        public ToolTipForm()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Load fires after InitializeComponent has run, so this replaces the placeholder
        /// "ToolTipForm" title set there.
        /// </summary>
        private void ToolTipForm_Load(object sender, EventArgs e)
        {
            this.Text = MessageClass.strAppTitle;
        }

        /// <summary>
        /// Designer components are disposed only on an explicit Dispose call, not when the
        /// finalizer runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ToolTipForm));
            this.panel1 = new Panel();
            this.lblHeader = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblNotesCnt = new Label();
            this.lblTaskCnt = new Label();
            this.lblTask = new Label();
            this.lblJournalsCnt = new Label();
            this.lblJournals = new Label();
            this.lblContactsCnt = new Label();
            this.lblContacts = new Label();
            this.lblCalendarsCnt = new Label();
            this.lblMailsCnt = new Label();
            this.lblMails = new Label();
            this.lblCalendars = new Label();
            this.lblNotes = new Label();
            this.panel2 = new Panel();
            this.btnOK = new Button();
            this.panel3 = new Panel();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = Properties.Resources.sectionheader;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(200, 28);
            this.panel1.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = Color.Transparent;
            this.lblHeader.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblHeader.ForeColor = Color.White;
            this.lblHeader.Location = new Point(3, 6);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(106, 13);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Mailbox Details";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 47.7089F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52.2911F));
            this.tableLayoutPanel1.Controls.Add(this.lblNotesCnt, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCnt, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTask, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblJournalsCnt, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblJournals, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblContactsCnt, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblContacts, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblCalendarsCnt, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMailsCnt, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblMails, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCalendars, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblNotes, 0, 5);
            this.tableLayoutPanel1.Location = new Point(16, 13);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 48F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(156, 153);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblNotesCnt
            // 
            this.lblNotesCnt.AutoSize = true;
            this.lblNotesCnt.Location = new Point(77, 132);
            this.lblNotesCnt.Name = "lblNotesCnt";
            this.lblNotesCnt.Size = new Size(0, 13);
            this.lblNotesCnt.TabIndex = 11;
            // 
            // lblTaskCnt
            // 
            this.lblTaskCnt.AutoSize = true;
            this.lblTaskCnt.Dock = DockStyle.Fill;
            this.lblTaskCnt.Location = new Point(77, 105);
            this.lblTaskCnt.Name = "lblTaskCnt";
            this.lblTaskCnt.Size = new Size(76, 27);
            this.lblTaskCnt.TabIndex = 9;
            // 
            // lblTask
            // 
            this.lblTask.AutoSize = true;
            this.lblTask.Location = new Point(3, 105);
            this.lblTask.Name = "lblTask";
            this.lblTask.Size = new Size(34, 13);
            this.lblTask.TabIndex = 8;
            this.lblTask.Text = "Task";
            // 
            // lblJournalsCnt
            // 
            this.lblJournalsCnt.AutoSize = true;
            this.lblJournalsCnt.Dock = DockStyle.Fill;
            this.lblJournalsCnt.Location = new Point(77, 80);
            this.lblJournalsCnt.Name = "lblJournalsCnt";
            this.lblJournalsCnt.Size = new Size(76, 25);
            this.lblJournalsCnt.TabIndex = 7;
            // 
            // lblJournals
            // 
            this.lblJournals.AutoSize = true;
            this.lblJournals.Location = new Point(3, 80);
            this.lblJournals.Name = "lblJournals";
            this.lblJournals.Size = new Size(54, 13);
            this.lblJournals.TabIndex = 6;
            this.lblJournals.Text = "Journals";
            // 
            // lblContactsCnt
            // 
            this.lblContactsCnt.AutoSize = true;
            this.lblContactsCnt.Location = new Point(77, 54);
            this.lblContactsCnt.Name = "lblContactsCnt";
            this.lblContactsCnt.Size = new Size(0, 13);
            this.lblContactsCnt.TabIndex = 5;
            // 
            // lblContacts
            // 
            this.lblContacts.AutoSize = true;
            this.lblContacts.Location = new Point(3, 54);
            this.lblContacts.Name = "lblContacts";
            this.lblContacts.Size = new Size(57, 13);
            this.lblContacts.TabIndex = 4;
            this.lblContacts.Text = "Contacts";
            // 
            // lblCalendarsCnt
            // 
            this.lblCalendarsCnt.AutoSize = true;
            this.lblCalendarsCnt.Dock = DockStyle.Fill;
            this.lblCalendarsCnt.Location = new Point(77, 26);
            this.lblCalendarsCnt.Name = "lblCalendarsCnt";
            this.lblCalendarsCnt.Size = new Size(76, 28);
            this.lblCalendarsCnt.TabIndex = 3;
            // 
            // lblMailsCnt
            // 
            this.lblMailsCnt.AutoSize = true;
            this.lblMailsCnt.Dock = DockStyle.Fill;
            this.lblMailsCnt.Location = new Point(77, 0);
            this.lblMailsCnt.Name = "lblMailsCnt";
            this.lblMailsCnt.Size = new Size(76, 26);
            this.lblMailsCnt.TabIndex = 2;
            // 
            // lblMails
            // 
            this.lblMails.AutoSize = true;
            this.lblMails.Location = new Point(3, 0);
            this.lblMails.Name = "lblMails";
            this.lblMails.Size = new Size(35, 13);
            this.lblMails.TabIndex = 0;
            this.lblMails.Text = "Mails";
            // 
            // lblCalendars
            // 
            this.lblCalendars.AutoSize = true;
            this.lblCalendars.Location = new Point(3, 26);
            this.lblCalendars.Name = "lblCalendars";
            this.lblCalendars.Size = new Size(65, 13);
            this.lblCalendars.TabIndex = 1;
            this.lblCalendars.Text = "Calendars";
            // 
            // lblNotes
            // 
            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new Point(3, 132);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new Size(39, 13);
            this.lblNotes.TabIndex = 10;
            this.lblNotes.Text = "Notes";
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = Properties.Resources.back3;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 198);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(200, 30);
            this.panel2.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(75, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(48, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.tableLayoutPanel1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 28);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(200, 170);
            this.panel3.TabIndex = 3;
            // 
            // ToolTipForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "ToolTipForm";
            this.ClientSize = new Size(200, 228);
            this.ControlBox = false;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToolTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.ToolTipForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
