/*
 * Shows in-memory lists in grids that a 500 ms timer redraws only when the AdaPerubahan flag is
 * set, so callers add items and raise the flag instead of redrawing. AxLog and AxScrape add rows
 * that way, and AxScrape also turns double-clicks into addresses and exports the grid as CSV.
 * AxLoading keeps at most one status window open. AxDbx.DbOpen makes sure the captcha store file
 * exists, starting as an empty JSON array, before CaptchaService writes to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>A grid over a list; a timer redraws it when AdaPerubahan says the list has changed.</summary>
    public class AxPanel<T> : UserControl
    {
        protected readonly DataGridView Grid = new()
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
        };
        /// <summary>
        /// Enabled at construction; after Stop, no further redraws happen.
        /// </summary>
        private readonly Timer timer = new() { Interval = 500, Enabled = true };
        private List<T> datas = new();
        /// <summary>
        /// Public so that code changing items inside Datas can ask for a redraw.
        /// </summary>
        public bool AdaPerubahan;

        /// <summary>The list shown; a new list is drawn at the next tick.</summary>
        public List<T> Datas
        {
            get => datas;
            // Keeps the caller's list object itself, so later adds to it show up once the flag is
            // set.
            set { datas = value; AdaPerubahan = true; }
        }

        public AxPanel()
        {
            Controls.Add(Grid);
            Grid.VisibleChanged += (s, e) => Grid.AutoResizeColumns();
            timer.Tick += (s, e) => { if (AdaPerubahan) RefreshGrid(); };
        }

        protected void RefreshGrid()
        {
            AdaPerubahan = false;
            // A fresh copy is bound each time; rebinding rebuilds the columns, which is why
            // headers are translated again right after.
            Grid.DataSource = Datas.ToList();
            Translate();
            Grid.AutoResizeColumns();
        }

        public void ClearData()
        {
            Datas.Clear();
            AdaPerubahan = true;
        }

        public void Stop() => timer.Stop();

        /// <summary>Column headers from the translation of the same name, else the field's name.</summary>
        public void Translate()
        {
            foreach (DataGridViewColumn column in Grid.Columns)
                column.HeaderText = typeof(Translations).GetProperty(column.DataPropertyName)?.GetValue(BaseConfig<Translations>.Current) as string ?? column.DataPropertyName;
        }
    }

    public class AxLog : AxPanel<Log>
    {
        public void AddData(string tool, string message, string category, bool addToDebug)
        {
            Datas.Add(new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message });
            if (addToDebug) App.Debug(message, category);
            AdaPerubahan = true;
        }
    }

    /// <summary>The results: a double-click on a row raises OpenUrl with the row's address.</summary>
    public class AxScrape : AxPanel<Lead>
    {
        public event EventHandler<string> OpenUrl;

        public AxScrape()
        {
            Grid.CellDoubleClick += (s, e) =>
            {
                // RowIndex -1 is the header row, and rows not bound to a Lead are ignored.
                if (e.RowIndex >= 0 && Grid.Rows[e.RowIndex].DataBoundItem is Lead lead) OpenUrl?.Invoke(this, lead.Url);
            };
        }

        public void AddData(Lead lead)
        {
            Datas.Add(lead);
            AdaPerubahan = true;
        }

        /// <summary>Writes the grid to a CSV file (UTF-8, which Excel opens) and says where.</summary>
        public void ExportData(string name)
        {
            // Redrawing first makes the export include items added since the last tick.
            RefreshGrid();
            Directory.CreateDirectory(App.PathSessions);
            // An empty name becomes "Results", giving names like Results_yyyyMMdd_HHmmss.csv in
            // the sessions folder.
            string file = $"{App.PathSessions}{(name == "" ? "Results" : name)}_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
            var lines = new List<string> { Csv(Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)) };
            lines.AddRange(Grid.Rows.Cast<DataGridViewRow>().Select(r => Csv(r.Cells.Cast<DataGridViewCell>().Select(c => $"{c.Value}"))));
            // UTF8Encoding(true) writes a byte order mark.
            File.WriteAllLines(file, lines, new UTF8Encoding(true));
            this.ExMsgBoxShow(string.Format(BaseConfig<Translations>.Current.ExportedTo, file));
        }

        /// <summary>
        /// Every value is quoted and inner quotes are doubled: He said "hi" becomes "He said
        /// ""hi""". A null cell becomes "".
        /// </summary>
        private static string Csv(IEnumerable<string> values) => string.Join(",", values.Select(v => "\"" + v.Replace("\"", "\"\"") + "\""));
    }

    /// <summary>A small window that says what is being done until Close.</summary>
    public static class AxLoading
    {
        private static Form window;

        public static void Show(Form owner, string text, bool topMost, int count)
        {
            // Closing first means only one loading window is ever open.
            Close();
            window = new Form { Text = text, TopMost = topMost, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, Size = new Size(320, 90) };
            window.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            window.Show();
        }

        public static void Close()
        {
            window?.Close();
            window = null;
        }
    }

    public class AxDbx
    {
        public CaptchaService CaptchaService { get; private set; }

        public void DbOpen(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // "[]" is an empty JSON array, so a new store reads as an empty list.
            if (!File.Exists(path)) File.WriteAllText(path, "[]");
            CaptchaService = new CaptchaService(path);
        }
    }

    /// <summary>The solved captchas kept for the account, a JSON list in its store file.</summary>
    public class CaptchaService
    {
        private readonly string path;

        public CaptchaService(string path) => this.path = path;

        public Task ClearCaptcha()
        {
            // The write is synchronous; the returned task is already complete.
            File.WriteAllText(path, "[]");
            return Task.CompletedTask;
        }
    }
}
