/*
 * Helper half of the FrmAlroRen form: it shows a timed waiting state, forwards log messages to the
 * Log panel, applies the current translation strings to the form's controls and releases
 * components on disposal. The scrolling and data-gathering methods catch any exception and log its
 * message under the ERRCLOG category instead of letting it escape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obsalin;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using WebView2.DevTools.Dom;
using AngleSharp.Dom;
using AngleSharp;
using Mapster;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using String = System.String;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;


namespace Obsalin
{
    public partial class FrmAlroRen : FrmWithCallBack
    {
        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the block on the form's UI thread, so callers on worker threads can use
            // this method.
            Invoke(new Action(() =>
            {
                WaitingLoad(true);
                // Seconds are clamped to at least one, so 0 or a negative value gives 1000 ms and
                // 5 gives 5000 ms.
                TimerWaiting.Interval = Math.Max(inSecond, 1) * 1000;
                TimerWaiting.Start();
            }));
        }

        /// <summary>
        /// Add details to the debug panel
        /// </summary>
        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // When Log is null the message is dropped without error.
            Log?.AddData(ToolName, Message, Category, AddToDebug);
        }

        #region Translate

        public void TranslateForm()
        {
            // Each caption is read from the same Translations.Current object, so the form shows a
            // single language.
            var data = Translations.Current;
            LblCategory.Text = data.Category;
            LblLimitResults.Text = data.LimitResults;
            LblData.Text = data.Data;
            LblSaveToList.Text = data.SaveToList;
            LblOptions.Text = data.Options;
            IsDebug.Text = data.IsDebug;
            IsLoadImages.Text = data.IsLoadImages;
            BtnProses.Text = data.Start;
            BtnContinue.Text = data.Continue;
            BtnExportToExcel.Text = data.ExportToExcel;
            BtnOtherOptions.Text = data.OtherOptions;
            BtnActions.Text = data.Actions;
            MnClearCache.Text = data.ClearCache;
            MnTest.Text = data.Test;
            TabProcess.Text = data.Process;
            TabResult.Text = data.Results;
            TabLogs.Text = data.Logs;
            // The Log and Result parts update their own captions, and are skipped when they are
            // null.
            Log?.Translate();
            Result?.Translate();
        }
        #endregion

        #region Scroll
        public async void ScrollAndNextPage()
        {
            try
            {

            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "ERRCLOG");
            }
        }
        #endregion

        #region GetData

        public async Task<List<HtmlElement>> GetList()
        {
            try
            {
                var result = new List<HtmlElement>();

                return result;
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "ERRCLOG");
                // The error path still returns a new list, so callers never get null.
                return new List<HtmlElement>();
            }
        }

        public async void GetDetail()
        {
            try
            {
               
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "ERRCLOG");
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true, and the base class is always
            // called afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
