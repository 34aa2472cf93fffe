using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class OpenAndProfileTests
    {
        [Fact]
        public void OpeningShowsThePageWithItsPanelsAndTheSiteThenEnablesStart()
        {
            using var ui = new Ui();
            ui.Run(() =>
            {
                Assert.Equal("Category", ui.Get<UILabel>("LblCategory").Text);
                Assert.Equal("Results", ui.Get<TabPage>("TabResult").Text);
                Assert.Equal(EConstants.LstAlroRenCategory[0], ui.Get<UIComboBox>("Category").SelectedItem);
                Assert.IsType<AxScrape>(ui.Get<TabPage>("TabResult").Controls[0]);
                Assert.IsType<AxLog>(ui.Get<TabPage>("TabLogs").Controls[0]);
                Assert.Equal("10", ui.Get<UITextBox>("LimitResults").Text);
                Assert.True(ui.Get<UIButton>("BtnActions").Enabled);
                Assert.Equal("Listings", ui.Get<AxBrowser>("Browser").WebView.CoreWebView2.DocumentTitle);
                Assert.Contains("ready", ui.Menu.Controls.OfType<StatusStrip>().Single().Items[0].Text);
            });
        }

        [Fact]
        public void AProfileDocumentFillsTheUserWithImagesAndShowroomAddress()
        {
            // The keys NAME and pincode differ in case from the members they fill, and the image
            // id 3000000000 is above the int range, so that id member has to hold a 64-bit value.
            var user = JsonConvert.DeserializeObject<OlxUser>(@"{""data"": {""id"": 7, ""NAME"": ""Ana"", ""has_phone"": true,
                ""images"": [{""id"": 3000000000, ""url"": ""http://x/a.jpg"", ""height"": 80, ""width"": 5}],
                ""showroom_address"": {""pincode"": ""01234"", ""city"": ""Pune""}}}");
            Assert.Equal(7, user.data.id);
            Assert.Equal("Ana", user.data.name);
            Assert.True(user.data.has_phone);
            // is_banned and state are absent from the document and keep their default values.
            Assert.False(user.data.is_banned);
            Assert.Equal(3000000000, user.data.images.Single().id);
            Assert.Equal("http://x/a.jpg", user.data.images[0].url);
            Assert.Equal("01234", user.data.showroom_address.Pincode);
            Assert.Null(user.data.showroom_address.state);
        }
    }
}
