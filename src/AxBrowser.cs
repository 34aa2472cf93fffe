/*
 * Wraps a WebView2 control so that a start page opens as soon as the browser is up, navigations
 * are blocked by substring rules, and a DevTools context can query page elements. Building an
 * AxBrowser only subscribes to events. InitBrowser, or setting CoreWebView2Enabled, starts the
 * core; its completion handler raises BrowserInitiated, hooks the filter and navigates to
 * OpeningUrl. The first completed navigation raises BrowserReady, once. InitDriver needs the core
 * to exist, because it reads CoreWebView2. WebView2Helper then waits for elements and clears
 * browsing data through the resulting Driver and control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Obsalin.Drivers;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin.Drivers
{
    public class AxBrowserConfig
    {
        public bool IsDefaultImageDetection { get; set; }
        public string SessionFolder { get; set; }
        public string OpeningUrl { get; set; }
        public bool AutoInitBrowser { get; set; }
        public bool AutoInitDriver { get; set; }
        public bool AutoOpenDevTools { get; set; }
        public bool IsAllowImages { get; set; }
        public bool DeleteFolderBeforeStart { get; set; }
        public bool IsDebug { get; set; }
        /// <summary>
        /// Milliseconds that NavigateToAsync waits for a load; 30000 is 30 seconds.
        /// </summary>
        public int DefaultTimeout { get; set; } = 30000;

        /// <summary>An address that contains one of these is not loaded.</summary>
        public List<string> FilterUrls { get; set; } = new();
    }
}

namespace Obsalin
{
    /// <summary>The browser control; setting CoreWebView2Enabled to true starts it.</summary>
    public class AxWebView : Microsoft.Web.WebView2.WinForms.WebView2
    {
        public bool CoreWebView2Enabled
        {
            get => CoreWebView2 != null;
            // Starting is fire-and-forget, and setting false does nothing; the getter turns true
            // only once initialization has finished.
            set { if (value) _ = EnsureCoreWebView2Async(); }
        }
    }

    /// <summary>
    /// Once started: BrowserInitiated, then the opening page, then BrowserReady; InitDriver makes
    /// the Driver and raises DriverInitiated.
    /// </summary>
    public class AxBrowser
    {
        public AxBrowserConfig Cfg;
        public AxWebView WebView = new() { Dock = DockStyle.Fill };
        public WebView2DevToolsContext Driver;
        public event Action BrowserInitiated;
        public event Action BrowserReady;
        public event Action DriverInitiated;
        public event EventHandler<ObsalinEventArgs> ResponseFiltered;
        private bool isReady;

        public AxBrowser(AxBrowserConfig cfg)
        {
            Cfg = cfg;
            WebView.CoreWebView2InitializationCompleted += (s, e) =>
            {
                BrowserInitiated?.Invoke();
                // The filter is hooked before the opening Navigate, so the start address is
                // checked against FilterUrls too.
                WebView.CoreWebView2.NavigationStarting += OnNavigationStarting;
                WebView.CoreWebView2.NavigationCompleted += (s2, e2) =>
                {
                    // isReady is never reset, so later loads, including those from
                    // NavigateAndWaitAsync, do not raise BrowserReady again.
                    if (isReady) return;
                    isReady = true;
                    BrowserReady?.Invoke();
                };
                WebView.CoreWebView2.Navigate(Cfg.OpeningUrl);
            };
        }

        private void OnNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            string filter = Cfg.FilterUrls.FirstOrDefault(f => e.Uri.Contains(f));
            if (filter == null) return;
            // Cancelling stops the load, and ResponseFiltered tells listeners which address and
            // rule were involved.
            e.Cancel = true;
            ResponseFiltered?.Invoke(this, new ObsalinEventArgs { Url = e.Uri, Message = filter });
        }

        public Task InitBrowser() => WebView.EnsureCoreWebView2Async();

        public async Task InitDriver(string url)
        {
            // Throws if called before the core exists, since CoreWebView2 is still null then.
            Driver = await WebView.CoreWebView2.CreateDevToolsContextAsync();
            DriverInitiated?.Invoke();
        }

        /// <summary>Opens the address and returns when it has loaded, or after timeout milliseconds.</summary>
        public async Task NavigateAndWaitAsync(string url, int timeout)
        {
            var done = new TaskCompletionSource<bool>();
            // TrySetResult lets a second completion, such as after a redirect, pass without
            // throwing.
            void Completed(object s, CoreWebView2NavigationCompletedEventArgs e) => done.TrySetResult(e.IsSuccess);
            WebView.CoreWebView2.NavigationCompleted += Completed;
            WebView.CoreWebView2.Navigate(url);
            // Whichever finishes first ends the wait; a timeout returns normally, so the caller
            // cannot tell it from a load.
            await Task.WhenAny(done.Task, Task.Delay(timeout));
            // Unhooking in both cases keeps later navigations from reaching this completion
            // source.
            WebView.CoreWebView2.NavigationCompleted -= Completed;
        }

        public Task NavigateToAsync(string url) => NavigateAndWaitAsync(url, Cfg.DefaultTimeout);

        public void DisposeBrowser() => WebView.Dispose();
    }
}

namespace Obsalin.Shared
{
    public static class WebView2Helper
    {
        /// <summary>The elements that match, waited for up to timeout milliseconds; none when silent and it fails.</summary>
        public static async Task<HtmlElement[]> WaitElementsSafe(WebView2DevToolsContext driver, string selector, bool silent, int timeout)
        {
            // The deadline uses the local clock; with timeout 1000 and a 250 ms pause, roughly
            // five queries run before the empty result is returned.
            var until = DateTime.Now.AddMilliseconds(timeout);
            // When silent is false, errors from the query reach the caller; when true, the filter
            // catches them and an empty array comes back.
            try
            {
                HtmlElement[] items;
                while ((items = await driver.QuerySelectorAllAsync<HtmlElement>(selector)).Length == 0 && DateTime.Now < until)
                    await Task.Delay(250);
                return items;
            }
            catch (Exception) when (silent)
            {
                return new HtmlElement[0];
            }
        }

        public static async Task<HtmlElement> FindElementSafe(this WebView2DevToolsContext driver, string selector, bool silent)
        {
            try
            {
                // No waiting happens here; the result is null when nothing matches.
                return await driver.QuerySelectorAsync<HtmlElement>(selector);
            }
            catch (Exception) when (silent)
            {
                return null;
            }
        }

        /// <summary>Clears the browser's cookies and cache; returns the address it was showing.</summary>
        public static async Task<string> ClearCache(Microsoft.Web.WebView2.WinForms.WebView2 webView)
        {
            // Read before clearing, and null when the control has no Source.
            string url = webView.Source?.AbsoluteUri;
            await webView.CoreWebView2.Profile.ClearBrowsingDataAsync();
            return url;
        }
    }
}
