/*
 * Checks the main window's page switching. It opens on the options control, and the import choice
 * replaces that with the import page. Home brings the options back, and the export choice shows
 * the form's own export control with the date filter flag at zero.
 */
using System.Linq;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using Xunit;

namespace ExchangeExport.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensOnOptionsAndEachChoiceShowsItsPage()
        {
            StandIns.Init();
            // With no answer given, this closes any modal window the pages open.
            using (new DialogCloser())
            using (MainForm form = new MainForm(true))
            {
                form.Show();
                var options = (MigrationOptionUsrControl)form.mainPanel.Controls.Cast<Control>().Single();

                options.btnImportToMailbox.PerformClick();
                Assert.IsType<ImportToMailBoxUsrCntrl>(form.mainPanel.Controls.Cast<Control>().Single());

                form.homeToolStripButton.PerformClick();
                options = (MigrationOptionUsrControl)form.mainPanel.Controls.Cast<Control>().Single();
                options.btnExportToPst.PerformClick();
                Assert.Same(form.m_ExprttopstUC, form.mainPanel.Controls.Cast<Control>().Single());
                Assert.Equal(0, form.m_flagDateFilter);

                form.m_flg_Close = 1;
                form.Close();
            }
        }
    }
}
