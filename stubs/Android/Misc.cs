// Stand-in for the small parts of Android the app uses: colours and drawables, text helpers, the
// e-mail pattern, the framework's own resource ids, the resource id update, the WebView that posts a
// form on this machine, and Apache's EncodingUtils.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }
        public int ToArgb { get; private set; }
        public static Color ParseColor(string colorString)
        {
            // A string without '#' is still read as hex here, and colour names such as red throw
            // FormatException; Android's parseColor accepts those names and throws
            // IllegalArgumentException for anything else.
            var hex = colorString.TrimStart('#');
            if (hex.Length == 6) hex = "ff" + hex;
            return new Color(unchecked((int)Convert.ToUInt32(hex, 16)));
        }
        public static readonly Color White = ParseColor("#ffffff");
        public static readonly Color Black = ParseColor("#000000");
        public static readonly Color LightBlue = ParseColor("#add8e6");
        public static readonly Color Transparent = new Color(0);
        public override string ToString() { return "#" + ToArgb.ToString("x8"); }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; set; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; private set; }
    }
}

namespace Android.Text
{
    public static class TextUtils
    {
        public static bool IsEmpty(string str) { return string.IsNullOrEmpty(str); }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public string Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(string editable) { Editable = editable; }
        public string Editable { get; private set; }
    }
}

namespace Android.Util
{
    public class Pattern
    {
        readonly Regex regex;
        internal Pattern(string pattern) { regex = new Regex("^(?:" + pattern + ")$"); }
        /// <summary>
        /// A null input is matched as an empty string here, while java.util.regex throws
        /// NullPointerException for it.
        /// </summary>
        public Matcher Matcher(string input) { return new Matcher(regex, input ?? ""); }
    }

    public class Matcher
    {
        readonly Regex regex;
        readonly string input;
        internal Matcher(Regex regex, string input) { this.regex = regex; this.input = input; }
        public bool Matches() { return regex.IsMatch(input); }
    }

    public static class Patterns
    {
        /// <summary>An e-mail address: a local part, '@', and a dotted domain.</summary>
        public static readonly Pattern EmailAddress = new Pattern(@"[a-zA-Z0-9+._%\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+");
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static bool done;

        /// <summary>Runs the app's Resource.UpdateIdValues once, which hands the app's ids to its libraries.</summary>
        public static void UpdateIdValues()
        {
            if (done || Host.App == null) return;
            done = true;
            var resource = Host.ResourceClass;
            if (resource != null) resource.GetMethod("UpdateIdValues").Invoke(null, null);
        }
    }
}

namespace Android
{
    /// <summary>The framework's own resource ids the app names.</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
        public static class Drawable { public const int IcDialogAlert = 17301543; }
        public static class Style { public const int Theme = 16973829; }
    }
}

namespace Android.Webkit
{
    using Android.Content;
    using Android.Runtime;

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        /// <summary>
        /// Records the url as the view's Url; Android's base onLoadResource does nothing.
        /// </summary>
        public virtual void OnLoadResource(WebView view, string url) { view.Url = url; }
    }

    public class WebView : Android.Views.View
    {
        WebViewClient client = new WebViewClient();
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; internal set; }
        public void SetWebViewClient(WebViewClient client) { this.client = client; }

        /// <summary>Posts the form to url when it is on this machine, then reports the url and the address the answer sends it on to.</summary>
        public void PostUrl(string url, byte[] postData)
        {
            Host.BeginWork();
            new Thread(() =>
            {
                string next = null;
                try
                {
                    var uri = new Uri(url);
                    // Only loopback urls are posted here, and any other url sends nothing; a real
                    // WebView posts to any url and loads the answer.
                    if (uri.IsLoopback)
                    {
                        var request = (HttpWebRequest)WebRequest.Create(uri);
                        request.Method = "POST";
                        request.AllowAutoRedirect = false;
                        request.ContentType = "application/x-www-form-urlencoded";
                        using (var s = request.GetRequestStream()) s.Write(postData, 0, postData.Length);
                        using (var response = (HttpWebResponse)request.GetResponse()) next = response.Headers["Location"];
                    }
                }
                finally
                {
                    Host.Post(() =>
                    {
                        client.OnLoadResource(this, url);
                        if (next != null) client.OnLoadResource(this, next);
                    });
                    Host.EndWork();
                }
            }) { IsBackground = true }.Start();
        }
    }
}

namespace Org.Apache.Http.Util
{
    public static class EncodingUtils
    {
        /// <summary>The string's bytes in the named charset, or in the default one when the name is no charset.</summary>
        public static byte[] GetBytes(string data, string charset)
        {
            // Any ArgumentException, a null or empty charset included, falls back to UTF-8;
            // Apache's version throws for a null or empty charset and falls back to the platform
            // default.
            try { return Encoding.GetEncoding(charset).GetBytes(data); }
            catch (ArgumentException) { return Encoding.UTF8.GetBytes(data); }
        }
    }
}
