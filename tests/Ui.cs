/*
 * Static fields start the UI thread and then the site server, once for the whole test run and in
 * that textual order. Each instance sets the static data path, the answer hook and ALROREN_URL
 * before it builds FrmMenu, so the window sees them as it loads, and then waits until Start is
 * enabled. Helpers send every read and click through Run, which blocks on Pump.Invoke, and Get
 * reaches fields by reflection. All instances share these statics, so tests must not overlap,
 * which the assembly attribute ensures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    /// <summary>
    /// Opens the host window as Program does, on one UI thread shared by all tests, against the
    /// stand-in site served by python3's http.server on 127.0.0.1; each test gets a fresh data folder.
    /// Dialogs are answered through UIMessageBox.Answer and recorded in Messages.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        private static readonly Control Pump = StartUiThread();
        public static readonly string Site = Serve();

        public readonly List<string> Messages = new();
        /// <summary>
        /// This value is returned to every message box, and false declines questions such as
        /// resuming a cut session.
        /// </summary>
        public bool Reply = true;
        public FrmMenu Menu;

        public Ui(string data = null, bool reply = true)
        {
            Reply = reply;
            // The path ends in a separator because callers append file names straight onto Data.
            App.PathSessions = data ?? Path.Combine(Path.GetTempPath(), "obsalin-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // Answers are added on the UI thread while tests read Messages from their own thread,
            // so each add takes the list's lock.
            UIMessageBox.Answer = m => { lock (Messages) Messages.Add(m); return Reply; };
            Environment.SetEnvironmentVariable("ALROREN_URL", Site);
            Run(() => { Menu = new FrmMenu(new Account { Id = 1, Code = "test" }); Menu.Show(); });
            WaitUntil(() => Get<UIButton>("BtnProses").Enabled);
        }

        public string Data => App.PathSessions;
        public FrmAlroRen Page => Menu.Page;

        /// <summary>
        /// Invoke blocks until the delegate has run on the UI thread and rethrows its exceptions
        /// here.
        /// </summary>
        public T Run<T>(Func<T> f) => (T)Pump.Invoke(f);

        public void Run(Action a) => Pump.Invoke(a);

        /// <summary>A private field of the page, or of the object given.</summary>
        public T Get<T>(string name, object of = null)
        {
            of ??= Page;
            // Only fields found on the runtime type are seen; for a missing name GetField returns
            // null and this line throws.
            return (T)of.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(of);
        }

        public AppSession Session => Get<AppSession>("Session");

        public List<Lead> Results => Get<AxScrape>("Result").Datas;

        public bool Logged(string text) => Run(() => Get<AxLog>("Log").Datas.Any(l => l.Message.Contains(text)));

        public void Click(string button) => Run(() => Get<Button>(button).PerformClick());

        /// <summary>Clicks without waiting, for a button that opens a modal dialog.</summary>
        public void ClickLater(string button) => Pump.BeginInvoke(new Action(() => Get<Button>(button).PerformClick()));

        public T Dialog<T>() where T : Form
        {
            // ClickLater returns at once through BeginInvoke, so this wait can see the modal
            // dialog while the dialog's loop runs on the UI thread.
            WaitUntil(() => Application.OpenForms.OfType<T>().Any());
            return Run(() => Application.OpenForms.OfType<T>().Single());
        }

        public void WaitUntil(Func<bool> condition, int seconds = 40)
        {
            // The condition is polled on the UI thread every 100 ms, and the test fails with timed
            // out after 40 seconds by default.
            var until = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>Adds kept lists through the + button, then checks them in the drop-down.</summary>
        public void AddAndCheckList(params string[] names)
        {
            var lists = Get<UIComboTreeView>("SaveToList");
            foreach (string name in names)
            {
                Run(() => lists.Text = name);
                Click("BtnAddList");
            }
            Run(() => lists.Nodes.Cast<TreeNode>().Where(n => names.Contains(n.Text)).ToList().ForEach(n => n.Checked = true));
            // Only nodes whose text equals a given name are checked, and the count confirms that
            // every name became a checked node.
            Assert.Equal(names.Length, Run(() => lists.Nodes.Cast<TreeNode>().Count(n => n.Checked)));
        }

        /// <summary>Starts a run over the stand-in list page with the given limit and seconds between pages.</summary>
        public void Start(int limit, int seconds)
        {
            Run(() =>
            {
                Session.Cfg.IntervalDetailMin = Session.Cfg.IntervalDetailMax = seconds;
                Get<UITextBox>("LimitResults").Text = limit.ToString();
            });
            Click("BtnProses");
        }

        public void Dispose()
        {
            Run(() => Menu.Close());
            UIMessageBox.Answer = null;
        }

        private static Control StartUiThread()
        {
            Control pump = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                pump = new Control();
                // CreateControl gives the control a handle on this thread, which Invoke needs, and
                // the caller waits on ready until that is done.
                pump.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return pump;
        }

        private static string Serve()
        {
            // The site folder is found by walking up from the test output directory to the first
            // directory that holds stubs/site.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "site"))) root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            root = Path.Combine(root, "stubs", "site");
            // Next excludes its upper bound, so the port lies between 20000 and 39999.
            int port = new Random().Next(20000, 40000);
            var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 -d {root}") { UseShellExecute = false, RedirectStandardError = true });
            // Reading stderr asynchronously keeps the server from blocking on a full pipe.
            server.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            string site = $"http://127.0.0.1:{port}/";
            // Up to 100 refused connections are retried 100 ms apart; on the next failure the
            // filter lets the exception out of the static initializer.
            for (int tries = 0; ; tries++)
            {
                try { using var probe = new System.Net.Sockets.TcpClient("127.0.0.1", port); break; }
                catch (System.Net.Sockets.SocketException) when (tries < 100) { Thread.Sleep(100); }
            }
            return site;
        }
    }
}
