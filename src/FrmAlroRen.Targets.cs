/*
 * Clears the embedded browser's cache and reloads the returned address, and scrapes search-result
 * headings into session targets. ProcessTargets waits for the h3.vevent elements, keeps each one's
 * outer HTML in LstItemHtml beside the live element, then walks both lists together to build one
 * LeadTarget per result until Session.TargetLimit is reached. Targets are deduplicated by ExtId,
 * and the step counter records how far the scrape got so that a caught exception is logged with
 * its stage.
 */
using AngleSharp;
using AngleSharp.Html.Dom;
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmAlroRen : FrmWithCallBack
    {



        private async void BtnClear_Click(object sender, EventArgs e)
        {
            if (ShowAskDialog("", "", UIStyle.Orange, false))
            {
                // Navigation happens only when ClearCache returns a non-empty address; otherwise
                // the confirmed action ends without a message.
                var UrlIdSite = await WebView2Helper.ClearCache(Browser.WebView);
                if (!string.IsNullOrEmpty(UrlIdSite))
                {
                    UIMessageTip.ShowOk(Sunny.UI.BaseConfig<Translations>.Current.Successfully, -1, null, null, false);
                    await Browser.NavigateToAsync(UrlIdSite);
                }
            }
        }

        private async Task<List<HtmlElement>> ProcessTargets()
        {
            int step = 0;
            int i = 0;
            List<HtmlElement> forFill = new List<HtmlElement>();
            try
            {
                step = 1;
                Session.LastProcess = "";
                // Clearing here keeps LstItemHtml index-aligned with forFill, since both are
                // filled together below and later read by the same index i.
                LstItemHtml.Clear();
                step = 2;
                HtmlElement[] items = await WebView2Helper.WaitElementsSafe(Driver, "h3.vevent", true, Browser.Cfg.DefaultTimeout);
                foreach (var h3 in items)
                {
                    string name = await h3.GetOuterHtmlAsync();
                    if (!string.IsNullOrEmpty(name))
                    {
                        LstItemHtml.Add(name);
                        forFill.Add(h3);
                    }
                }

                step = 3;
                // When nothing matched, a log entry is written and the empty list is returned
                // before any target is built.
                if (forFill.Count == 0)
                {
                    AddLog(Sunny.UI.BaseConfig<Translations>.Current.NoResultStop, "مورد یافت نشد", true);
                    return forFill;
                }

                step = 4;
                i = 0;
                foreach (var item in forFill)
                {
                    step = 5;
                    // The limit is checked before each result, so targets already in the session
                    // count toward it; with 3 stored and a limit of 5, at most two more are added.
                    if (Session.Targets.Count >= Session.TargetLimit) break;
                    step = 6;
                    //دریافت اطلاعات از نتایج
                    var name = "";
                    var url = "";
                    var strItem = LstItemHtml[i];
                    var document = Parser.ParseDocument(strItem);
                    i += 1;
                    step = 7;
                    var links = document.GetElementsByTagName("A");
                    if (links.Length > 0)
                    {
                        step = 8;
                        // Only the first anchor inside each heading supplies the link.
                        url = UrlUtama + links[0].GetAttribute("HREF");
                        step = 9;
                        var h3 = await item.QuerySelectorAsync("h3.hdg_pri");
                        if (h3 != null) name = await h3.GetTextContentAsync();
                        name = name.Trim();
                        step = 10;
                    }

                    if (!string.IsNullOrEmpty(name))
                    {
                        // The external id is the trimmed text after the last separator in the url;
                        // a result whose id is already stored is skipped.
                        var extId = Sunny.UI.StringEx.SplitLast(url, "ꡦ", false).Trim();
                        if (Session.Targets.Count(t => t.ExtId == extId) == 0)
                        {
                            Session.Targets.Add(new LeadTarget(extId, name, url, ToolCode, Session.SearchKeyword));
                        }
                    }
                }

                Session.LastUpdate = DateTime.Now;

                return forFill;
            }
            catch (Exception ex) { AddLog($"#{step}, Error: {ex.Message}", "ERROR", true); }

            // Reached after an exception, returning whatever elements were collected before the
            // failure.
            return forFill;
        }
    }



}
