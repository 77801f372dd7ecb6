/*
 * Builds the start page with two SysButton options, each beside a description label. A click swaps
 * the main form's panel to a newly created export or import page. The main form and the demo flag
 * passed in are handed on to that page, and each click builds a new page instead of reusing an
 * earlier one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Tools.SysButton;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// The options page: export mailboxes to PST files, or import PST files into mailboxes.
    /// </summary>
    public class MigrationOptionUsrControl : UserControl
    {
        private MainForm m_objMainForm;
        private bool m_bIsDemoVersion;
        public SysButton btnExportToPst;
        public SysButton btnImportToMailbox;

        public MigrationOptionUsrControl(MainForm p_objMainForm, bool p_bIsDemoVersion)
        {
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemoVersion;
            // Tops of 40 and 110 leave a 30-pixel gap between the two 40-pixel-high buttons (40 +
            // 40 = 80, next at 110).
            btnExportToPst = addOption("Export mailboxes to PST", "Export Exchange mailboxes to Outlook PST files.", 40);
            btnImportToMailbox = addOption("Import PST to mailboxes", "Import Outlook PST files into Exchange mailboxes.", 110);
            btnExportToPst.Click += new EventHandler(this.btnExportToPst_Click);
            btnImportToMailbox.Click += new EventHandler(this.btnImportToMailbox_Click);
        }

        private SysButton addOption(string p_strText, string p_strDescription, int p_iTop)
        {
            SysButton btnOption = new SysButton();
            btnOption.Text = p_strText;
            btnOption.Location = new Point(40, p_iTop);
            btnOption.Size = new Size(200, 40);
            Label lblDescription = new Label();
            lblDescription.Text = p_strDescription;
            // The label starts 20 pixels right of the button's edge (40 + 200 = 240, label at
            // 260). It sits 12 pixels below the button's top so its text falls near the middle of
            // the 40-pixel button.
            lblDescription.Location = new Point(260, p_iTop + 12);
            lblDescription.AutoSize = true;
            this.Controls.Add(btnOption);
            this.Controls.Add(lblDescription);
            return btnOption;
        }

        private void showPage(UserControl p_objPage)
        {
            p_objPage.Dock = DockStyle.Fill;
            // Clearing first leaves only the new page in the panel. WinForms removes the old
            // controls here but does not dispose them.
            m_objMainForm.mainPanel.Controls.Clear();
            m_objMainForm.mainPanel.Controls.Add(p_objPage);
        }

        private void btnExportToPst_Click(object sender, EventArgs e)
        {
            // The export page is also kept on the main form in m_ExprttopstUC, while the import
            // page below is only placed in the panel.
            m_objMainForm.m_ExprttopstUC = new ExportToPstUsrCntrl(m_objMainForm, m_bIsDemoVersion);
            m_objMainForm.m_flagDateFilter = 0;
            showPage(m_objMainForm.m_ExprttopstUC);
        }

        private void btnImportToMailbox_Click(object sender, EventArgs e)
        {
            showPage(new ImportToMailBoxUsrCntrl(m_objMainForm, m_bIsDemoVersion));
        }
    }
}
