using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class RunTests
    {
        private static readonly Translations Tr = BaseConfig<Translations>.Current;

        /// <summary>
        /// Completion is recognised by the translated message with its ⓧ placeholder filled in by
        /// the page's tool name.
        /// </summary>
        private static void WaitForCompletion(Ui ui) => ui.WaitUntil(() => ui.Messages.Contains(Tr.Completed.Replace("ⓧ", ui.Page.ToolName)));

        [Fact]
        public void StartWithoutAListOnlyWarns()
        {
            using var ui = new Ui();
            ui.Click("BtnProses");
            // The one warning is the only visible effect, and no run is marked or logged as
            // started.
            Assert.Equal(new[] { Tr.SelectListBeforeStart }, ui.Messages);
            Assert.False(ui.Session.IsProcessing);
            Assert.False(ui.Logged(Tr.Starting));
        }

        [Fact]
        public void ARunReadsEachTargetIntoTheResultsAndEnds()
        {
            using var ui = new Ui();
            ui.AddAndCheckList("Prospects");
            // With the limit emptied, the click must leave Start enabled; Start below then sets a
            // limit of 2 and begins the real run.
            ui.Run(() => ui.Get<UITextBox>("LimitResults").Text = "");
            ui.Click("BtnProses");
            Assert.True(ui.Run(() => ui.Get<UIButton>("BtnProses").Enabled));
            ui.Start(2, 0);
            Assert.Contains("running", ui.Run(() => ui.Menu.Controls.OfType<StatusStrip>().Single().Items[0].Text));
            WaitForCompletion(ui);
            Assert.Equal(new[] { "Garden flat, Leeds", "Two-bed house, York" }, ui.Results.Select(r => r.Name));
            Assert.Equal(new[] { "1", "2" }, ui.Results.Select(r => r.ExtId));
            Assert.Equal(new[] { "Prospects" }, ui.Session.ListIdsStr);
            ui.Run(() =>
            {
                Assert.Equal(2, ui.Get<UIProcessBar>("Progres").Value);
                Assert.Equal("Start", ui.Get<UIButton>("BtnProses").Text);
                Assert.True(ui.Get<UIComboBox>("Category").Enabled);
                Assert.Equal("Results: 2", ui.Menu.Controls.OfType<StatusStrip>().Single().Items[1].Text);
            });
        }

        [Fact]
        public void ResultsAreStoredInEachChosenListOrIgnoredWithoutAPhone()
        {
            using var ui = new Ui();
            ui.AddAndCheckList("Prospects", "Landlords");
            ui.Start(2, 0);
            WaitForCompletion(ui);
            foreach (string id in ui.Session.ListIds)
                Assert.Equal(new[] { "1", "2" }, JsonConvert.DeserializeObject<List<Lead>>(File.ReadAllText($"{ui.Data}list_{id}.json")).Select(l => l.ExtId));
            // Two leads stored in each of two lists give 4 inserts.
            Assert.Equal(4, ui.Session.JmlInsert);
            Assert.All(ui.Results, r => Assert.Equal(2, r.Progres));

            ui.Messages.Clear();
            ui.Run(() => ui.Session.Cfg.IsSaveOnlyHasPhone = true);
            ui.Click("BtnProses");
            WaitForCompletion(ui);
            Assert.Equal(new[] { 0, 0, 4 }, new[] { ui.Session.JmlInsert, ui.Session.JmlUpdate, ui.Session.JmlIgnored });
        }

        [Fact]
        public void StopDuringARunEndsItAndSaysSo()
        {
            using var ui = new Ui();
            ui.AddAndCheckList("Prospects");
            // A limit of 3 with 2 seconds between detail pages leaves time to stop after the first
            // result.
            ui.Start(3, 2);
            ui.WaitUntil(() => ui.Results.Count == 1);
            ui.Click("BtnProses");
            Assert.False(ui.Session.IsProcessing);
            Assert.True(ui.Logged(Tr.StopByUser));
            // Sleeping past the 2-second delay shows that no further result arrives after the
            // stop.
            Thread.Sleep(2500);
            Assert.Single(ui.Results);
            Assert.True(ui.Run(() => ui.Get<UIComboBox>("Category").Enabled));
        }

        [Fact]
        public void ReopeningACutSessionAsksThenGoesOnOrStartsClean()
        {
            string data;
            // Disposing this Ui at the end of the block closes the window mid-run and leaves an
            // unfinished session in the data folder.
            using (var ui = new Ui())
            {
                data = ui.Data;
                ui.AddAndCheckList("Prospects");
                ui.Start(3, 2);
                ui.WaitUntil(() => ui.Results.Count == 1);
            }
            // The copy lets the same cut session be reopened twice, once answering yes and once
            // no.
            string copy = data.TrimEnd(Path.DirectorySeparatorChar) + "-no" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(copy);
            foreach (string file in Directory.GetFiles(data)) File.Copy(file, copy + Path.GetFileName(file));

            using (var yes = new Ui(data))
            {
                Assert.Contains(Tr.SessionNotCompleted.Replace("ⓧ", yes.Page.ToolName), yes.Messages);
                Assert.Equal("Garden flat, Leeds", yes.Results[0].Name);
                Assert.True(yes.Logged(Tr.GetDetail));
                // A zero delay lets the resumed run fetch the remaining detail pages quickly.
                yes.Run(() => yes.Session.Cfg.IntervalDetailMin = yes.Session.Cfg.IntervalDetailMax = 0);
                WaitForCompletion(yes);
                Assert.Equal(new[] { "1", "2", "3" }, yes.Results.Select(r => r.ExtId));
            }
            // A reply of false declines the resume question, so the session starts empty and
            // nothing runs.
            using var no = new Ui(copy, reply: false);
            Assert.Empty(no.Results);
            Assert.False(no.Logged(Tr.GetDetail));
            Assert.False(no.Session.IsProcessing);
        }

        [Fact]
        public void ExportWritesTheResultsGridToACsvFileAndSaysWhere()
        {
            using var ui = new Ui();
            ui.AddAndCheckList("Prospects");
            ui.Start(2, 0);
            WaitForCompletion(ui);
            ui.Click("BtnExportToExcel");
            // The path is whatever follows the message text formatted with an empty argument, so
            // the placeholder has to end the format.
            string file = ui.Messages.Last().Substring(string.Format(Tr.ExportedTo, "").Length);
            var lines = File.ReadAllLines(file);
            Assert.StartsWith("\"ExtId\",\"Name\"", lines[0]);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"2\",\"Two-bed house, York\"", lines[2]);
        }

        [Fact]
        public void DoubleClickingAResultOpensItsPageInTheBrowser()
        {
            using var ui = new Ui();
            var result = ui.Get<AxScrape>("Result");
            ui.Run(() => result.AddData(new Lead { ExtId = "3", Name = "Studio", Url = Ui.Site + "item\ua8663.html" }));
            ui.WaitUntil(() => ui.Get<DataGridView>("Grid", result).Rows.Count == 1);
            // OnCellDoubleClick is protected, so it is reached through reflection, with column 1
            // of row 0.
            ui.Run(() => typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ui.Get<DataGridView>("Grid", result), new object[] { new DataGridViewCellEventArgs(1, 0) }));
            ui.WaitUntil(() => ui.Get<AxBrowser>("Browser").WebView.CoreWebView2.DocumentTitle == "Studio, Bristol");
        }

        [Fact]
        public void DebugAndLoadImagesReachTheSessionAndTheBrowser()
        {
            using var ui = new Ui();
            ui.Run(() => ui.Get<UICheckBox>("IsDebug").Checked = ui.Get<UICheckBox>("IsLoadImages").Checked = true);
            var cfg = ui.Get<AxBrowser>("Browser").Cfg;
            // Setting the boxes reaches both the session and the current browser's settings
            // without any further step.
            Assert.True(ui.Session.IsDebug && cfg.IsDebug && cfg.IsAllowImages);
        }
    }
}
