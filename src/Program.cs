/*
 * Starts the application with one fixed local account and hosts the tool page inside a window with
 * a status strip. FrmMenu embeds the page as a borderless child that fills the window, lets the
 * environment override the page's address, and stops the page when the window closes. StatusStart,
 * UpdateResult and AfterExecutedTool only write to the two status labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmMenu(new Account { Id = 1, Code = "local" }));
        }
    }

    /// <summary>
    /// The host window: the tool page above a status line with the run's state and result count.
    /// The setting ALROREN_URL, when present, is the site address the page uses.
    /// </summary>
    public class FrmMenu : Form
    {
        private readonly ToolStripStatusLabel status = new() { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripStatusLabel results = new();
        public readonly FrmAlroRen Page;

        public FrmMenu(Account account)
        {
            Text = "Obsalin";
            ClientSize = new Size(960, 700);
            // TopLevel must be false before the form goes into Controls, because Windows Forms
            // refuses to add a top-level control as a child.
            Page = new FrmAlroRen(account, this) { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
            Page.UrlUtama = Environment.GetEnvironmentVariable("ALROREN_URL") ?? Page.UrlUtama;
            var statusBar = new StatusStrip();
            statusBar.Items.AddRange(new ToolStripItem[] { status, results });
            Controls.Add(Page);
            Controls.Add(statusBar);
            Page.Show();
            // Page.Stop runs on FormClosing, before the window and its child page are torn down.
            FormClosing += (s, e) => Page.Stop();
        }

        public void StatusStart(Account account, string text) => status.Text = $"{account.Code}: running {text}";

        public void UpdateResult(Account account, string count) => results.Text = $"Results: {count}";

        public void AfterExecutedTool(Account account, string count)
        {
            status.Text = $"{account.Code}: ready";
            UpdateResult(account, count);
        }
    }
}
