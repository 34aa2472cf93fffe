// Stand-in for WebView2.DevTools.Dom (not served): a context and its elements over the stand-in
// browser's current HTML, parsed with AngleSharp.
using System.Linq;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;

namespace WebView2.DevTools.Dom
{
    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 coreWebView)
            => Task.FromResult(new WebView2DevToolsContext(coreWebView));
    }

    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 coreWebView;

        internal WebView2DevToolsContext(CoreWebView2 coreWebView) => this.coreWebView = coreWebView;

        private IDocument Document => new HtmlParser().ParseDocument(coreWebView.Html);

        public Task<T[]> QuerySelectorAllAsync<T>(string selector) where T : HtmlElement
            => Task.FromResult(Document.QuerySelectorAll(selector).Select(e => (T)new HtmlElement(e)).ToArray());

        public Task<T> QuerySelectorAsync<T>(string selector) where T : HtmlElement
        {
            var element = Document.QuerySelector(selector);
            return Task.FromResult(element == null ? null : (T)new HtmlElement(element));
        }

        public Task DisposeAsync() => Task.CompletedTask;
    }

    public class HtmlElement
    {
        private readonly IElement element;

        internal HtmlElement(IElement element) => this.element = element;

        public Task<string> GetOuterHtmlAsync() => Task.FromResult(element.OuterHtml);

        public Task<string> GetTextContentAsync() => Task.FromResult(element.TextContent);

        /// <summary>
        /// This stub returns textContent, which includes hidden elements' text and source
        /// whitespace, unlike the library, which reads the rendered innerText.
        /// </summary>
        public Task<string> GetInnerTextAsync() => Task.FromResult(element.TextContent);

        public Task<string> GetAttributeAsync(string name) => Task.FromResult(element.GetAttribute(name));

        public Task<HtmlElement> QuerySelectorAsync(string selector)
        {
            var found = element.QuerySelector(selector);
            return Task.FromResult(found == null ? null : new HtmlElement(found));
        }
    }
}
