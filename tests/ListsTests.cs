/*
 * Drives the kept-lists drop-down through its controls and checks both the drop-down nodes and the
 * lists.json file in the test's data folder. Each test types a name into SaveToList and clicks
 * BtnAddList, then reads the node texts back on the UI thread through Lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin.BooliSe;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class ListsTests
    {
        private static string[] Lists(Ui ui) => ui.Run(() => ui.Get<UIComboTreeView>("SaveToList").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

        [Fact]
        public void AnAddedListIsInTheDropDownAtOnceAndAfterARestart()
        {
            string data;
            using (var ui = new Ui())
            {
                data = ui.Data;
                ui.Run(() => ui.Get<UIComboTreeView>("SaveToList").Text = "landlords");
                ui.Click("BtnAddList");
                // The name was typed in lower case but comes back with a capital first letter,
                // both in the drop-down and in the file.
                Assert.Equal(new[] { "Landlords" }, Lists(ui));
                var kept = JsonConvert.DeserializeObject<List<ParamValue>>(File.ReadAllText(data + "lists.json")).Single();
                Assert.Equal("Landlords", kept.Text);
                // Each node's Name holds the id under which the list is kept.
                Assert.Equal(kept.Id, ui.Run(() => ui.Get<UIComboTreeView>("SaveToList").Nodes[0].Name));
            }
            // A second Ui on the same data folder stands for a restart of the application.
            using var again = new Ui(data);
            Assert.Equal(new[] { "Landlords" }, Lists(again));
        }

        [Fact]
        public void ALongNameAndAKeptNameAreRefusedWithTheirMessages()
        {
            using var ui = new Ui();
            ui.AddAndCheckList("Prospects");
            foreach (string name in new[] { new string('é', 51), "Prospects" })
            {
                ui.Run(() => ui.Get<UIComboTreeView>("SaveToList").Text = name);
                ui.Click("BtnAddList");
            }
            // The reported 102 is twice the 51 characters typed, since each é takes two bytes in
            // UTF-8.
            Assert.Contains(ui.Messages, m => m.StartsWith("Maximum nama list adalah 100 tulisan. Sedangkan yang anda masukkan 102."));
            Assert.Contains(ui.Messages, m => m.Contains("'Prospects' sudah tersimpan"));
            Assert.Equal(new[] { "Prospects" }, Lists(ui));
        }

        [Fact]
        public void RefreshFillsTheDropDownAgainFromTheKeptLists()
        {
            using var ui = new Ui();
            ui.AddAndCheckList("Prospects");
            // The file is rewritten behind the page's back, so only the refresh can bring Buyers
            // in and drop Prospects.
            File.WriteAllText(ui.Data + "lists.json", JsonConvert.SerializeObject(new[] { new ParamValue { Id = "b1", Text = "Buyers" } }));
            ui.Click("BtnRefreshList");
            Assert.Equal(new[] { "Buyers" }, Lists(ui));
            Assert.Equal("", ui.Run(() => ui.Get<UIComboTreeView>("SaveToList").Text));
        }
    }
}
