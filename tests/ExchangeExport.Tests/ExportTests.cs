/*
 * Drives the export-to-PST pages of MainForm through their own controls, with a DialogCloser
 * answering each dialog the program raises. Open builds the form, in full or demo mode, presses
 * the options page's export button and returns the export page with the single domain node of its
 * directory tree. Filter checks CAROL and moves to the date filter page. Browse sets the
 * destination, and Export then presses the final export button, collecting the status report rows
 * followed by the lines of the CSV the report saves. Contents reads a written PST back through the
 * RDO classes, so tests can compare folder and item paths; the helpers must run in the order Open,
 * Filter, Browse, Export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using PrinoVex.ExportMigration;
using PrinoVex.Gadgets;
using Redemption;
using Xunit;

namespace ExchangeExport.Tests
{
    /// <summary>
    /// Export of mailboxes to PST files: the directory tree, the mailbox details, the selection,
    /// the date filter page and ExportToPst, against the stand-ins.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// Single throws when no child, or more than one, has this text, so a missing or duplicated
        /// node fails the test at the lookup itself.
        /// </summary>
        private static TreeNode Child(TreeNode parent, string text)
        {
            return parent.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        private static IEnumerable<string> All(TreeNodeCollection nodes)
        {
            // Flattens the tree depth-first: each node's text comes before the texts of all its
            // descendants, so a DoesNotContain check covers every level.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Text }.Concat(All(n.Nodes)));
        }

        // The export page reached from the options page, its directory read.
        private static MainForm Open(bool demo, out ExportToPstUsrCntrl page, out TreeNode domain)
        {
            StandIns.Init();
            MainForm form = new MainForm(demo);
            form.m_flg_Close = 1;
            form.Show();
            ((MigrationOptionUsrControl)form.mainPanel.Controls[0]).btnExportToPst.PerformClick();
            page = form.m_ExprttopstUC;
            // Single also asserts that the directory tree has exactly one root, the domain; every
            // lookup in the tests starts from it.
            domain = StandIns.Get<TreeView>(page, "tvwExchDomain").Nodes.Cast<TreeNode>().Single();
            return form;
        }

        // Carol checked, Next: the date filter page with Journal and Notes left out, mails of 2024 only.
        private static UsrCntl_DateFilter Filter(MainForm form, ExportToPstUsrCntrl page, TreeNode domain)
        {
            // CAROL must be checked before Next, since with no mailbox selected Next only alerts,
            // as the demo test shows.
            Child(Child(Child(domain, "Sales"), "East"), "CAROL").Checked = true;
            page.btn_Next.PerformClick();
            UsrCntl_DateFilter filter = form.m_DatefilterUC;
            // With Journal and Notes unchecked and only mails received in 2024, the expected
            // report row CAROL,4,2,2,0,2,0 has 0 in its Journals and Notes columns.
            filter.chkJournal.Checked = false;
            StandIns.Get<CheckBox>(filter, "chkNotes").Checked = false;
            StandIns.Get<CheckBox>(filter, "chkbx_RcvdInterval").Checked = true;
            StandIns.Get<DateTimePicker>(filter, "dtp_From").Value = new DateTime(2024, 1, 1);
            StandIns.Get<DateTimePicker>(filter, "dtp_To").Value = new DateTime(2024, 12, 31);
            return filter;
        }

        private static void Browse(UsrCntl_DateFilter filter, string folder)
        {
            // The path is set before Browse is pressed so the browse handler takes it as the
            // destination; until then the final export button stays disabled, as ExportAlerts
            // asserts.
            StandIns.Get<FolderBrowserDialog>(filter, "folderBrowserdlg").SelectedPath = folder;
            StandIns.Get<Button>(filter, "btnBrowse").PerformClick();
        }

        // Exports Carol into dest, options set on the date filter page; returns the rows of the status report
        // and of the report it saved. The report stays open until the run ends (closing it earlier ends the
        // program's run); a run that has not ended within a minute is cut short and its rows start with "unfinished".
        private static List<string> Export(string dest, Action<UsrCntl_DateFilter> options = null)
        {
            // Shared by the timer, the report callback and the caller: the status report rows come
            // first, the saved CSV lines after them.
            List<string> rows = new List<string>();
            string csv = Path.Combine(dest, "report.csv");
            // Every dialog raised during the run passes through here: a StatusReport is held open
            // with a time limit, and any other form gets its Save button pressed, if it has one,
            // and is answered OK.
            Func<Form, DialogResult> answer = f =>
            {
                StatusReport report = f as StatusReport;
                if (report != null)
                {
                    // 60000 ms: on its first tick the timer disposes itself, marks the rows
                    // "unfinished" and enables the report's OK button, so the run is cut short as
                    // described above.
                    System.Windows.Forms.Timer limit = new System.Windows.Forms.Timer { Interval = 60000, Enabled = true };
                    limit.Tick += (s, e) => { limit.Dispose(); rows.Add("unfinished"); report.btnOk.Enabled = true; };
                    // Disposing on close stops the timer from ticking after a report that ended in
                    // time, which would otherwise add "unfinished" to rows already returned.
                    report.FormClosed += (s, e) => limit.Dispose();
                    // The callback saves the report to report.csv in dest, appends its lines (none
                    // if the file was not written) and deletes it, so dest holds only PST files
                    // for the file-name check.
                    return StandIns.KeepOpenUntilDone(report, rows, () =>
                    {
                        StandIns.Get<SaveFileDialog>(report, "saveFileDialog1").FileName = csv;
                        report.btnSaveReport.PerformClick();
                        rows.AddRange(File.Exists(csv) ? File.ReadAllLines(csv) : new string[0]);
                        File.Delete(csv);
                    });
                }
                // Mono's save dialog takes its file name through its own Save button.
                Button save = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                if (save != null) save.PerformClick();
                return DialogResult.OK;
            };
            using (new DialogCloser(answer))
            using (MainForm form = Open(false, out ExportToPstUsrCntrl page, out TreeNode domain))
            {
                UsrCntl_DateFilter filter = Filter(form, page, domain);
                Browse(filter, dest);
                // Applied after Filter and Browse, so a test's options can override Filter's
                // choices, for example by unchecking the received-interval filter.
                if (options != null) options(filter);
                StandIns.Get<Button>(filter, "btnExportFinal").PerformClick();
            }
            return rows;
        }

        // "folder path" and "folder path/subject" of everything in a PST, read back through the stand-in.
        private static List<string> Contents(string pst)
        {
            // Items of a folder are listed before its subfolders, and each subfolder's own path
            // precedes its contents, e.g. "/Inbox", "/Inbox/Quarterly figures", then
            // "/Inbox/Reports"; the expected lists follow this order.
            RDOSession session = new RDOSessionClass();
            RDOPstStore store = session.LogonPstStore(pst, 1, "", null, null);
            List<string> found = new List<string>();
            Action<RDOFolder, string> walk = null;
            walk = (folder, path) =>
            {
                foreach (RDOMail item in folder.Items) found.Add(path + "/" + item.Subject);
                foreach (RDOFolder sub in folder.Folders)
                {
                    found.Add(path + "/" + sub.Name);
                    walk(sub, path + "/" + sub.Name);
                }
            };
            walk(store.IPMRootFolder, "");
            session.Logoff();
            return found;
        }

        [Fact]
        public void ExportPageShowsTheMailboxesUnderTheirOUs()
        {
            using (new DialogCloser())
            using (Open(false, out ExportToPstUsrCntrl page, out TreeNode domain))
            {
                Assert.Equal("EXAMPLE.COM", domain.Text);
                TreeNode sales = Child(domain, "Sales");
                // The Tag holds the mailbox's directory path and its server joined by ';'; the
                // selection list adds the display name as a third part, as the demo test shows.
                Assert.EndsWith("cn=bob;EXCH01", (string)Child(sales, "BOB").Tag);
                Assert.NotNull(Child(Child(sales, "East"), "CAROL"));
                Assert.NotNull(Child(Child(domain, "USERS"), "ALICE"));
                // The directory yields DAVE and ADMINISTRATOR, but the tree must not list them at
                // any depth.
                Assert.DoesNotContain("DAVE", All(domain.Nodes));
                Assert.DoesNotContain("ADMINISTRATOR", All(domain.Nodes));
                Assert.Equal("EXAMPLE.COM", page.lblADExchDomainNameValue.Text);
                Assert.Equal("DC01.EXAMPLE.COM", page.lblADExchActiveDirectoryNameValue.Text);
                Assert.Contains("EXCH01", page.lblADExchExchangeServerNameValue.Text);
            }
        }

        // ADReader's path for an unreachable directory: the flag is set, then its alert is shown while the
        // processing window is still open; once the alert is dismissed that window closes.
        [Fact]
        public void ProcessingWindowClosesOnceTheDirectoryAlertIsDismissed()
        {
            // The alert is found by its window text, which the test expects to be its caption and
            // message joined by " - ".
            const string title = "PrinoVex - unreachable directory";
            // showProcess runs on its own thread while obj_isCopyDone is false; after a second the
            // flag is set and the alert is raised, in the order ADReader uses.
            ObjectHolder.obj_isCopyDone = false;
            Thread processing = new Thread(new ExportToPstUsrCntrl(null, false).showProcess);
            processing.Start();
            Thread.Sleep(1000);
            ObjectHolder.obj_isCopyDone = true;
            new Thread(() => Util.ShowAlert("PrinoVex", "unreachable directory", "alert", Choice.OK, IconType.Warning)).Start();
            Form alert = null;
            // Polls up to 50 times every 100 ms, about 5 s in all; Application.OpenForms is locked
            // because other threads add and remove forms while it is read.
            for (int i = 0; i < 50 && alert == null; i++)
            {
                Thread.Sleep(100);
                lock (Application.OpenForms) alert = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
            }
            Thread.Sleep(1000);
            // The alert runs on another thread's message loop, so it is closed through
            // BeginInvoke; if it was never found, alert is null and the test fails here.
            alert.BeginInvoke(new Action(alert.Close));
            // True only if showProcess returned within 5 s of the alert being closed.
            Assert.True(processing.Join(5000));
        }

        [Fact]
        public void ViewShowsTheItemCountsOfAMailboxOrAlertsOnAnUnknownServer()
        {
            using (DialogCloser closer = new DialogCloser())
            using (Open(false, out ExportToPstUsrCntrl page, out TreeNode domain))
            {
                TreeNode carol = Child(Child(Child(domain, "Sales"), "East"), "CAROL");
                carol.TreeView.SelectedNode = carol;
                // The context-menu handler is private, so it is invoked by reflection; it works on
                // the tree's selected node, set just before.
                MethodInfo view = page.GetType().GetMethod("contextMenuForADTreeView_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                view.Invoke(page, new object[] { null, EventArgs.Empty });
                ToolTipForm tip = StandIns.Get<ToolTipForm>(page, "m_ToolTipFrm");
                // Each count label shows ":" followed by padding and the number; the order here is
                // mails, calendars, contacts, journals, tasks, notes.
                Assert.Equal(new[] { "CAROL", ":    9", ":    2", ":    2", ":    2", ":    2", ":    2" },
                    new[] { tip.lblHeader.Text, tip.lblMailsCnt.Text, tip.lblCalendarsCnt.Text, tip.lblContactsCnt.Text,
                            tip.lblJournalsCnt.Text, tip.lblTaskCnt.Text, tip.lblNotesCnt.Text });
                Control counts = tip.lblNotesCnt.Parent;
                // The Notes label's bottom, offset by its container's Top, must fit within the
                // client height of the container's parent.
                Assert.True(counts.Top + tip.lblNotesCnt.Bottom <= counts.Parent.ClientSize.Height, "Notes row cut off");

                // Pointing the Tag at EXCH99 makes the second view take the unknown-server path
                // and raise its alert.
                carol.Tag = ((string)carol.Tag).Replace("EXCH01", "EXCH99");
                view.Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Contains("Unable to contact EXCH99 for the mailbox CAROL.", closer.All);
            }
        }

        [Fact]
        public void CheckingANodeChecksItsMailboxesAndTheDemoVersionStopsAtFive()
        {
            using (DialogCloser closer = new DialogCloser())
            using (Open(true, out ExportToPstUsrCntrl page, out TreeNode domain))
            {
                // The page's list of selected mailbox entries, updated as nodes are checked and
                // unchecked.
                ArrayList selected = StandIns.Get<ArrayList>(page, "arrMailBoxes");
                TreeNode sales = Child(domain, "Sales");
                sales.Checked = true;
                // Checking an OU cascades to mailboxes at every depth below it, here BOB directly
                // and CAROL under East.
                Assert.True(Child(sales, "BOB").Checked && Child(Child(sales, "East"), "CAROL").Checked);
                Assert.Contains(selected.Cast<string>(), s => s.EndsWith("cn=carol;EXCH01;CAROL"));
                sales.Checked = false;
                Assert.Empty(selected);
                page.btn_Next.PerformClick();
                Assert.Contains("Please select the mailboxes to proceed further.", closer.All);

                // With BOB, CAROL, ALICE and five DEMO nodes the domain holds eight mailboxes, so
                // checking it exceeds the demo limit: the list stops at 5 and the alert is shown.
                for (int i = 0; i < 5; i++)
                    Child(domain, "USERS").Nodes.Add(new TreeNode("DEMO" + i) { ImageIndex = 1, SelectedImageIndex = 1, Tag = "/o=PrinoVex/cn=demo" + i + ";EXCH01" });
                domain.Checked = true;
                Assert.Equal(5, selected.Count);
                Assert.Contains("Demo version allows only 5 mailboxes to select.", closer.All);
            }
        }

        [Fact]
        public void ExportWritesThePstOfTheChosenItemsAndReportsTheCounts()
        {
            string dest = StandIns.NewTempDir("export");
            // Columns follow the CSV header: mailbox, mails, contacts, calendars, journals, tasks,
            // notes; the row appears once in the status report and again in the saved CSV after
            // its header.
            string counts = "CAROL,4,2,2,0,2,0";
            Assert.Equal(new[] { counts, "Mailbox,Mails,Contacts,Calendars,Journals,Tasks,Notes", counts }, Export(dest));
            Assert.Equal(new[] { "/Inbox", "/Inbox/Quarterly figures", "/Inbox/Team lunch on Friday", "/Inbox/Reports",
                "/Sent Items", "/Sent Items/Holiday plans", "/Deleted Items", "/Deleted Items/Expired offer",
                "/Calendar", "/Calendar/Budget review", "/Calendar/Dentist", "/Contacts", "/Contacts/Alice Smith",
                "/Contacts/Bob Jones", "/Tasks", "/Tasks/Send the report", "/Tasks/Renew the licence" },
                Contents(Path.Combine(dest, "CAROL.pst")));

            Export(dest);
            // A second export into the same folder writes CAROL(1).pst rather than replacing
            // CAROL.pst.
            Assert.Equal(new[] { "CAROL(1).pst", "CAROL.pst" }, Directory.GetFiles(dest).Select(Path.GetFileName).OrderBy(n => n));

            // A checked mailbox that the export skips (its name holds the list's ';') does not keep the run from ending.
            Assert.Equal(new[] { counts, "Mailbox,Mails,Contacts,Calendars,Journals,Tasks,Notes", counts },
                Export(dest, f => StandIns.Get<ArrayList>(f, "arrMailBoxes").Add("/o=PrinoVex/cn=jsmith;EXCH01;SMITH; JOHN")));
        }

        // With CAROL.pst to CAROL(99).pst in the folder the export writes into CAROL(99).pst again, which has its
        // Dumpster folder already: the run ends, without the dumpster items.
        [Fact]
        public void ExportIntoAnExistingPstWithDumpsterEnds()
        {
            string dest = StandIns.NewTempDir("export");
            Action<UsrCntl_DateFilter> dumpster = f => StandIns.Get<CheckBox>(f, "chkbx_Dumpster").Checked = true;
            Export(dest, dumpster);
            // Fills the names CAROL(1).pst to CAROL(99).pst, each a copy of the first export with
            // its Dumpster folder.
            for (int i = 1; i < 100; i++)
                File.Copy(Path.Combine(dest, "CAROL.pst"), Path.Combine(dest, "CAROL(" + i + ").pst"));
            string counts = "CAROL,4,2,2,0,2,0";
            Assert.Equal(new[] { counts, "Mailbox,Mails,Contacts,Calendars,Journals,Tasks,Notes", counts }, Export(dest, dumpster));
        }

        // A mail that cannot be copied (the file it is copied through is in use) is not counted, and with
        // "Delete Emails From Mailbox" it stays in the mailbox.
        [Fact]
        public void ExportNeitherCountsNorDeletesAMailItCouldNotCopy()
        {
            string dest = StandIns.NewTempDir("export");
            string mailbox = Path.Combine(StandIns.ExchangeDir, "EXCH01", "carol.xml");
            Action<UsrCntl_DateFilter> all = f => StandIns.Get<CheckBox>(f, "chkbx_RcvdInterval").Checked = false;
            List<string> rows;
            try
            {
                // FileShare.None holds the file open through both runs and is released before the
                // mailbox is read back.
                using (File.Open(Application.StartupPath + "\\import_CAROL.msg", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    rows = Export(dest, all);
                    // The + combines the delegates: all runs first, then the deleted-items box is
                    // checked.
                    Export(dest, all + (f => f.chkbx_deletedItem.Checked = true));
                }
                Assert.Contains("/Inbox/Planning meeting", Contents(mailbox));
            }
            finally
            {
                // Restores carol.xml from the repository's stubs, so the deleting run cannot
                // change what later tests find in CAROL's mailbox.
                File.Copy(Path.Combine(StandIns.RepoRoot, "stubs", "exchange", "EXCH01", "carol.xml"), mailbox, true);
            }
            // rows of the first run, with no date filter: the mail that could not be copied is
            // left out of the mail count.
            Assert.Equal("CAROL,8,2,2,0,2,0", rows[0]);
            Assert.DoesNotContain("/Inbox/Planning meeting", Contents(Path.Combine(dest, "CAROL.pst")));
        }

        [Fact]
        public void ExportAlertsWithoutDestinationOnFromAfterToAndWithoutCategory()
        {
            string dest = StandIns.NewTempDir("export");
            // Every dialog, alerts included, is answered OK, so each failed check returns to the
            // page.
            using (DialogCloser closer = new DialogCloser(f => DialogResult.OK))
            using (MainForm form = Open(false, out ExportToPstUsrCntrl page, out TreeNode domain))
            {
                UsrCntl_DateFilter filter = Filter(form, page, domain);
                Button export = StandIns.Get<Button>(filter, "btnExportFinal");
                Assert.False(export.Enabled);
                // The button is still disabled without a destination, so its click handler is
                // invoked directly by reflection.
                filter.GetType().GetMethod("btnExportFinal_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(filter, new object[] { export, EventArgs.Empty });
                Assert.Contains("Please provide a path for the destination folder.", closer.All);

                Browse(filter, dest);
                // From 2025-01-01 is after To 2024-12-31, set by Filter.
                StandIns.Get<DateTimePicker>(filter, "dtp_From").Value = new DateTime(2025, 1, 1);
                export.PerformClick();
                Assert.Contains("'From-Date' cannot be greater than 'To-Date'.", closer.All);

                foreach (CheckBox category in StandIns.Get<GroupBox>(filter, "gpbx_Category").Controls.OfType<CheckBox>()) category.Checked = false;
                export.PerformClick();
                Assert.Contains("Please check atleast one category.", closer.All);
                // None of the three rejected attempts wrote a file into dest.
                Assert.Empty(Directory.GetFiles(dest));
            }
        }
    }
}
