/*
 * Walks the saved lead targets one at a time: it opens each URL in the embedded browser, reads the
 * page text into a Lead record, and then either drops the record as a duplicate or adds it to the
 * results. State is shared through Session (targets, processing flag, config) and Result
 * (collected leads). Each handled target is removed from Session.Targets, and the session is saved
 * after every new lead, so a stopped run can resume from what remains. After the loop it stops
 * scraping, saves again, waits briefly for pending leads and reports completion.
 */
using Mapster;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Obsalin.Drivers;
using Obsalin.Scrape;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmAlroRen : FrmWithCallBack
    {
        public async Task ScrapeDetail()
        {
            // step records the last stage reached so the catch block can log where an exception
            // happened; several stage numbers are reused, so a logged value can point to more than
            // one place.
            int step = 0;

            Session.LastProcess = "";
            // Holds the URL of the most recently visited target; after the loop the browser is
            // sent back to it.
            string url = "";

            try
            {
                ScrapeContext context = new ScrapeContext();
                context.Form = this;

                step = 1;
                int index = 0;

                // Total must be set before calcPercent runs, which is marshalled onto the form's
                // thread through Invoke.
                context.Total = Session.Targets.Count;

                Invoke(new Action(context.calcPercent));

                step = 2;

                // A snapshot copy is enumerated so that the RemoveAll calls on Session.Targets
                // inside the loop do not disturb the iteration.
                List<LeadTarget> targets = Session.Targets.ToList();

                foreach (var item in targets)
                {
                    LeadHolder det = new LeadHolder();

                    // Returning here, or at the later IsProcessing checks, skips StopScrape and
                    // the final save at the end of the method.
                    if (!Session.IsProcessing) return;

                    step = 3;

                    // Mapster copies matching properties from the target into a new Lead, so any
                    // field the page does not overwrite keeps the target's value.
                    det.Dt = item.Adapt<Lead>();

                    index++;

                    url = det.Dt.Url;

                    // index is 1-based, so the third of twenty targets logs as 3/20 followed by
                    // the name.
                    AddLog(string.Format("{0} {1}/{2} {3}", BaseConfig<Translations>.Current.GetDetail, index, context.Total, det.Dt.Name), "Html", true);

                    // Waits for navigation up to the configured timeout; the extra 500 ms delay
                    // gives the page time to render before elements are read.
                    await Browser.NavigateAndWaitAsync(det.Dt.Url, Browser.Cfg.DefaultTimeout);

                    await Task.Delay(500);

                    if (!Session.IsProcessing) return;

                    det.Dt.Country = "UK";
                    string location = "";
                    string body = "";

                    step = 6;

                    var bodyElement = await Driver.FindElementSafe("body", true);

                    if (bodyElement != null)
                    {
                        // Name takes the whole trimmed inner text of the body, or becomes empty
                        // when no body element is found.
                        det.Dt.Name = (await bodyElement.GetInnerTextAsync()).Trim();
                    }
                    else det.Dt.Name = "";

                    string temp = "";
                    var bodynode = await Driver.FindElementSafe("body", true);

                    if (bodynode != null)
                    {
                        // ExtId is built from this attribute value prefixed with UrlUtama and cut
                        // with SplitLast; when the body is missing, ExtId keeps the value mapped
                        // from the target.
                        temp = await bodynode.GetAttributeAsync("뀡뀻뀬뀯");
                        temp = UrlUtama + temp;
                        det.Dt.ExtId = temp.SplitLast("\uEFE1", false);
                    }

                    // A target whose ExtId is already in the results is removed without being
                    // added, but it still waits the random interval below.
                    if (Result.Datas.Where(x => x.ExtId == det.Dt.ExtId).FirstOrDefault() != null)
                    {
                        AddLog(string.Format("ﳹﳛﳊﳺﳛﳊﳟﳗﳒﲞﳍﳊﳛﳎﲞﳅﲎﳃﲞﲄﲞﳅﲏﳃﲞﲓﲞﳅﲌﳃ", step, det.Dt.Url, BaseConfig<Translations>.Current.DuplicateData), "Html", true);

                        Session.Targets.RemoveAll(x => x.Url == det.Dt.Url);
                    }
                    else
                    {
                        step = 9;

                        var offerBlock = await Driver.FindElementSafe("div.offersSidebar-longForm.js-offers-blockContent", true);
                        if (offerBlock != null)
                        {
                            // Location text comes from the offers sidebar with several characters
                            // stripped out; it stays empty when the sidebar is absent.
                            location = await offerBlock.GetInnerTextAsync();
                            location = location.Replace("졁", "").Replace("縁", "").Replace("寐", "").Replace("琶", "");
                        }

                        step = 11;

                        var addressBlock = await Driver.FindElementSafe("body", true);
                        if (addressBlock != null)
                        {
                            string text = await addressBlock.GetInnerTextAsync();
                            // The address fields are parsed only when the separator count is 3 or
                            // 2. With 3, State is filled as well; with 2 it is not. Any other
                            // count leaves Postal, State, City and Address as they were mapped
                            // from the target.
                            int count = text.SplitSeparatorCount("猘");

                            if (count == 3)
                            {
                                det.Dt.Postal = text.SplitLast("\uF12B", false);
                                det.Dt.Postal = det.Dt.Postal.Trim();
                                det.Dt.State = text.SplitBeforeLast("啾").SplitLast("烾", false);
                                det.Dt.State = det.Dt.State.Trim();
                                det.Dt.City = text.SplitBeforeLast("ꀶ").SplitBeforeLast("\uDA5B").SplitLast("뀬", false);
                                det.Dt.City = det.Dt.City.Trim();
                                det.Dt.Address = text.SplitBeforeLast("\uE7DB").SplitBeforeLast("怑").SplitBeforeLast("咛").SplitLast("喤", false);
                                det.Dt.Address = det.Dt.Address.Trim();
                            }

                            if (count == 2)
                            {
                                det.Dt.Postal = text.SplitLast("ൻ", false);
                                det.Dt.Postal = det.Dt.Postal.Trim();
                                det.Dt.City = text.SplitBeforeLast("\uF63F").SplitLast("䱬", false);
                                det.Dt.City = det.Dt.City.Trim();
                                det.Dt.Address = text.SplitBeforeLast("䊤").SplitBeforeLast("鯔").SplitLast("ԕ", false);
                                det.Dt.Address = det.Dt.Address.Trim();
                            }
                        }

                        step = 15;

                        det.Dt.Search = Session.SearchKeyword;
                        det.Dt.Category = Session.Category;
                        step = 16;

                        // no is the part of the configured phone format between two markers, and
                        // it is used as the prefix in the phone regexes below.
                        string no = StringHelper.GetBetween(Session.Cfg.PhoneFormat, "甐", "㯽");
                        step = 17;
                        if (!string.IsNullOrEmpty(location))
                        {
                            // When location does not already match the prefixed number pattern, a
                            // pattern sized by pos (the length of no with one character removed)
                            // is deleted from it and no is put in front.
                            if (!Regex.IsMatch(location, string.Concat(@"\+*?(\b", no, "鬶鬔", no)))
                            {
                                int pos = no.Replace("㬢", "").Length;
                                string pattern = string.Concat("൫ജ൫\u0D53ൌ", pos.ToString(), "ᩖ");
                                string output = Regex.Replace(location, pattern, "");
                                location = no + output;
                            }
                            location = location.ReplaceByEmpty(new string[]
                            {
                                "뛧",
                                "쫶",
                                "\uE5BE",
                                "ᚂ",
                                "\uEF5A",
                                "\uDAFC"
                            });
                            string phonePattern = "ﭷ" + no;
                            det.Dt.Phone = Regex.Replace(location, phonePattern, "䪈");
                        }

                        step = 18;
                        if (!string.IsNullOrEmpty(body))
                        {
                            if (!Regex.IsMatch(body, string.Concat(@"\+*?(\b", no, "\uE888\uE8AA", no)))
                            {
                                int pos = no.Replace("\u033E", "").Length;
                                string pattern = string.Concat("蔮蕙蔮蔖蔉", pos.ToString(), "㝘");
                                string output = Regex.Replace(body, pattern, "");
                                body = no + output;
                            }
                            body = body.ReplaceByEmpty(new string[]
                            {
                                "㝼",
                                "詴",
                                "洡",
                                "\u0E7D",
                                "纭",
                                "룸"
                            });
                            body = body.ReplaceByEmpty(new string[]
                            {
                                "褈",
                                "羋",
                                "\uED7C",
                                "飱",
                                "ꮰ",
                                "ᄁ"
                            });
                            string phonePattern = "㷳" + no;
                            det.Dt.Phone2 = Regex.Replace(body, phonePattern, "깄");
                        }

                        step = 21;
                        // Both numbers are normalised with the configured format and initial
                        // filter before they are compared, so differently written copies of the
                        // same number become equal.
                        if (!string.IsNullOrEmpty(det.Dt.Phone)) det.Dt.Phone = StringHelper.FormatPhone(det.Dt.Phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);

                        if (!string.IsNullOrEmpty(det.Dt.Phone2)) det.Dt.Phone2 = StringHelper.FormatPhone(det.Dt.Phone2, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);

                        // A second number equal to the first is dropped. If the first is empty,
                        // the second is promoted. For example, Phone empty and Phone2 "0123"
                        // become Phone "0123" and Phone2 null.
                        if (det.Dt.Phone == det.Dt.Phone2)
                        {
                            det.Dt.Phone2 = null;
                        }

                        if (string.IsNullOrEmpty(det.Dt.Phone))
                        {
                            det.Dt.Phone = det.Dt.Phone2;
                            det.Dt.Phone2 = null;
                        }

                        step = 10;
                        Lead dup = null;
                        // The phone duplicate check runs only when a phone exists, so leads with
                        // no phone are never rejected as phone duplicates.
                        if (!string.IsNullOrEmpty(det.Dt.Phone))
                        {
                            dup = Result.Datas.Where(x => x.Phone == det.Dt.Phone).FirstOrDefault();
                        }

                        if (dup != null)
                        {
                            AddLog($"{step} - {det.Dt.Url} Duplicate phone {BaseConfig<Translations>.Current.DuplicateData}", "椌椫椣椪", true);

                            Session.Targets.RemoveAll(x => x.Url == det.Dt.Url);
                        }
                        else
                        {
                            step = 11;

                            // The target is removed before the lead is added and the session is
                            // saved, so a resumed run will not revisit it.
                            Session.Targets.RemoveAll(x => x.Url == det.Dt.Url);

                            Result.AddData(det.Dt);

                            Session.LastUpdate = DateTime.Now;

                            SaveSession(false);

                            ((dynamic)FrmMenu).UpdateResult(Account, Result.Datas.Count.ToString());

                            step = 12;
                            // The progress bar is advanced only for added leads, not for
                            // duplicates, and the change is made through Invoke on the form
                            // thread.
                            Invoke(new Action(() => Progres.Value += 1));

                            step = 13;

                            if (Session.IsDebug)
                            {
                                AddLog(JsonConvert.SerializeObject(det.Dt), "鲅鲢鲪鲣", true);
                            }

                            if (!Session.IsProcessing) return;
                        }
                    }

                    step = 13;

                    // The pause in seconds is drawn between the configured minimum and maximum;
                    // for example, 5 gives a 5000 ms delay below. It applies after duplicates too.
                    int seconds = new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);

                    ShowWaiting(seconds);

                    await Task.Delay(seconds * 1000);
                }

                step = 14;

                // These finishing steps run only when the loop completes without an early return.
                StopScrape();

                timerSaveSetting.Enabled = false;

                Session.LastProcess = "";

                Session.LastUpdate = DateTime.Now;

                SaveSession(false);

                step = 15;
                int delay = 10000;
                int wait = 0;

                // Polls every 100 ms for at most delay/100 = 100 rounds, about ten seconds, while
                // any collected lead still has Progres below 2.
                while (wait < delay / 100 && Result.Datas.Where(x => x.Progres < 2).Count() > 0)
                {
                    await Task.Delay(100);

                    wait = wait + 1;
                }

                step = 16;

                // The navigation is not awaited; url is empty only when there were no targets.
                if (!string.IsNullOrEmpty(url)) Browser.WebView.CoreWebView2.Navigate(url);

                // The placeholder in the completion text is replaced with ToolName.
                string completedmessage = BaseConfig<Translations>.Current.Completed.Replace("ⓧ", ToolName);

                AddLog(completedmessage, "쒎쒩쒡쒨", true);

                ShowSuccessDialog(completedmessage, true);
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run with a single log entry; the targets not yet
                // handled stay in Session.Targets.
                AddLog(string.Format("{0} - {1}", step, ex.Message), "崾崉崉崔崉", true);
            }
        }
    }
}
