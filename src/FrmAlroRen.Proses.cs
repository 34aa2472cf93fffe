/*
 * Starts a processing session for the form and handles its settings dialog. Proses disables the
 * action buttons and logs the start. If the last session was unfinished, it asks whether to
 * resume, then either rebinds the saved logs and results or resets the session to page 1 with
 * empty lists. It then reports the result count to the menu, enables periodic saving and starts
 * the driver. Setting shows the dialog, saves on OK, and rebuilds the browser only when FilterUrls
 * changed.
 */
using System;
using Mapster;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin;

public partial class FrmAlroRen : FrmWithCallBack
{
    private async void Proses()
    {
        BtnProses.Enabled = false;
        BtnActions.Enabled = false;
        AddLog(BaseConfig<Translations>.Current.ReadyToStart, @"****** PROSES START *******");
        if (IsLastSessionNotCompleted)
        {
            // Cleared before asking, so the resume prompt is shown only once for a pending
            // session.
            IsLastSessionNotCompleted = false;
            if (ShowAskDialog(@"",
                    BaseConfig<Translations>.Current.SessionNotCompleted.Replace("ⓧ", ToolName),
                    UIStyle.Orange))
            {
                BtnContinue.Visible = false;
                Log.Datas = Session.Logs;
                Log.AdaPerubahan = true;
                Result.Datas = Session.Results;
                Result.AdaPerubahan = true;
            }
            else
            {
                BtnContinue.Visible = false;
                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = false;
                Session.IsStopScroll = false;
                Session.Targets = [];
                Session.Logs = [];
                Session.Results = [];
                Log.Datas = Session.Logs;
                Log.AdaPerubahan = true;
                Result.Datas = Session.Results;
                Result.AdaPerubahan = true;
                Session.LastUpdate = DateTime.UtcNow;
            }
        }
        else
        {
            Log.Datas = Session.Logs;
            Result.Datas = Session.Results;
        }

        ((dynamic)FrmMenu).AfterExecutedTool(Account, $"{Result.Datas.Count}");
        timerSaveSetting.Enabled = true;
        await Browser.InitDriver("");
    }

    async void Setting(object sender, EventArgs e)
    {
        var filterUrls = Session.Cfg.FilterUrls;
        // A Mapster copy taken before the dialog, so cancelling puts the config back as it was.
        var cfg = Session.Cfg.Adapt<AppSettings>();
        using var setting = new FrmAlroRenSetting(Session);
        setting.Render();
        setting.ShowDialog();
        if (setting.IsOK)
        {
            SaveSession();
            var newFilterUrls = Session.Cfg.FilterUrls;
            if (filterUrls != newFilterUrls)
            {
                // The old driver and browser are released before the new browser is set up with
                // the changed filter.
                if (Driver is not null) await Driver.DisposeAsync();
                Browser.DisposeBrowser();
                SetupBrowser();
                await Browser.InitBrowser();
            }
        }
        else Session.Cfg = cfg;
    }
}
