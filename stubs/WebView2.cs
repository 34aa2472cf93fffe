// Stand-in for Microsoft.Web.WebView2 (the WinForms control and CoreWebView2), which needs the
// Windows browser runtime: a navigation fetches the address over HTTP and keeps its HTML, raises
// the events the real control raises, and the control draws only the address and the title.
using System;
using System.Drawing;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2InitializationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
        public int HttpStatusCode { get; internal set; }
    }

    public class CoreWebView2Profile
    {
        internal CookieContainer Cookies = new();

        /// <summary>
        /// ClearBrowsingDataAsync here only swaps in an empty cookie container and finishes at
        /// once, while the real profile method also clears cached data, storage and history.
        /// </summary>
        public Task ClearBrowsingDataAsync()
        {
            Cookies = new CookieContainer();
            return Task.CompletedTask;
        }
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 owner;
        private int navigation;

        internal CoreWebView2(WinForms.WebView2 owner) => this.owner = owner;

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public CoreWebView2Profile Profile { get; } = new();
        public string Source { get; private set; } = "about:blank";
        public string DocumentTitle { get; private set; } = "";

        /// <summary>The HTML of the page now shown (what a renderer would have parsed).</summary>
        public string Html { get; private set; } = "<html><head></head><body></body></html>";

        public async void Navigate(string uri)
        {
            var starting = new CoreWebView2NavigationStartingEventArgs { Uri = uri };
            NavigationStarting?.Invoke(this, starting);
            int id = ++navigation;
            var completed = new CoreWebView2NavigationCompletedEventArgs();
            if (!starting.Cancel)
            {
                try
                {
                    using var client = new HttpClient(new HttpClientHandler { CookieContainer = Profile.Cookies });
                    using var response = await client.GetAsync(uri);
                    string html = await response.Content.ReadAsStringAsync();
                    if (id != navigation) return;
                    Source = response.RequestMessage.RequestUri.AbsoluteUri;
                    Html = html;
                    DocumentTitle = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value.Trim();
                    completed.IsSuccess = response.IsSuccessStatusCode;
                    completed.HttpStatusCode = (int)response.StatusCode;
                }
                catch (Exception ex)
                {
                    if (id != navigation) return;
                    Source = uri;
                    DocumentTitle = ex.Message;
                }
            }
            owner.Invalidate();
            NavigationCompleted?.Invoke(this, completed);
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get => CoreWebView2 == null ? null : new Uri(CoreWebView2.Source);
            // Before initialization this setter does nothing, unlike the real control, where
            // setting Source starts initializing CoreWebView2 by itself.
            set => CoreWebView2?.Navigate(value.AbsoluteUri);
        }

        /// <summary>
        /// The environment argument is ignored here, whereas the real control creates its browser
        /// from the environment it is given.
        /// </summary>
        public async Task EnsureCoreWebView2Async(object environment = null)
        {
            if (CoreWebView2 != null) return;
            await Task.Yield();
            CoreWebView2 = new CoreWebView2(this);
            CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs { IsSuccess = true });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            if (CoreWebView2 == null) return;
            e.Graphics.DrawString(CoreWebView2.Source, Font, Brushes.DarkBlue, 8, 8);
            using var title = new Font(Font.FontFamily, 14, FontStyle.Bold);
            e.Graphics.DrawString(CoreWebView2.DocumentTitle, title, Brushes.Black, 8, 32);
        }
    }
}
