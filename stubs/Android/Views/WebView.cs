// Stand-in for android.webkit.WebView: nothing is rendered or run; the page it is asked to load is kept (the console
// prints it), scripts, settings and clients are taken and dropped.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public interface IValueCallback { void OnReceiveValue(Java.Lang.Object value); }

    public abstract partial class WebSettings : Java.Lang.Object
    {
        /// <summary>Java enums in the binding: static instances.</summary>
        public sealed class RenderPriority : Java.Lang.Object
        {
            RenderPriority() { }
            public static RenderPriority Normal { get; } = new RenderPriority();
            public static RenderPriority High { get; } = new RenderPriority();
            public static RenderPriority Low { get; } = new RenderPriority();
        }
        public sealed class PluginState : Java.Lang.Object
        {
            PluginState() { }
            public static PluginState On { get; } = new PluginState();
            public static PluginState Off { get; } = new PluginState();
        }
        public bool JavaScriptEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool AllowFileAccess { get; set; }
        public void SetRenderPriority(RenderPriority priority) { }
        public void SetPluginState(PluginState state) { }
    }

    sealed class PlainWebSettings : WebSettings { }

    public partial class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WebView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public WebSettings Settings { get; } = new PlainWebSettings();
        public void SetWebChromeClient(WebChromeClient client) { }

        /// <summary>The last page asked for: a URL, or HTML data with its base URL.</summary>
        public string Url { get; private set; }
        internal string LoadedData { get; private set; }

        public void LoadUrl(string url) { Url = url; LoadedData = null; }
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            LoadedData = data;
            Url = baseUrl ?? "about:blank";
        }
        /// <summary>What the page shows: the source of its first frame, else its address.</summary>
        internal override string ScreenText => LoadedData != null && System.Text.RegularExpressions.Regex.Match(LoadedData, "<iframe[^>]*src=['\"]([^'\"]*)") is { Success: true } m ? "[" + m.Groups[1].Value + "]" : Url;
        /// <summary>Not run; the callback gets null (no script engine) on the next loop.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            if (resultCallback != null) Post(() => resultCallback.OnReceiveValue(null));
        }
    }
}
