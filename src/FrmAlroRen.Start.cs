/*
 * Runs the form's data loading and the start of a scrape run. SetData loads the list data, waits
 * for Browser to be assigned and then initializes it. StartScrape checks that a list is chosen,
 * copies the form's settings into Session, resets counters and controls, turns on the save timers,
 * saves the session and starts the browser driver. Both methods record the stage they reached in
 * step and log it with the exception message if any stage throws.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmAlroRen : Obsalin.FrmWithCallBack
    {
        private async void SetData()
        {
            // Records the stage reached so the logged error shows where the failure happened.
            int step = 0;
            try
            {
                step = 1;
                await SetDataList(false);

                step = 2;
                int limit = 10000;
                // Runs 10000 / 100 = 100 times with a 100 ms delay each, so it waits about ten
                // seconds at most; if Browser is still null afterwards, the call below throws and
                // is logged with step 3.
                for (int counter = 0; counter < limit / 100; counter++)
                {
                    if (Browser != null)
                    {
                        break;
                    }
                    await Task.Delay(100);
                }

                step = 3;
                await Browser.InitBrowser();
            }
            catch (Exception ex)
            {
                // The method is async void, so the caller cannot see its exceptions; this catch is
                // the only place they are reported.
                AddLog(string.Format(Module1.SERT("", 1104510248), step, ex.Message), Module1.SERT("鹃鹤鹬鹥", 1632804362), true);
            }
        }

        [ComVisible(true)]
        private async void StartScrape()
        {
            int step = 0;
            try
            {
                step = 1;
                // Without a chosen list the run stops here and no controls are disabled.
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(Sunny.UI.BaseConfig<Translations>.Current.SelectListBeforeStart);
                    return;
                }

                step = 2;
                BtnProses.Enabled = false;

                step = 3;
                Session.Category = Category.Text;
                // Convert.ToInt32 throws on text that is not a number; the catch logs step 3 and
                // calls StopScrape.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;

                step = 4;
                Session.LastProcess = Module1.SERT("", 16932010);

                AddLog(Sunny.UI.BaseConfig<Translations>.Current.Starting, Module1.SER("prosesperiklankan"), true);
                ((dynamic)FrmMenu).StatusStart(Account, Module1.SERT("漣", 1319989011));

                Log.ClearData();
                Result.ClearData();

                Session.Targets.Clear();

                if (LimitResults.Text == Module1.SERT("֝", 141952429))
                {
                    LimitResults.Text = Module1.SERT("◃◂", 1387734514);
                }

                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                // Read again after the replacement above so that the new limit text takes effect.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);

                // Descendants reaches checked nodes at any depth; both lists come from the same
                // walk, so index i in ListIds and ListIdsStr refers to the same node.
                Session.ListIds = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Text).ToList();

                Session.IsDebug = IsDebug.Checked;

                Category.Enabled = LimitResults.Enabled = false;
                SaveToList.Enabled = BtnAddList.Enabled = BtnRefreshList.Enabled = false;

                BtnOtherOptions.Enabled = BtnActions.Enabled = false;

                Progres.Visible = false;
                BtnExportToExcel.Visible = Result.Datas.Count > 0;

                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = true;
                Session.IsStopScroll = false;
                BtnProses.Text = Sunny.UI.BaseConfig<Translations>.Current.Stop;

                // Run totals start again from zero for each run.
                Session.JmlInsert = 0;
                Session.JmlUpdate = 0;
                Session.JmlIgnored = 0;

                step = 5;
                timerSaveSetting.Enabled = timerSaveToDb.Enabled = true;

                Session.LastUpdate = DateTime.Now;
                SaveSession(false);

                step = 6;
                await Browser.InitDriver("");
            }
            catch (Exception ex)
            {
                AddLog(string.Format(Module1.SERT("ᏍᏪ\u13FFᏬᏪᏍᏽᏬ\u13FFᏮᏻᎾᏭᏪᏻᏮᎾᏥᎮᏣᎾᎤᎾᏥᎯᏣ", 1678054302), step, ex.Message), Module1.SERT("\uE075\uE042\uE042\uE05F\uE042", 1024516144), true);
                StopScrape();
            }
        }
    }
}
