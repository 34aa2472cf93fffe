using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using AngleSharp.Dom;
using Mapster;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmAlroRen : FrmWithCallBack
    {

    }
}
