/*
 * Report window for a run, with a grid of mailboxes in progress above a grid of completed ones.
 * The constructor builds the same seven columns in both grids. For report type 1, every
 * in-progress column after Mailbox is an image column; any other type uses text throughout. OK and
 * Save Report start disabled, and whoever enables OK also enables Save through EnabledChanged.
 * With no control box, OK is the way to close. Save Report writes the completed grid to a CSV
 * file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Report of an export (2) or import (1) run: mailboxes in progress above, finished ones below.
    /// </summary>
    public class StatusReport : Form
    {
        #region Designer Variables
        /// <summary>
        /// Public so the code running the migration can fill the grids and status text.
        /// </summary>
        public DataGridView grdvwCurrent;
        public DataGridView grdvwComplete;
        public Button btnOk;
        public Button btnSaveReport;
        public ToolStripStatusLabel toolStripStatusLabel1;
        private StatusStrip statusStrip1;
        private Label lblCurrent;
        private Label lblComplete;
        private Panel pnlButtons;
        private SaveFileDialog saveFileDialog1;
        #endregion Designer Variables

        public int flag_StatusReport;
        /// <summary>
        /// Shared by both grids' headers and the CSV header line, so the column order must match
        /// the values written into the rows.
        /// </summary>
        private static readonly string[] m_strColumns = { "Mailbox", "Mails", "Contacts", "Calendars", "Journals", "Tasks", "Notes" };
        public static ILog m_objLogFile = LogManager.GetLogger("StatusReport class");

        /// <param name="p_iReportType">1: import (status images), 2: export (counts).</param>
        public StatusReport(int p_iReportType)
        {
            InitializeComponent();
            flag_StatusReport = p_iReportType;
            for (int i = 0; i < m_strColumns.Length; i++)
            {
                // For type 1, column 0 (Mailbox) stays text and columns 1 to 6 become image
                // columns; type 2 makes all seven text columns.
                DataGridViewColumn colCurrent = (p_iReportType == 1 && i > 0) ? (DataGridViewColumn)new DataGridViewImageColumn() : new DataGridViewTextBoxColumn();
                colCurrent.HeaderText = m_strColumns[i];
                grdvwCurrent.Columns.Add(colCurrent);
                grdvwComplete.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = m_strColumns[i] });
            }
            // Worker threads Invoke on this form before ShowDialog runs.
            IntPtr hWnd = this.Handle;
        }

        private void btnOk_EnabledChanged(object sender, EventArgs e)
        {
            // Keeps saving unavailable until the run is marked finished by enabling OK.
            btnSaveReport.Enabled = btnOk.Enabled;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSaveReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the dialog writes nothing.
                if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // An existing file of the chosen name is overwritten.
                using (StreamWriter writer = new StreamWriter(saveFileDialog1.FileName))
                {
                    writer.WriteLine(string.Join(",", m_strColumns));
                    foreach (DataGridViewRow dgRow in grdvwComplete.Rows)
                    {
                        string[] strCells = new string[dgRow.Cells.Count];
                        for (int i = 0; i < strCells.Length; i++)
                        {
                            // An empty cell yields an empty string from Convert.ToString, so it is
                            // written as nothing between the commas.
                            strCells[i] = Convert.ToString(dgRow.Cells[i].Value);
                            if (strCells[i].Contains(",") || strCells[i].Contains("\""))
                            {
                                // Quotes a cell containing a comma or quote and doubles its
                                // quotes; a cell holding a,"b" is written as "a,""b""".
                                strCells[i] = "\"" + strCells[i].Replace("\"", "\"\"") + "\"";
                            }
                        }
                        writer.WriteLine(string.Join(",", strCells));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class btnSaveReport_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                // After a failure the user is told the target name, which may be the default
                // "Status Report.csv".
                MessageBox.Show("Unable to save the report to \"" + saveFileDialog1.FileName + "\".", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #region Designer Code
        /// <summary>
        /// Docked controls take their edge in reverse order of adding. The status strip and button
        /// panel therefore sit at the bottom, the in-progress label and grid stack at the top, and
        /// the completed grid fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.grdvwCurrent = new DataGridView();
            this.grdvwComplete = new DataGridView();
            this.btnOk = new Button();
            this.btnSaveReport = new Button();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.lblCurrent = new Label();
            this.lblComplete = new Label();
            this.pnlButtons = new Panel();
            this.saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();
            foreach (DataGridView grdvw in new DataGridView[] { this.grdvwCurrent, this.grdvwComplete })
            {
                grdvw.AllowUserToAddRows = false;
                grdvw.AllowUserToDeleteRows = false;
                grdvw.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                grdvw.BackgroundColor = Color.White;
                grdvw.Dock = DockStyle.Top;
                grdvw.Height = 150;
                grdvw.ReadOnly = true;
                grdvw.RowHeadersVisible = false;
            }
            this.grdvwCurrent.Name = "grdvwCurrent";
            this.grdvwComplete.Name = "grdvwComplete";
            this.grdvwComplete.Dock = DockStyle.Fill;
            // 
            // lblCurrent / lblComplete
            // 
            this.lblCurrent.Dock = DockStyle.Top;
            this.lblCurrent.Height = 22;
            this.lblCurrent.Text = "In progress";
            this.lblCurrent.TextAlign = ContentAlignment.MiddleLeft;
            this.lblComplete.Dock = DockStyle.Top;
            this.lblComplete.Height = 22;
            this.lblComplete.Text = "Completed";
            this.lblComplete.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnOk / btnSaveReport
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new Point(505, 7);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnOk.EnabledChanged += new EventHandler(this.btnOk_EnabledChanged);
            this.btnSaveReport.Enabled = false;
            this.btnSaveReport.Location = new Point(400, 7);
            this.btnSaveReport.Name = "btnSaveReport";
            this.btnSaveReport.Size = new Size(95, 23);
            this.btnSaveReport.Text = "Save Report";
            this.btnSaveReport.Click += new EventHandler(this.btnSaveReport_Click);
            this.pnlButtons.Controls.Add(this.btnSaveReport);
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 38;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.Add(this.toolStripStatusLabel1);
            this.toolStripStatusLabel1.Text = "Processing...";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.FileName = "Status Report.csv";
            this.saveFileDialog1.Filter = "CSV files (*.csv)|*.csv";
            // 
            // StatusReport
            // 
            this.ClientSize = new Size(590, 420);
            this.ControlBox = false;
            this.Controls.Add(this.grdvwComplete);
            this.Controls.Add(this.lblComplete);
            this.Controls.Add(this.grdvwCurrent);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "StatusReport";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = MessageClass.strAppTitle + " - Status Report";
            this.ResumeLayout(false);
        }
        #endregion Designer Code
    }
}
