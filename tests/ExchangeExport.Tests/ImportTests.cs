/*
 * Drives the import page of MainForm: Page puts an ImportToMailBoxUsrCntrl into the main panel
 * with (PST, mailbox) rows in its grid, and Import presses its import button while Answer fills
 * the Exchange details dialog and holds the status report open. SeedPst builds a PST by copying a
 * seed mailbox's top-level folders, so a test's source counts come from that mailbox. Counts reads
 * folder item counts from a mailbox or a PST through the RDO classes, and the tests compare those
 * counts before and after an import. Most tests call StandIns.Init first and give new mailboxes a
 * random alias so that runs do not collide.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using Redemption;
using Xunit;

namespace ExchangeExport.Tests
{
    /// <summary>
    /// Import of PST files into Exchange mailboxes: the import page, the Exchange details dialog,
    /// the user creation and ExportToExchangeMailBox, against the stand-ins.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// Entered in the details dialog and asserted afterwards as the store name a new details
        /// dialog shows.
        /// </summary>
        private const string Store = "Mailbox Store (EXCH01)";

        // Fills the Exchange details dialog and presses OK; keeps the status report open until the import ends
        // (reacting to its OK button, not waiting inside the program's own message loop).
        private static Func<Form, DialogResult> Answer(string server, string store, List<string> report = null)
        {
            // Answers every dialog: the details form is filled and OK pressed, then falls through
            // to return OK; a StatusReport is held open with the given report list; any other form
            // gets OK.
            return form =>
            {
                ExchangeDtlsForm details = form as ExchangeDtlsForm;
                if (details != null)
                {
                    details.txtServerName.Text = server;
                    details.txtDomainName.Text = "example.com";
                    details.txtExchServerName.Text = "EXCH01";
                    details.txtMailStoreName.Text = store;
                    details.txtUserName.Text = "Administrator";
                    details.txtPassword.Text = "Passw0rd!";
                    details.btnOK.PerformClick();
                }
                StatusReport status = form as StatusReport;
                if (status != null)
                    return StandIns.KeepOpenUntilDone(status, report);
                return DialogResult.OK;
            };
        }

        // The import page shown in the main window, with the given (PST, mailbox) rows.
        private static ImportToMailBoxUsrCntrl Page(MainForm form, bool demo, params string[] rows)
        {
            // Replaces whatever the main panel holds with the new page before the form is shown.
            ImportToMailBoxUsrCntrl page = new ImportToMailBoxUsrCntrl(form, demo);
            form.m_flg_Close = 1;
            form.mainPanel.Controls.Clear();
            form.mainPanel.Controls.Add(page);
            form.Show();
            DataGridView grid = StandIns.Get<DataGridView>(page, "dgViewForPSTColl");
            // Rows are taken in pairs of PST path and mailbox name; an odd trailing value is
            // ignored, e.g. ("a.pst", "alice", "b.pst") adds one row.
            for (int i = 0; i + 1 < rows.Length; i += 2) grid.Rows.Add(rows[i], rows[i + 1]);
            return page;
        }

        private static string Import(bool removeDuplicates, List<string> report, params string[] rows)
        {
            // Returns closer.All, the text of every dialog shown during the import, which the
            // tests search for messages.
            using (DialogCloser closer = new DialogCloser(Answer("dc01.example.com", Store, report)))
            using (MainForm form = new MainForm(false))
            {
                ImportToMailBoxUsrCntrl page = Page(form, false, rows);
                StandIns.Get<CheckBox>(page, "chk_RmvDuplcate").Checked = removeDuplicates;
                page.btn_Import.PerformClick();
                return closer.All;
            }
        }

        // A PST holding a copy of a seed mailbox, written through the Redemption stand-in.
        private static string SeedPst(string alias, bool withNewMail = false)
        {
            // Each call gets a new temp folder, and the file is named after the alias.
            string pst = Path.Combine(StandIns.NewTempDir("import"), alias + ".pst");
            RDOSession session = new RDOSessionClass();
            session.LogonExchangeMailbox(alias, "EXCH01");
            // Stores[1] is the session's first store, the mailbox just logged on.
            RDOStore mailbox = session.Stores[1];
            RDOPstStore store = session.LogonPstStore(pst, 1, alias, null, null);
            foreach (RDOFolder folder in mailbox.IPMRootFolder.Folders) folder.CopyTo(store.IPMRootFolder);
            // Adds one more item of type 0 to the PST's first top-level folder; the
            // remove-duplicates test expects it to land in Inbox as the only new mail.
            if (withNewMail) store.IPMRootFolder.Folders[1].Items.Add(0).Save();
            session.Logoff();
            return pst;
        }

        // "path:item type" -> item count, of a mailbox or a PST read back through the stand-in.
        private static Dictionary<string, int> Counts(string mailbox, string pst = null)
        {
            RDOSession session = new RDOSessionClass();
            // With a PST path the PST is opened; otherwise the named mailbox on EXCH01 is logged
            // on instead.
            RDOStore store = pst == null ? null : session.LogonPstStore(pst, 1, "", null, null);
            if (store == null)
            {
                session.LogonExchangeMailbox(mailbox, "EXCH01");
                store = session.Stores[1];
            }
            var counts = new Dictionary<string, int>();
            Action<RDOFolder, string> walk = null;
            walk = (folder, path) =>
            {
                foreach (RDOFolder sub in folder.Folders)
                {
                    // The key joins folder path, name and default item type, e.g.
                    // "/Inbox/Projects:0"; only direct items are counted, and the root itself gets
                    // no entry.
                    counts[path + "/" + sub.Name + ":" + sub.DefaultItemType] = sub.Items.Count;
                    walk(sub, path + "/" + sub.Name);
                }
            };
            walk(store.IPMRootFolder, "");
            session.Logoff();
            return counts;
        }

        private static int OfType(Dictionary<string, int> counts, int type)
        {
            // Sums the counts of every folder whose key ends with ":type"; type 0 gives all mail
            // folders.
            return counts.Where(c => c.Key.EndsWith(":" + type)).Sum(c => c.Value);
        }

        [Fact]
        public void PstIsImportedIntoANewMailboxWhoseUserIsCreated()
        {
            StandIns.Init();
            string pst = SeedPst("bob");
            // "imp" plus 8 hex digits of a new GUID, so each run creates a mailbox that does not
            // exist yet.
            string alias = "imp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            List<string> report = new List<string>();

            string alerts = Import(false, report, pst, alias);

            Assert.Contains("imported into the Exchange Server successfully", alerts);
            // Looks the new alias up by mailNickname to confirm that the user was created under
            // CN=Users.
            DirectorySearcher search = new DirectorySearcher(new DirectoryEntry("LDAP://dc01.example.com", "Administrator", "Passw0rd!"),
                "(mailNickname=" + alias + ")");
            Assert.EndsWith("/CN=" + alias + ",CN=Users,DC=example,DC=com", search.FindOne().Path);
            Dictionary<string, int> source = Counts(null, pst), target = Counts(alias);
            Assert.NotEmpty(source);
            // Every source folder must exist in the target with the same count; the indexer throws
            // if a folder is missing.
            Assert.All(source, f => Assert.Equal(f.Value, target[f.Key]));
            // the report's columns: mails, contacts, calendars, journals, tasks, notes
            Assert.Equal(alias + "," + string.Join(",", new[] { 0, 2, 1, 4, 3, 5 }.Select(t => OfType(source, t))), Assert.Single(report));
            // A new details dialog shows the store name entered during the import.
            using (ExchangeDtlsForm details = new ExchangeDtlsForm())
                Assert.Equal(Store, details.txtMailStoreName.Text);
        }

        [Fact]
        public void PstImportedAgainWithRemoveDuplicatesAddsOnlyNewItemsAndReportsTheOthers()
        {
            StandIns.Init();
            string pst = SeedPst("alice", true);
            // The duplicate report is written next to the program; deleting it first means the
            // lines read below come only from this import.
            string csv = Application.StartupPath + @"\Duplicate Report.csv";
            File.Delete(csv);
            Dictionary<string, int> before = Counts("alice"), source = Counts(null, pst);
            List<string> report = new List<string>();

            Import(true, report, pst, "alice");

            // Only the new mail is added: the expected mailbox equals the counts from before with
            // one more Inbox mail.
            before["/Inbox:0"]++;
            Assert.Equal(before, Counts("alice"));
            Assert.Equal("alice,1,0,0,0,0,0", Assert.Single(report));
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("FolderPath,Subject,SenderEmailAddress", lines[0]);
            // every mail, contact, appointment, task and journal item but the new mail
            Assert.Equal(Enumerable.Range(0, 5).Sum(t => OfType(source, t)) - 1, lines.Length - 1);
            Assert.Contains(@"\Inbox\Projects,Projects: status,bob@example.com", lines);
        }

        [Fact]
        public void PstImportedWithoutRemoveDuplicatesAddsItemsToSubfoldersTheMailboxAlreadyHas()
        {
            StandIns.Init();
            string pst = SeedPst("alice");
            // Without duplicate removal, each item of a subfolder the mailbox already has is added
            // once more, doubling its count.
            int before = Counts("alice")["/Inbox/Projects:0"];

            Import(false, new List<string>(), pst, "alice");

            Assert.Equal(2 * before, Counts("alice")["/Inbox/Projects:0"]);
        }

        [Fact]
        public void PstImportedWithRemoveDuplicatesCreatesEachMissingFolderWithItsItemType()
        {
            StandIns.Init();
            string pst = Path.Combine(StandIns.NewTempDir("import"), "folders.pst");
            RDOSession session = new RDOSessionClass();
            RDOFolder root = session.LogonPstStore(pst, 1, "folders", null, null).IPMRootFolder;
            // one item in each: 9 calendar, 10 contacts, 13 tasks, 11 journal folders (rdoDefaultFolders)
            foreach (var f in new[] { ("Calendar", 9), ("Holidays", 9), ("Partners", 10), ("Chores", 13), ("Diary", 11) })
                root.Folders.Add(f.Item1, f.Item2).Items.Add(null).Save();
            session.Logoff();
            string alias = "imp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // the calendar's other name as set in the program's .config (Mono keeps the configuration it has read)
            object system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var settings = ((System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system)).AppSettings.Settings;
            settings["CalenderAltName"].Value = "Kalender";
            try
            {
                Import(true, new List<string>(), pst, alias);
            }
            finally
            {
                settings["CalenderAltName"].Value = "";
            }

            Dictionary<string, int> target = Counts(alias);
            // The Calendar folder must arrive as Kalender with item type 1; the other folders keep
            // their names and get types 1, 2, 3 and 4.
            foreach (string folder in new[] { "/Kalender:1", "/Holidays:1", "/Partners:2", "/Chores:3", "/Diary:4" })
                Assert.True(target.TryGetValue(folder, out int count) && count == 1, folder);
        }

        [Fact]
        public void MailboxNamesAreCheckedBeforeTheExchangeDetails()
        {
            StandIns.Init();
            // Each pair is a mailbox entry and the alert it must raise; Assert.Single on Texts
            // shows that the name check stops the import before the details dialog opens.
            foreach (string[] row in new[] {
                new[] { "<Enter Mailbox Name>", "Please enter the mailbox names" },
                new[] { "new#user", "Please enter only alphabets" } })
            {
                using (DialogCloser closer = new DialogCloser())
                using (MainForm form = new MainForm(false))
                {
                    Page(form, false, "/tmp/a.pst", row[0]).btn_Import.PerformClick();
                    Assert.Contains(row[1], Assert.Single(closer.Texts), StringComparison.OrdinalIgnoreCase);
                }
            }
            using (DialogCloser closer = new DialogCloser())
            using (MainForm form = new MainForm(false))
            {
                ImportToMailBoxUsrCntrl page = Page(form, false, "/tmp/a.pst", "alice", "/tmp/b.pst", "bob", "/tmp/c.pst", "carol");
                DataGridView grid = StandIns.Get<DataGridView>(page, "dgViewForPSTColl");
                foreach (string[] edit in new[] { new[] { "1", "alice" }, new[] { "2", "dave" } })
                {
                    // Edits go through the grid's editing control so the grid's edit handlers run:
                    // row 1 becomes alice, duplicating row 0, and row 2 becomes dave.
                    grid.CurrentCell = grid[1, int.Parse(edit[0])];
                    grid.BeginEdit(false);
                    grid.EditingControl.Text = edit[1];
                    grid.EndEdit();
                }
                page.btn_Import.PerformClick();
                Assert.Contains("Mailbox named \"alice\" already added in the list", closer.All);
                // The alert naming each duplicate comes first; the closing request for unique
                // names is the last dialog.
                Assert.EndsWith("Please enter unique mailbox names to proceed further.", closer.Texts.Last());
            }
        }

        [Fact]
        public void ExchangeDetailsWithAWrongMailStoreOrAnUnreachableServerDoNotPass()
        {
            StandIns.Init();
            foreach (string[] check in new[] {
                new[] { "dc01.example.com", "Mailbox Store (EXCH99)", "Mail store \"Mailbox Store (EXCH99)\" not found" },
                new[] { "nohost.invalid", Store, "Unable to connect to the Exchange Server" } })
            {
                using (DialogCloser closer = new DialogCloser(Answer(check[0], check[1])))
                using (ExchangeDtlsForm details = new ExchangeDtlsForm())
                {
                    // Answer fills the form and presses OK; m_bIsSuccessful must remain false for
                    // both the wrong store and the unreachable server.
                    details.ShowDialog();
                    Assert.False(details.m_bIsSuccessful);
                    Assert.Contains(check[2], closer.All);
                }
            }
        }

        [Fact]
        public void PstListTakesADroppedPstOnceAndTheDemoVersionOnlyOne()
        {
            StandIns.Init();
            using (DialogCloser closer = new DialogCloser())
            using (MainForm form = new MainForm(true))
            {
                ImportToMailBoxUsrCntrl page = Page(form, true);
                DataGridView grid = StandIns.Get<DataGridView>(page, "dgViewForPSTColl");
                // OnDragDrop is protected, so the drop is simulated through reflection on the
                // page.
                MethodInfo drop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
                // The same PST twice, then a .txt file: one row results, and only the duplicate
                // raises an alert, as Assert.Single shows.
                foreach (string file in new[] { "/tmp/a.pst", "/tmp/a.pst", "/tmp/a.txt" })
                    drop.Invoke(page, new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All) });
                Assert.Equal(1, grid.Rows.Count);
                Assert.Contains("PST file named \"/tmp/a.pst\" is already present in the list.", Assert.Single(closer.Texts));
                // In the demo version the Add Folder button is disabled.
                Assert.False(StandIns.Get<Button>(page, "btnAddFolder").Enabled);

                grid.Rows[0].Cells[1].Value = "one";
                grid.Rows.Add("/tmp/b.pst", "two");
                page.btn_Import.PerformClick();
                // Two rows in the demo version stop the import, with this alert as the last
                // dialog.
                Assert.EndsWith("Demo Version allow only one PST file to import at a time.", closer.Texts.Last());
            }
        }

        [Fact]
        public void RemoveTakesTheSelectedPstOffTheList()
        {
            StandIns.Init();
            using (new DialogCloser())
            using (MainForm form = new MainForm(false))
            {
                ImportToMailBoxUsrCntrl page = Page(form, false, "/tmp/a.pst", "alice");
                DataGridView grid = StandIns.Get<DataGridView>(page, "dgViewForPSTColl");
                Button remove = StandIns.Get<Button>(page, "btnRemove");
                remove.Enabled = true; // as after Add File(s)
                grid.Rows[0].Selected = true;
                remove.PerformClick();
                Assert.Equal(0, grid.Rows.Count);
                // Once the list is empty, Remove is disabled again.
                Assert.False(remove.Enabled);
            }
        }

        [Fact]
        public void ExchangeDetailsReportAMissingMailStoreWhenAMailUserHasNoMailbox()
        {
            StandIns.Init();
            // A user with mail and mailNickname but no mailbox is created directly under CN=Users
            // and removed again in the finally block.
            string name = "mail" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DirectoryEntry users = new DirectoryEntry("LDAP://dc01.example.com/CN=Users,DC=example,DC=com", "Administrator", "Passw0rd!");
            DirectoryEntry user = users.Children.Add("CN=" + name, "user");
            user.Properties["objectClass"].Value = "user";
            user.Properties["mail"].Value = name + "@example.com";
            user.Properties["mailNickname"].Value = name;
            user.CommitChanges();
            try
            {
                using (DialogCloser closer = new DialogCloser(Answer("dc01.example.com", "Mailbox Store (EXCH99)")))
                using (ExchangeDtlsForm details = new ExchangeDtlsForm())
                {
                    details.ShowDialog();
                    // The wrong store is still reported as not found, even with this user present
                    // in the directory.
                    Assert.Contains("Mail store \"Mailbox Store (EXCH99)\" not found", closer.All);
                }
            }
            finally
            {
                users.Children.Remove(user);
            }
        }
    }
}
