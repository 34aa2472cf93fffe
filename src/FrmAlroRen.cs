/*
 * A Windows Forms window that hosts an embedded WebView2 browser and scrapes a site's listings for
 * a chosen category, with saved lists for the results. SetupBrowser builds an AxBrowser,
 * subscribes to its events and places its WebView in the left panel. The events then run in order:
 * OnBrowserInitiated applies URL filters, OnBrowserReady wires an external handler and calls
 * Proses, and OnDriverInitiated keeps the driver and, only while Session.IsProcessing is set,
 * navigates to the category page and awaits ProcessTargets then ScrapeDetail. Session, Browser and
 * Driver are shared by the handlers, and a 3-second timer saves collected data during a run.
 */
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Mapster;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Obsalin.BooliSe;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using Timer = System.Windows.Forms.Timer;

namespace Obsalin
{
    /// <summary>
    /// Obsalin Application ~ AlroRen
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]

    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    public partial class FrmAlroRen : FrmWithCallBack
    {
        #region Properties



        /// <summary>
        /// The Code and Id of this account name the browser session folder, and the Code also names
        /// the captcha data file; the constructor sets it once.
        /// </summary>
        public Account Account;
        /// <summary>
        /// This is typed as object, so this form makes no member calls on it.
        /// </summary>
        public object FrmMenu;

        public int ToolId = 1328;
        /// <summary>
        /// This code marks which SaveToList entries belong to this tool: BtnAddList_Click counts
        /// entries whose BelongsTo equals it and stamps it on each new entry.
        /// </summary>
        public string ToolCode = Module1.SERT("〧『。〟〛　、〜〬　〺〄", 1468739695);
        public string ToolName = Module1.SERT("", 969557931);
        /// <summary>
        /// This is the base address. The opening URL and each category page are built by appending
        /// a separator from Module1.SERT and the id returned by GetCategoryId.
        /// </summary>
        public string UrlUtama = Module1.SERT("≥≹≹≽≾∷∢∢≺≺≺∣≥≬≠≽≹≢≣≾∣≮≢∣≸≦", 1297555981);

        /// <summary>
        /// ResetCount sets this back to zero.
        /// </summary>
        public int CountNewMessage = 0;

        private AxLog Log;
        private AxScrape Result;

        private AxBrowser Browser;

        private AppSession Session;
        private WebView2DevToolsContext Driver;

        private bool IsLastSessionNotCompleted = false;
        private DateTime LastUpdateSession = DateTime.Now;

        private List<string> LstItemHtml = new List<string>();

        readonly AngleSharp.Html.Parser.HtmlParser Parser = new AngleSharp.Html.Parser.HtmlParser();
        readonly System.Timers.Timer timerSaveSetting = new() { Interval = (30 * 1000), Enabled = false };
        /// <summary>
        /// OnDriverInitiated enables this timer during a run, and it then fires every 3 seconds.
        /// OnTimerSaveToDb stops it while saving so that saves do not overlap.
        /// </summary>
        readonly System.Timers.Timer timerSaveToDb = new() { Interval = (3 * 1000), Enabled = false };

        #endregion Properties

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UISplitContainer MainContainer;
        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabProcess;
        private System.Windows.Forms.TabPage TabResult;
        private System.Windows.Forms.TabPage TabLogs;
        private Sunny.UI.UIButton BtnProses;
        private Sunny.UI.UICheckBox IsLoadImages;
        private Sunny.UI.UIButton BtnExportToExcel;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UILabel LblLimitResults;
        private Sunny.UI.UITextBox LimitResults;
        private Sunny.UI.UILabel LblData;
        private Sunny.UI.UICheckBox IsDebug;
        private Sunny.UI.UIButton BtnActions;
        private Sunny.UI.UIProcessBar Progres;
        private Sunny.UI.UIButton BtnOtherOptions;
        private Sunny.UI.UIProgressIndicator Waiting;
        private System.Windows.Forms.Timer TimerWaiting;
        private Sunny.UI.UIComboBox Category;
        private Sunny.UI.UILabel LblCategory;
        private Sunny.UI.UIButton BtnContinue;
        private Sunny.UI.UILabel LblSaveToList;
        private Sunny.UI.UIComboTreeView SaveToList;
        private Sunny.UI.UISymbolButton BtnAddList;
        private Sunny.UI.UISymbolButton BtnRefreshList;
        private Sunny.UI.UIContextMenuStrip MnActions;
        private System.Windows.Forms.ToolStripMenuItem MnClearCache;
        private System.Windows.Forms.ToolStripMenuItem MnTest;

        #endregion Controls

        /// <summary>
        /// InitializeComponent must run first so that the Category combo exists before it is filled
        /// from EConstants.LstAlroRenCategory.
        /// </summary>
        public FrmAlroRen(Account account, object frmMenu)
        {
            InitializeComponent();
            Account = account;
            FrmMenu = frmMenu;
            Category.Items.AddRange(EConstants.LstAlroRenCategory);
        }

        #region Event Handlers

        /// <summary>
        /// One button toggles the run. When Session is not processing it starts a scrape; otherwise
        /// it stops the scrape and logs the stop-by-user message with the flag set to true.
        /// </summary>
        private void BtnProses_Click(object sender, EventArgs e)
        {
            if (!Session.IsProcessing)
                StartScrape();
            else
            {
                StopScrape();
                AddLog(Sunny.UI.BaseConfig<Translations>.Current.StopByUser, Module1.SERT("\uF7B4\uF793\uF79B\uF792", 704509949), true);
            }
        }

        /// <summary>
        /// Invoke runs RefreshControlStates on the UI thread.
        /// </summary>
        private void BtnContinue_Click(object sender, EventArgs e)
        {
            this.Invoke(new Action(RefreshControlStates));
        }

        /// <summary>
        /// Validates the typed list name and asks for confirmation. It then adds a tree node and a
        /// ParamValue entry to CurrentConfig.SaveToList, saves the config and reloads the lists.
        /// </summary>
        private async void BtnAddList_Click(object sender, EventArgs e)
        {
            string ListName = "";
            if (StringHelper.IsNotEmpty(SaveToList.Text)) ListName = SaveToList.Text;

            // The name is trimmed and capitalized before it is measured, so the length and
            // duplicate checks both see the normalized name.
            ListName = ListName.Trim().ToCapitalize();
            long CountLength = EncodingSystem.GetEncodingLength(ListName, Encoding.UTF8);
            long MaxLength = 100;

            // A name whose measured length is over 100 is rejected, and the message shows both
            // numbers.
            if (CountLength > MaxLength)
            {
                this.ExMsgBoxShow("Maximum nama list adalah " + MaxLength + " tulisan. Sedangkan yang anda masukkan " + CountLength + ".");
                return;
            }

            // Duplicates are checked against every saved list, not only this tool's, by an exact
            // match on the normalized text.
            if (CurrentConfig.SaveToList.Count(o => o.Text == ListName) > 0)
            {
                this.ExMsgBoxShow("List bernama '" + ListName + "' sudah tersimpan didalam aplikasi ini, silahkan gunakan nama yang lain.");
                return;
            }

            // Once this tool's entries reach the node count of SaveToListMenu, the user must
            // answer Yes to a warning that the new list cannot be deleted. Any other answer
            // aborts.
            if (CurrentConfig.SaveToList.Count(o => o.BelongsTo == ToolCode) >= SaveToListMenu.Count)
            {
                if (this.ExMsgBoxShow("Jika list baru anda buat maka tidak bisa di"
                                          + "ha" + "pus dan data yang tersimpan d"
                                          + "ialamnya tetap ada didalam aplikasi " + ToolName
                                          + ".\r\n\r\nApakah anda tetap ingin membu" + "at list baru?",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                    return;
            }
            else
            {
                // When this tool has no list yet, a different confirmation is shown before its
                // first list is created.
                if (CurrentConfig.SaveToList.Count(o => o.BelongsTo == ToolCode) <= 0)
                {
                    if (this.ExMsgBoxShow("Jika list '" + ListName + "' anda buat la" + "ngsung kosong makai"
                                          + "data yang ada di data login Anda t"
                                          + "adi akan diatur di list tersebut. S"
                                          + "ilahkan pilih pengaturan yang anda" + " butuhkan."
                                          + "\r\n\r\nApakah anda tetap ingin membu" + "at list '" + ListName + "'?",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                        return;
                }
            }

            // Both lookups search child controls recursively because the second argument is true.
            UIComboTreeView Cb = (UIComboTreeView)this.Tab1.Controls.Find("cmbSaveToList", true).FirstOrDefault();
            UITextBox Ip = (UITextBox)Cb.Parent.Controls.Find("CbText", true).FirstOrDefault();

            if (Cb != null && Ip != null)
            {
                AxLoading.Show(this, BaseConfig<Translations>.Current.SaveList, true, SaveToListMenu.Count);

                // The new node's Name is one more than the id from GetSubMenuId; for example, 7
                // gives "8".
                int row = await GetSubMenuId();

                UITreeMenu baru = new UITreeMenu();
                baru.Name = (row + 1).ToString();
                baru.Text = ListName;
                baru.Symbol = 456;
                // The new node is added and selected so that the combo shows it.
                SaveToListMenu.Nodes.Add(baru);
                SaveToListMenu.SelectedNode = baru;

                Cb.ValueToString();
                Cb.SymbolRightSize = 24;
                Cb.RightToLeftLayout = false;
                Ip.RightToLeftLayout = false;

                List<object> LstValue = new List<object>();
                LstValue.Add(Ip.Text);

                // These are the format arguments: first the text box text, then "text||name" for
                // each node. For example, a node "Rumah" named "8" gives "Rumah||8"; the arguments
                // then fill the InputMultipleValue format into Cb.Text.
                foreach (UITreeMenu tm in SaveToListMenu.Nodes)
                {
                    LstValue.Add(tm.Text + "||" + tm.Name);
                }

                Cb.Text = string.Format(Sunny.UI.BaseConfig<Translations>.Current.InputMultipleValue, LstValue.ToArray());

                // CbSaveToList maps display text to a config id. If the text is already mapped,
                // the entry with that id is renamed or re-added. Otherwise a new GUID links a
                // fresh entry stamped with ToolCode.
                if (CbSaveToList.ContainsKey(Ip.Text))
                {
                    string Id = CbSaveToList.First(o => o.Key == Ip.Text).Value;

                    if (CurrentConfig.SaveToList.Where(o => o.Id == Id).Count() > 0)
                        CurrentConfig.SaveToList.First(o => o.Id == Id).Text = Ip.Text;
                    else
                        CurrentConfig.SaveToList.Add(new ParamValue() { Id = Id, Type = Cb.Name, Text = ListName });
                }
                else
                {
                    string Id = Guid.NewGuid().ToString();
                    CbSaveToList.Add(Ip.Text, Id);
                    CurrentConfig.SaveToList.Add(new ParamValue() { Id = Id, Type = Cb.Name, Text = ListName, IsEditable = Ip.Enabled, BelongsTo = ToolCode });
                }

                // The loading dialog closes before the config is saved and the lists are reloaded.
                AxLoading.Close();
                CurrentConfig.Save();
                await SetDataList();
            }
        }

        /// <summary>
        /// This passes true to SetDataList; a category change calls it with the default instead.
        /// </summary>
        private async void BtnRefreshList_Click(object sender, EventArgs e)
        {
            await SetDataList(true);
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            Result.ExportData(Module1.SERT("", 1573551040));
        }

        private void BtnActions_Click(object sender, EventArgs e)
        {
            // Opens the actions menu directly under the button, at x 0 and y equal to the button
            // height.
            BtnActions.ShowContextMenuStrip(MnActions, 0, BtnActions.Height);
        }

        private async void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            Setting(sender, e);
        }

        /// <summary>
        /// Marks the session busy, then clears the captcha store at "&lt;Code&gt;_captcha.data"
        /// under PathSessions and waits 5 seconds. Next it saves the session, clears results and
        /// rebuilds the browser. IsProcessing returns to false only after all of these steps.
        /// </summary>
        private async void MnClearCache_Click(object sender, EventArgs e)
        {
            Session.IsProcessing = true;
            // While clearing, the target page count shows "…".
            Session.TargetNumberOfPages = "…";

            AxDbx dx = new AxDbx();
            dx.DbOpen(Path.Combine(App.PathSessions, Account.Code + "_captcha.data"));
            AddLog(Sunny.UI.BaseConfig<Translations>.Current.GettingLog.ClearingCache);                
            await dx.CaptchaService.ClearCaptcha();
            AddLog(Sunny.UI.BaseConfig<Translations>.Current.SuccessLog.ClearingCache);
            await Task.Delay(5 * 1000);

            SaveSession();
            Result.ClearData();
            TimerWaiting.Stop();
            WaitingLoad(false);

            // The driver is disposed before the browser, and both references are set to null so
            // that SetupBrowser starts from new instances. The forced collection lets finalizers
            // of the old objects run before the new WebView is created.
            if (Driver is not null) await Driver.DisposeAsync();
            Browser?.DisposeBrowser();
            Driver = null;
            Browser = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            SetupBrowser();

            // The rebuilt browser is configured with AutoInitBrowser false, so CoreWebView2 is
            // enabled here explicitly.
            Browser.WebView.CoreWebView2Enabled = true;
            AddLog(Sunny.UI.BaseConfig<Translations>.Current.SuccessLog.RestartingBrowser);

            Session.IsProcessing = false;
        }

        private void MnTest_Click(object sender, EventArgs e)
        {
        }

        private async void Category_SelectedIndexChanged(object sender, EventArgs e)
        {
            await SetDataList();
        }

        /// <summary>
        /// Enter in the limit box acts like pressing the process button; setting Handled stops
        /// further handling of the key.
        /// </summary>
        private void LimitResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                BtnProses_Click(this, e);
            }
        }

        /// <summary>
        /// Non-numeric text leaves Session.TargetLimit unchanged. For example, "25" sets 25, while
        /// "25a" keeps the previous value.
        /// </summary>
        private void LimitResults_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(LimitResults.Text))
                if (StringHelper.IsNumber(LimitResults.Text)) Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
        }

        /// <summary>
        /// The debug flag always goes to Session, and to Browser.Cfg only once a browser exists.
        /// </summary>
        private void IsDebug_CheckedChanged(object sender, EventArgs e)
        {
            Session.IsDebug = IsDebug.Checked;
            if (Browser != null) Browser.Cfg.IsDebug = IsDebug.Checked;
        }

        private void IsLoadImages_CheckedChanged(object sender, EventArgs e)
        {
            // Before a browser exists, SetupBrowser reads this checkbox itself when it builds the
            // config.
            if (Browser != null)
                Browser.Cfg.IsAllowImages = IsLoadImages.Checked;
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            // Invoke runs HideWaitingIndicator on the UI thread.
            this.Invoke(new Action(HideWaitingIndicator));
        }

        #endregion Event Handlers

        #region Custom Functions

        /// <summary>
        /// Applies the URL filters on the UI thread. Any exception is swallowed so that browser
        /// startup continues.
        /// </summary>
        private void OnBrowserInitiated()
        {
            try
            {
                this.Invoke(new Action(ApplyFilterUrls));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates an external handler on the current Driver with before and after callbacks that
        /// do nothing, then calls Proses.
        /// </summary>
        private async void OnBrowserReady()
        {
            #region WebView2External

            #region AASignIn

            WebView2ExternalHandler WV2Ext = new WebView2ExternalHandler(this.Driver);

            WV2Ext.OnBeforeProcessing = async (object sender, WebView2ExternalEventArgs<WebView2ExternalViewModel<Match>> e) =>
            {
                await Task.CompletedTask;
            };

            WV2Ext.OnProcessDone = async (object sender, WebView2ExternalEventArgs<WebView2ExternalViewModel<Match>> e) =>
            {
                await Task.CompletedTask;

            };

            #endregion AASignIn

            #endregion WebView2External

            Proses();
        }

        private async void OnDriverInitiated()
        {
            // The driver is taken from the browser on every initiation, so Driver follows
            // whichever browser SetupBrowser last built.
            Driver = Browser.Driver;
            RefreshControlStates();
            // Outside a run this handler stops after refreshing the controls. Inside a run it
            // starts the save timer, opens the category page with the default timeout and awaits
            // ProcessTargets then ScrapeDetail in that order.
            if (!Session.IsProcessing) return;
            timerSaveToDb.Enabled = true;
            await Browser.NavigateAndWaitAsync(UrlUtama + Module1.SERT("뛟", 782415600) + GetCategoryId(Session.Category), Browser.Cfg.DefaultTimeout);
            await ProcessTargets();
            await ScrapeDetail();
        }

        private void OnResponseFiltered(object sender, ObsalinEventArgs e)
        {
        }

        private void OnResultOpenUrl(object sender, String e)
        {
            // When the result view asks for a URL, it is loaded into the embedded WebView. The Uri
            // constructor throws if the string is not an absolute URI.
            Browser.WebView.Source = new Uri(e);
        }

        /// <summary>
        /// The timer is restarted in finally, so a failed save, whose exception is swallowed, does
        /// not end the periodic saving.
        /// </summary>
        private void OnTimerSaveToDb(Object source, EventArgs e)
        {
            try
            {
                timerSaveToDb.Stop();
                SaveToMyObsaLin();
            }
            catch
            {
            }
            finally
            {
                timerSaveToDb.Start();
            }
        }

        /// <summary>
        /// Builds the browser config with a session folder made from PathSessions, the account code
        /// and the id, and an opening URL for the current category; neither the browser nor the
        /// driver starts on its own. The step value goes into the logged error: 1 while
        /// constructing, 2 while wiring events, 3 while placing the WebView.
        /// </summary>
        private void SetupBrowser()
        {
            int step = 0;

            try
            {
                step = 1;
                var name = $"{App.PathSessions}{Account.Code}" + Module1.SERT("㱓", 1099578494) + Account.Id + Module1.SERT("믉", 55557013);
                var category = GetCategoryId(Session.Category);
                var uri = UrlUtama + Module1.SERT("뛟", 782415600) + category;

                Browser = new AxBrowser(new()
                {
                    IsDefaultImageDetection = true,
                    SessionFolder = name,
                    OpeningUrl = uri,
                    AutoInitBrowser = false,
                    AutoInitDriver = false,
                    AutoOpenDevTools = false,
                    IsAllowImages = IsLoadImages.Checked,
                    DeleteFolderBeforeStart = false,
                    IsDebug = IsDebug.Checked,
                });
                step = 2;

                Browser.BrowserInitiated += OnBrowserInitiated;
                Browser.BrowserReady += OnBrowserReady;
                Browser.DriverInitiated += OnDriverInitiated;
                Browser.ResponseFiltered += OnResponseFiltered;
                step = 3;
                // The panel is cleared first so that only the current browser's view is hosted.
                MainContainer.Panel1.Controls.Clear();
                MainContainer.Panel1.Controls.Add(Browser.WebView);
            }
            catch (Exception err)
            {
                AddLog(string.Format(Module1.SERT("SeՀԂՆՇջԦմkԴթկԩrոѯѶՔոѩlԠՏՅхsѽԩс<noհƍԡ㦇䨘ꕫￌ㸺퇸Ė䜟碫㸺䈟걌\uf486嬜駟\\鏏ꩬ저ꕫￌ㸺퇸㩵䂯㸹ꂸ\"Ĝ楏驭꿀ﺺࠂꥬ횮ꩣ듷嬜駟\\ꕐێ粓鏏ꩬ저ꕫￌ㸺퇸\uf7c9ꊨ..硆돼ªꈤ歺ꕫￌ㸺⅟␌鑕鯨Ĝ颜텻嬜駟\\嶔壀ꩬ저釽⤆몽嬜駟\\譮㥺ꩬ저釽鹓㸧嶔壀ꩬ저ꕫￌ㸺㩵家顳遐늲鏌㸖\"Δd", 1876613968), step, err.Message), Module1.SERT("", 1938677318), true);
            }
        }

        /// <summary>
        /// Only resets the controls on the UI thread; unlike Stop, it does not dispose the driver
        /// or the browser.
        /// </summary>
        private void StopScrape()
        {
            this.Invoke(new Action(ResetControlStates));
        }

        /// <summary>
        /// Public shutdown: it clears the processing flag, stops the log and result views, starts
        /// disposing the driver without awaiting it, then disposes the browser.
        /// </summary>
        public void Stop()
        {
            Session.IsProcessing = false;
            Log?.Stop();
            Result?.Stop();
            Driver?.DisposeAsync();
            Browser?.DisposeBrowser();
        }

        public void ResetCount()
        {
            CountNewMessage = 0;
        }

        /// <summary>
        /// Maps a category's display text to an id by comparing it with two fixed values. Any other
        /// value, including null, returns "", so the category URL then ends with the separator
        /// alone.
        /// </summary>
        private string GetCategoryId(string category)
        {
            string categoryId = "";

            if (category == Module1.SERT("　꘯㝊ꒀ鑄죞ՐՆսՊՒրմԾėułԴԵԶлԶԲճԾհռսնՏռսնսՈսծՕսʪǶȶȶ澚欟ﶯ寨᠄뺐ʪʪʪǶǶǶʦǫǻǺǰǹǲˮǲʯǰºǰǾ", 308512105))
                categoryId = Module1.SERT("", 2120683215);
            else if (category == Module1.SERT("覂曀墈ฤ纬滂鍘橨릩Ԙښ箊餹飺졫蓗ꆋ little kidsְչհյըְդזծծէԬախորղֳղդժեծյհեէհձցթ岯꽠嶧\uf7be悽䧤줜⯃稀졂敺Ϻڻښ漢㽛ꤕ슈겮䒳獿ʮǳǻǲʦǶǫǴŻήʮ댆毺혲＂蓵뵚鞁赊쑶뤃柹ʪŮǭǰʫŻǹʪŲǳţʺŮƵʾƴǼ", 1007809509))
                categoryId = Module1.SERT("｛ｙｄ｛ｎｙ｟ｂｎｘ＄ｇｎ｟｟ｂｅｌｘ＄ｆｄｘ｟＆ｙｎｈｎｅ｟＆ｍｂｙｘ｟（＄", 1040842539);

            return categoryId;
        }

        #endregion Custom Functions
    }
}
