using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;

// DialogCloser closes every modal window of the process: tests that open them must not overlap.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ExchangeExport.Tests
{
    /// <summary>
    /// What the tests share: the repository root, a copy of the Exchange seeds for this test process
    /// (REDEMPTION_EXCHANGE_DIR points at it), and closing the modal windows a job opens.
    /// The Active Directory stand-in is started by the test command (tests/run.sh).
    /// </summary>
    public static class StandIns
    {
        public static readonly string RepoRoot;
        public static readonly string ExchangeDir;

        static StandIns()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output directory to the folder holding the solution file.
            while (!File.Exists(Path.Combine(dir, "ExchangeExport.slnx")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            RepoRoot = dir;
            // Tests write to the mailboxes, so each process works on its own copy and the seeds
            // under stubs stay unchanged.
            ExchangeDir = NewTempDir("exchange");
            foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot, "stubs", "exchange"), "*", SearchOption.AllDirectories))
            {
                // The +1 drops the separator: ".../stubs/exchange/x/y" becomes "x/y" under
                // ExchangeDir.
                string target = Path.Combine(ExchangeDir, file.Substring(Path.Combine(RepoRoot, "stubs", "exchange").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Environment.SetEnvironmentVariable("REDEMPTION_EXCHANGE_DIR", ExchangeDir);
        }

        /// <summary>
        /// Calling it runs the static constructor, so the seed copy and REDEMPTION_EXCHANGE_DIR
        /// exist before the test starts.
        /// </summary>
        public static void Init() { }

        // Keeps a status report open until its run ends (its OK button is enabled), then adds the rows of its
        // completed grid to rows, calls finished and closes it.
        public static DialogResult KeepOpenUntilDone(StatusReport report, List<string> rows, Action finished = null)
        {
            bool done = false;
            // Refuses every close, the closer's included, until the run has ended.
            report.FormClosing += (s, e) => e.Cancel = !done;
            report.btnOk.EnabledChanged += (s, e) =>
            {
                // EnabledChanged also fires when the button is disabled; done makes the rows be
                // taken only once.
                if (done || !report.btnOk.Enabled) return;
                done = true;
                foreach (DataGridViewRow row in report.grdvwComplete.Rows)
                    rows.Add(string.Join(",", row.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
                if (finished != null) finished();
                report.Close();
            };
            // The closer sets this as the result, then its close is cancelled.
            return DialogResult.None;
        }

        // A private field of a page or form.
        public static T Get<T>(object o, string name)
        {
            // An unknown field name throws here rather than returning a default.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static string NewTempDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "prinovex-tests-" + name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// While it lives, closes every modal window (message boxes included, on any thread) and keeps
    /// its title and message in Texts; answer, when given, picks the DialogResult the window returns.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Func<Form, DialogResult> m_answer;
        private readonly Thread m_thread;
        private volatile bool m_stop;

        public DialogCloser(Func<Form, DialogResult> answer = null)
        {
            m_answer = answer;
            // A background thread, so a watcher that never stops cannot keep the test process
            // alive.
            m_thread = new Thread(watch) { IsBackground = true };
            m_thread.Start();
        }

        private void watch()
        {
            var seen = new HashSet<Form>();
            while (!m_stop)
            {
                Thread.Sleep(100);
                Form[] forms;
                // Windows open on other threads, so the list is copied under a lock before walking
                // it.
                lock (Application.OpenForms) forms = Application.OpenForms.Cast<Form>().ToArray();
                // Each form is handled once, even while a cancelled close keeps it open.
                foreach (Form form in forms.Where(f => f.Modal && seen.Add(f)))
                {
                    // Only forms with a msgbox_text field give a message; other windows record
                    // their title alone.
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (Texts) Texts.Add(form.Text + ": " + (message == null ? "" : message.GetValue(form)));
                    Form closing = form;
                    // The answer and Close run on the window's own thread.
                    closing.BeginInvoke(new Action(() =>
                    {
                        if (m_answer != null) closing.DialogResult = m_answer(closing);
                        closing.Close();
                    }));
                }
            }
        }

        public string All
        {
            get { lock (Texts) return string.Join("\n", Texts); }
        }

        public void Dispose()
        {
            m_stop = true;
            // Waits for the current pass to end; closes already queued with BeginInvoke may still
            // run afterwards.
            m_thread.Join();
        }
    }
}
