/*
 * Drives the PST search dialog and the list view it fills. The first test opens the dialog from
 * the import page and answers it in a DialogCloser callback that runs on the dialog's own thread,
 * so searching, waiting and checking all happen while the dialog is modal. The values read there
 * are kept in locals and asserted once the page holds the chosen file. The second test opens the
 * dialog directly after seeding its static notifier, and the third checks XPListView groups and
 * item events without any window.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrinoVex;
using PrinoVex.ExportImportMigration;
using PrinoVex.UIFramework;
using Xunit;

namespace ExchangeExport.Tests
{
    public class SearchTests
    {
        [Fact]
        public void SearchListsPstFilesUnderThisMachineAndAddsTheCheckedOne()
        {
            // Forces the StandIns static constructor to run, so the Exchange seeds are copied and
            // REDEMPTION_EXCHANGE_DIR is set before MainForm is built.
            StandIns.Init();
            string dir = StandIns.NewTempDir("search");
            // One file sits at the top and one in a subfolder, so two results show that the search
            // descends into subdirectories.
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.pst"), "a");
            File.WriteAllText(Path.Combine(dir, "sub", "b.pst"), "b");
            string[] groups = null;
            int inGroup = 0;
            using (new DialogCloser(form =>
            {
                var search = (PrinoVex_Search)form;
                search.txtFolder.Text = dir;
                search.btnSearch.PerformClick();
                // The search fills the list asynchronously, and this callback is blocking the
                // dialog's thread. Pumping messages every 50 ms for at most 100 rounds (about five
                // seconds) lets the results arrive.
                for (int i = 0; i < 100 && search.lstViewFiles.Items.Count < 2; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                groups = search.lstViewFiles.Groups.Cast<ListViewGroup>().Select(g => g.Header).ToArray();
                // Both files are expected in the single group, whose header is the machine name.
                inGroup = search.lstViewFiles.Groups[0].Items.Count;
                search.lstViewFiles.Items.Cast<ListViewItem>().Single(it => it.Text == "b.pst").Checked = true;
                search.btnOK.PerformClick();
                return DialogResult.OK;
            }))
            using (MainForm main = new MainForm(true))
            {
                main.Show();
                ((MigrationOptionUsrControl)main.mainPanel.Controls[0]).btnImportToMailbox.PerformClick();
                var page = (ImportToMailBoxUsrCntrl)main.mainPanel.Controls[0];
                ((Button)page.Controls.Find("btnSearch", true)[0]).PerformClick();
                var grid = (DataGridView)page.Controls.Find("dgViewForPSTColl", true)[0];

                Assert.Equal(new[] { Environment.MachineName }, groups);
                Assert.Equal(2, inGroup);
                // Only the checked b.pst reaches the grid, with the placeholder mailbox name in
                // the second column.
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(Path.Combine(dir, "sub", "b.pst"), grid.Rows[0].Cells[0].Value);
                Assert.Equal("<Enter Mailbox Name>", grid.Rows[0].Cells[1].Value);
                Assert.False(page.Controls.Find("btnAddFolder", true)[0].Enabled); // demo version: no Add Folder
                main.m_flg_Close = 1;
                main.Close();
            }
        }

        [Fact]
        public void SearchResultsAreStillShownAfterAFileListWasStored()
        {
            string dir = StandIns.NewTempDir("stored");
            File.WriteAllText(Path.Combine(dir, "c.pst"), "c");
            using (PrinoVex_Search search = new PrinoVex_Search(null))
            {
                search.Show();
                // The notifier is a private static field, so a list stored here is shared with
                // every search dialog in the process.
                var notifier = (SearchNotifier)typeof(PrinoVex_Search).GetField("m_objNotifier", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                notifier.StorePSTList(new ArrayList { Path.Combine(dir, "c.pst") });
                search.txtFolder.Text = dir;
                search.btnSearch.PerformClick();
                for (int i = 0; i < 100 && search.lstViewFiles.Items.Count < 1; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(new[] { "c.pst" }, search.lstViewFiles.Items.Cast<ListViewItem>().Select(it => it.Text).ToArray());
                search.Close();
            }
        }

        [Fact]
        public void ItemAddedWithGroupIndexIsShownInThatGroupAndEventsFire()
        {
            using (XPListView view = new XPListView())
            {
                view.Groups.Add("one", "one");
                view.Groups.Add("two", "two");
                int added = 0, removed = 0;
                view.Items.ItemAdded += (s, e) => added++;
                view.Items.ItemRemoved += (s, e) => removed++;

                // The last argument, 1, is the group index, so the item is expected to join the
                // second group.
                XPListViewItem item = view.Items.Add("x.pst", -1, 1);

                Assert.Same(view.Groups[1], item.Group);
                Assert.Same(item, ((ListView)view).Items[0]);
                view.Items.Remove(item);
                Assert.Empty(((ListView)view).Items);
                Assert.Equal(1, added);
                Assert.Equal(1, removed);
            }
        }
    }
}
