/*
 * Declares the data shared by the tool page and its helpers. LeadTarget and Lead both carry ExtId,
 * Name, Url and Search, the fields that tie a listing on the list page to the lead later read from
 * it. Log and ObsalinEventArgs carry messages, and UITreeMenu nodes hold menus. ScrapeContext
 * pairs a run's form with its Total so the progress bar can be set up. CurrentConfig keeps the
 * save-to lists as ParamValue entries in one JSON file, always read and written whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sunny.UI;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public class FrmWithCallBack : UIPage
    {
    }

    /// <summary>One result: a listing's page read into its fields. Progres 2 means saved into the lists.</summary>
    public class Lead
    {
        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Phone2 { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Postal { get; set; }
        public string Country { get; set; }
        public string Category { get; set; }
        public string Search { get; set; }
        public string Url { get; set; }
        public int Progres { get; set; }
    }

    /// <summary>A listing found on the list page, still to be read.</summary>
    public class LeadTarget
    {
        /// <summary>
        /// Stores each argument as given, with no checks, so null or empty values pass straight
        /// through to the properties.
        /// </summary>
        public LeadTarget(string extId, string name, string url, string toolCode, string search)
        {
            ExtId = extId;
            Name = name;
            Url = url;
            ToolCode = toolCode;
            Search = search;
        }

        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string ToolCode { get; set; }
        public string Search { get; set; }
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Tool { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }
    }

    public class ObsalinEventArgs : EventArgs
    {
        public string Url { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A menu node; the page keeps its save-to lists as the sub-menus of one.</summary>
    public class UITreeMenu
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public int Symbol { get; set; }
        /// <summary>
        /// Nodes is created once per menu and has no setter, so callers add to and clear this list
        /// rather than replace it.
        /// </summary>
        public List<UITreeMenu> Nodes { get; } = new();
        public UITreeMenu SelectedNode { get; set; }
        /// <summary>
        /// Count is read from Nodes each time, so it follows added sub-menus; SelectedNode is set
        /// separately and nothing checks that it is one of Nodes.
        /// </summary>
        public int Count => Nodes.Count;
    }

    /// <summary>Holds what runs before and after a page's external (script to host) call is processed.</summary>
    public class WebView2ExternalHandler
    {
        public WebView2ExternalHandler(WebView2DevToolsContext driver) => Driver = driver;

        public WebView2DevToolsContext Driver { get; }
        /// <summary>
        /// The class only stores these two callbacks and never invokes them itself; either may be
        /// left null.
        /// </summary>
        public Func<object, WebView2ExternalEventArgs<WebView2ExternalViewModel<Match>>, Task> OnBeforeProcessing { get; set; }
        public Func<object, WebView2ExternalEventArgs<WebView2ExternalViewModel<Match>>, Task> OnProcessDone { get; set; }
    }

    public class WebView2ExternalEventArgs<T> : EventArgs
    {
    }

    public class WebView2ExternalViewModel<T>
    {
    }
}

namespace Obsalin.Scrape
{
    /// <summary>The state of one detail run; calcPercent readies the page's progress bar.</summary>
    public class ScrapeContext
    {
        public FrmAlroRen Form;
        public int Total;

        /// <summary>
        /// Form and Total must be set before this call. The bar is looked up by the name progrs
        /// anywhere in Form's control tree, so Find(...)[0] throws IndexOutOfRangeException when no
        /// such control exists and InvalidCastException when it is not a UIProcessBar. For example,
        /// Total 40 gives an empty bar with range 0 to 40. A negative Total makes the ProgressBar
        /// Maximum setter throw.
        /// </summary>
        public void calcPercent()
        {
            var bar = (UIProcessBar)Form.Controls.Find("progrs", true)[0];
            bar.Value = 0;
            bar.Maximum = Total;
            bar.Visible = true;
        }
    }

    public class LeadHolder
    {
        public Lead Dt;
    }
}

namespace Obsalin.BooliSe
{
    public class ParamValue
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Text { get; set; }
        public string BelongsTo { get; set; }
        public bool IsEditable { get; set; }
    }

    /// <summary>The kept save-to lists, in a JSON file beside the sessions.</summary>
    public static class CurrentConfig
    {
        /// <summary>
        /// App.PathSessions is joined by plain concatenation, so it must end in a path separator
        /// for lists.json to land inside that folder.
        /// </summary>
        private static string FileName => App.PathSessions + "lists.json";

        /// <summary>
        /// Load assigns a new list here rather than filling this one, so any code holding the old
        /// reference will not see the loaded entries.
        /// </summary>
        public static List<ParamValue> SaveToList = new();

        public static void Load()
        {
            // A missing file gives an empty list. A file that is empty or holds the JSON literal
            // null makes DeserializeObject return null, and SaveToList is then null. Malformed
            // JSON throws.
            SaveToList = File.Exists(FileName) ? JsonConvert.DeserializeObject<List<ParamValue>>(File.ReadAllText(FileName)) : new();
        }

        public static void Save()
        {
            // CreateDirectory does nothing when the folder already exists. Without it, the first
            // save would fail with DirectoryNotFoundException. WriteAllText then replaces the
            // whole file.
            Directory.CreateDirectory(App.PathSessions);
            File.WriteAllText(FileName, JsonConvert.SerializeObject(SaveToList, Formatting.Indented));
        }
    }
}
