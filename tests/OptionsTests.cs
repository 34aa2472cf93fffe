/*
 * Exercises the settings dialog opened from BtnOtherOptions, cache clearing from the menu, and
 * phone formatting. Open and Ok bracket each use of the dialog: the button is clicked without
 * blocking, the test waits for the modal form and edits it inside Run, then clicks OK and waits
 * until the form is gone. Saved values are then read from the session's Cfg, and rebuilt objects
 * such as the browser are found again through the page's fields.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class OptionsTests
    {
        private static readonly Translations Tr = BaseConfig<Translations>.Current;

        private static FrmAlroRenSetting Open(Ui ui)
        {
            // The dialog is modal, so a blocking Invoke of the click would not return until the
            // dialog closed.
            ui.ClickLater("BtnOtherOptions");
            return ui.Dialog<FrmAlroRenSetting>();
        }

        private static void Ok(Ui ui, FrmAlroRenSetting dialog)
        {
            ui.Run(() => ui.Get<Button>("btnOK", dialog).PerformClick());
            // Waiting until no such form is open keeps the following reads from running while the
            // dialog is still closing.
            ui.WaitUntil(() => !Application.OpenForms.OfType<FrmAlroRenSetting>().Any());
        }

        [Fact]
        public void TheDialogStoresEveryFieldSavesTheSessionAndOpensWithThemAgain()
        {
            using var ui = new Ui();
            var dialog = Open(ui);
            ui.Run(() =>
            {
                Assert.Equal("5", ui.Get<UITextBox>("IntervalDetailMax", dialog).Text);
                ui.Get<UITextBox>("Username", dialog).Text = "ana";
                ui.Get<UITextBox>("Password", dialog).Text = "s3cret";
                ui.Get<UITextBox>("IntervalListMin", dialog).Text = "0";
                ui.Get<UITextBox>("IntervalListMax", dialog).Text = "1";
                ui.Get<UIComboBox>("PhoneFormat", dialog).SelectedItem = "United Kingdom {44}";
                ui.Get<UITextBox>("FilterPhoneInitial", dialog).Text = "7,8";
                // With country code 44 and initials 7 and 8, the hint lists 447__ and 448__ joined
                // by a bar.
                Assert.Equal("447__|448__," + Tr.PhoneInitial, ui.Get<UILabel>("FilterPhoneInitialInfo", dialog).Text);
                ui.Get<UICheckBox>("IsSaveOnlyHasPhone", dialog).Checked = true;
                ui.Get<UITextBox>("IntervalNextPageMin", dialog).Text = "x";
                ui.Get<Button>("btnOK", dialog).PerformClick();
                // The unparsable x keeps the dialog open and raises exactly one message; a valid
                // value is then put back so the later OK succeeds.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Single(ui.Messages);
                ui.Get<UITextBox>("IntervalNextPageMin", dialog).Text = "1";
            });
            Ok(ui, dialog);
            var cfg = ui.Session.Cfg;
            Assert.Equal(new object[] { "ana", 0, 1, "United Kingdom {44}", "7,8", true },
                new object[] { cfg.Username, cfg.IntervalListMin, cfg.IntervalListMax, cfg.PhoneFormat, cfg.FilterPhoneInitial, cfg.IsSaveOnlyHasPhone });
            // Cfg keeps the password in a form other than the typed text, and that form is what
            // the session file holds, while reopening the dialog shows the plain text again.
            Assert.NotEqual("s3cret", cfg.Password);
            Assert.Contains(cfg.Password, File.ReadAllText(Directory.GetFiles(ui.Data, "*.session").Single()));

            dialog = Open(ui);
            ui.Run(() =>
            {
                Assert.Equal("s3cret", ui.Get<UITextBox>("Password", dialog).Text);
                Assert.Equal("1", ui.Get<UITextBox>("IntervalListMax", dialog).Text);
                Assert.Equal("United Kingdom {44}", ui.Get<UIComboBox>("PhoneFormat", dialog).Text);
                // Reset puts the fields back to their defaults, but Close without OK must not
                // store them, which the wait below checks.
                ui.Get<Button>("BtnReset", dialog).PerformClick();
                Assert.Equal("", ui.Get<UITextBox>("Username", dialog).Text);
                Assert.Equal("5", ui.Get<UITextBox>("IntervalListMax", dialog).Text);
                dialog.Close();
            });
            ui.WaitUntil(() => ui.Session.Cfg.IsSaveOnlyHasPhone && ui.Session.Cfg.PhoneFormat == "United Kingdom {44}");
        }

        [Fact]
        public void ChangedBlockedUrlsRebuildTheBrowserWhichRefusesThem()
        {
            using var ui = new Ui();
            var old = ui.Get<AxBrowser>("Browser");
            var dialog = Open(ui);
            // The trailing semicolon only ends the one entry, so FilterUrls holds a single
            // pattern.
            ui.Run(() => ui.Get<UITextBox>("FilterUrls", dialog).Text = "item\ua8662;");
            Ok(ui, dialog);
            var browser = old;
            // The page replaces its AxBrowser, so the test waits for a new instance whose driver
            // is set and is also the one held in the page's Driver field.
            ui.WaitUntil(() => (browser = ui.Get<AxBrowser>("Browser")) != old && browser.Driver != null && ui.Get<object>("Driver") == browser.Driver);
            Assert.Equal(new[] { "item\ua8662" }, browser.Cfg.FilterUrls);
            string refused = null;
            browser.ResponseFiltered += (s, e) => refused = e.Url;
            // The navigation is started on the UI thread and its task is waited for on the test
            // thread.
            ui.Run(() => browser.NavigateToAsync(Ui.Site + "item\ua8662.html")).Wait();
            Assert.Equal(Ui.Site + "item\ua8662.html", refused);
            // A refused response leaves the page that was already shown, so the title stays
            // Listings.
            Assert.Equal("Listings", browser.WebView.CoreWebView2.DocumentTitle);
            ui.Run(() => browser.NavigateToAsync(Ui.Site + "item\ua8661.html")).Wait();
            Assert.Equal("Garden flat, Leeds", browser.WebView.CoreWebView2.DocumentTitle);
        }

        [Fact]
        public void ClearCacheEmptiesTheCaptchasAndResultsAndRestartsTheBrowser()
        {
            using var ui = new Ui();
            Directory.CreateDirectory(ui.Data);
            File.WriteAllText(ui.Data + "test_captcha.data", "[\"abc\"]");
            ui.Run(() => ui.Get<AxScrape>("Result").AddData(new Lead { ExtId = "1" }));
            var old = ui.Get<AxBrowser>("Browser");
            ui.Run(() => ui.Get<ToolStripMenuItem>("MnClearCache").PerformClick());
            // The restart message together with an enabled Start button marks the end of the
            // clearing.
            ui.WaitUntil(() => ui.Logged(Tr.SuccessLog.RestartingBrowser) && ui.Get<UIButton>("BtnProses").Enabled);
            Assert.True(ui.Logged(Tr.GettingLog.ClearingCache) && ui.Logged(Tr.SuccessLog.ClearingCache));
            Assert.Equal("[]", File.ReadAllText(ui.Data + "test_captcha.data"));
            Assert.Empty(ui.Results);
            Assert.NotSame(old, ui.Get<AxBrowser>("Browser"));
            Assert.True(old.WebView.IsDisposed);
            ui.WaitUntil(() => ui.Get<AxBrowser>("Browser").WebView.CoreWebView2?.DocumentTitle == "Listings");
        }

        [Fact]
        public void PhonesGetTheFormatsCountryCodeAndAreKeptOnlyWithAnInitialGiven()
        {
            // Worked cases: 0812-345 loses its leading 0 and the dash and gains 62; +62 812
            // already has the code and begins with the allowed 8; 0712 begins with 7, which is not
            // in the list 8, so it yields an empty string.
            Assert.Equal("62812345", StringHelper.FormatPhone("0812-345", "Indonesia {62}", ""));
            Assert.Equal("62812", StringHelper.FormatPhone("+62 812", "Indonesia {62}", "7,8"));
            Assert.Equal("", StringHelper.FormatPhone("0712", "Indonesia {62}", "8"));
        }
    }
}
