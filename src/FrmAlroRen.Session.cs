/*
 * Saves and restores each account's tool session as JSON in App.PathSessions, and stores results
 * in per-list JSON files. OnLoad reads the session before building the log and result panels,
 * because those panels take Session.Logs and Session.Results as their lists and so share them. The
 * timers run on the form's thread; one saves the session quietly. SaveToMyObsaLin merges unsaved
 * results into each chosen list file and marks them saved, while SaveSession writes results and
 * logs into the session file. RefreshControlStates and ResetControlStates keep the controls in
 * step with Session.IsProcessing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin.BooliSe;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmAlroRen : FrmWithCallBack
    {
        private readonly UITreeMenu SaveToListMenu = new();
        private readonly Dictionary<string, string> CbSaveToList = new();

        /// <summary>
        /// For example, Account.Code "A1" and ToolId 7 give "&lt;sessions folder&gt;A1_7.session".
        /// </summary>
        private string SessionFile => $"{App.PathSessions}{Account.Code}_{ToolId}.session";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Session = File.Exists(SessionFile)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
                : new AppSession(ToolCode, ToolName, new AppSettings());
            // A session saved while still processing marks the last run as unfinished.
            IsLastSessionNotCompleted = Session.IsProcessing;
            CurrentConfig.Load();
            Log = new AxLog { Dock = DockStyle.Fill, Datas = Session.Logs };
            Result = new AxScrape { Dock = DockStyle.Fill, Datas = Session.Results };
            TabLogs.Controls.Add(Log);
            TabResult.Controls.Add(Result);
            Result.OpenUrl += OnResultOpenUrl;
            LimitResults.Text = Session.TargetLimit.ToString();
            IsDebug.Checked = Session.IsDebug;
            IsLoadImages.Checked = Session.IsLoadImage;
            // An empty saved category falls back to the first entry in the list.
            Category.SelectedItem = string.IsNullOrEmpty(Session.Category) ? EConstants.LstAlroRenCategory[0] : Session.Category;
            // With this form as SynchronizingObject, Elapsed runs on the UI thread, which the
            // handlers need because they touch controls.
            timerSaveToDb.SynchronizingObject = timerSaveSetting.SynchronizingObject = this;
            timerSaveToDb.Elapsed += OnTimerSaveToDb;
            // Passing false keeps timed saves out of the log.
            timerSaveSetting.Elapsed += (s, a) => SaveSession(false);
            TranslateForm();
            SetupBrowser();
            SetData();
        }

        /// <summary>Writes the session, with its results and logs, to its file.</summary>
        private void SaveSession(bool addLog = true)
        {
            Session.SetData(Result.Datas, Log.Datas);
            Directory.CreateDirectory(App.PathSessions);
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session));
            if (addLog) AddLog(BaseConfig<Translations>.Current.SessionSaved);
        }

        /// <summary>Stores each result not yet saved in each chosen list's file, then marks it saved.</summary>
        private void SaveToMyObsaLin()
        {
            var leads = Result.Datas.Where(x => x.Progres < 2).ToList();
            if (leads.Count == 0) return;
            // Each list file is read whole and rewritten whole. With no ListIds, no file is
            // written, yet the leads are still marked as saved below.
            foreach (string id in Session.ListIds)
            {
                string file = $"{App.PathSessions}list_{id}.json";
                var stored = File.Exists(file) ? JsonConvert.DeserializeObject<List<Lead>>(File.ReadAllText(file)) : new List<Lead>();
                foreach (var lead in leads)
                {
                    // The counters grow once per list, so with two lists a lead skipped for having
                    // no phone adds 2 to JmlIgnored.
                    if (Session.Cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(lead.Phone)) { Session.JmlIgnored++; continue; }
                    // Matching is by ExtId; a match is replaced by the newer lead and counted as
                    // an update, anything else is appended.
                    int index = stored.FindIndex(x => x.ExtId == lead.ExtId);
                    if (index >= 0) { stored[index] = lead; Session.JmlUpdate++; }
                    else { stored.Add(lead); Session.JmlInsert++; }
                }
                File.WriteAllText(file, JsonConvert.SerializeObject(stored, Formatting.Indented));
            }
            leads.ForEach(x => x.Progres = 2);
            // Progres changed, so the results grid is asked to redraw.
            Result.AdaPerubahan = true;
        }

        /// <summary>The controls follow the session: idle, or running with Start showing Stop.</summary>
        private void RefreshControlStates()
        {
            bool idle = !Session.IsProcessing;
            // One button both starts and stops, with its label showing the action it will take.
            BtnProses.Text = idle ? BaseConfig<Translations>.Current.Start : BaseConfig<Translations>.Current.Stop;
            BtnProses.Enabled = true;
            Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnAddList.Enabled = BtnRefreshList.Enabled = idle;
            BtnOtherOptions.Enabled = BtnActions.Enabled = idle;
            Progres.Visible = !idle;
            // Export is offered only while idle and when there are results.
            BtnExportToExcel.Visible = idle && Result.Datas.Count > 0;
        }

        private void ResetControlStates()
        {
            // Clearing the flag first lets RefreshControlStates show the idle state.
            Session.IsProcessing = false;
            RefreshControlStates();
            ((dynamic)FrmMenu).AfterExecutedTool(Account, $"{Result.Datas.Count}");
        }

        private void ApplyFilterUrls()
        {
            // Rules are split on ";" and trimmed, so " ads. ; tracker" gives ["ads.", "tracker"];
            // only later navigations are affected.
            Browser.Cfg.FilterUrls = Session.Cfg.FilterUrls.Split(";", StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        }

        private void HideWaitingIndicator()
        {
            // The timer is stopped first so it cannot show the indicator again.
            TimerWaiting.Stop();
            WaitingLoad(false);
        }

        private void WaitingLoad(bool show) => Waiting.Visible = show;

        /// <summary>Fills the Save-to-list drop-down from the kept lists (read again on refresh).</summary>
        private async Task SetDataList(bool isRefresh = false)
        {
            // The configuration is read again only on refresh; otherwise the lists already loaded
            // are used.
            if (isRefresh) CurrentConfig.Load();
            SaveToList.Nodes.Clear();
            SaveToListMenu.Nodes.Clear();
            CbSaveToList.Clear();
            foreach (var list in CurrentConfig.SaveToList)
            {
                SaveToList.Nodes.Add(list.Id, list.Text);
                SaveToListMenu.Nodes.Add(new UITreeMenu { Name = (SaveToListMenu.Count + 1).ToString(), Text = list.Text, Symbol = 456 });
                // The indexer overwrites, so of two lists with the same text, the later Id is
                // kept.
                CbSaveToList[list.Text] = list.Id;
            }
            // Clearing the text leaves no list shown as chosen.
            SaveToList.Text = "";
            BtnAddList.Enabled = BtnRefreshList.Enabled = true;
        }

        /// <summary>The highest list number in SaveToListMenu.</summary>
        private Task<int> GetSubMenuId() => Task.FromResult(SaveToListMenu.Nodes.Select(n => Convert.ToInt32(n.Name)).DefaultIfEmpty(0).Max());
    }
}
