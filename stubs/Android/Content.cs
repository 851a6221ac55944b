// Stand-in for Android.Content, Android.OS, Android.Preferences, Android.Net and Java.Lang:
// contexts, intents, bundles, the default preferences (kept for the device's run) and a device
// that is always online.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        object value;
        public static Object Wrap(object value) { return value as Object ?? new Object { value = value }; }
        public override string ToString() { return value != null ? Convert.ToString(value) : base.ToString(); }
        public void Dispose() { Dispose(true); }
        /// <summary>
        /// Does nothing here; in Xamarin.Android, disposing releases the object's Java peer handle.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void PutString(string key, string value) { values[key] = value; }
        public void PutInt(string key, int value) { values[key] = value; }
        public void PutBoolean(string key, bool value) { values[key] = value; }
        public void PutStringArray(string key, string[] value) { values[key] = value; }
        public string GetString(string key) { object v; return values.TryGetValue(key, out v) ? v as string : null; }
        /// <summary>
        /// A key holding a value that is not an int throws InvalidCastException here, while
        /// Android's getInt logs the mismatch and returns 0.
        /// </summary>
        public int GetInt(string key) { object v; return values.TryGetValue(key, out v) ? (int)v : 0; }
        public object Get(string key) { object v; return values.TryGetValue(key, out v) ? v : null; }
        public IEnumerable<string> KeySet() { return values.Keys; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Content
{
    using Android.OS;

    [Flags] public enum ActivityFlags { ClearTop = 67108864, NewTask = 268435456 }

    public class Context : Java.Lang.Object
    {
        public virtual void StartActivity(Intent intent) { Host.StartActivity(intent); }
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        public object GetSystemService(string name)
        {
            if (name == "connectivity") return new Android.Net.ConnectivityManager();
            // Any other name throws here, whereas Android's getSystemService returns null for a
            // name it does not know.
            throw new NotSupportedException("No system service " + name);
        }
    }

    public class Intent
    {
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        readonly Bundle extras = new Bundle();

        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Type Component { get; private set; }
        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get { return extras; } }

        public Intent PutExtra(string name, string value) { extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { extras.PutStringArray(name, value); return this; }
        public string GetStringExtra(string name) { return extras.GetString(name); }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public override string ToString()
        {
            var parts = new List<string> { Action };
            if (Data != null) parts.Add(Data.ToString());
            if (Type != null) parts.Add("type=" + Type);
            foreach (var k in extras.KeySet())
            {
                var v = extras.Get(k);
                parts.Add(k + "=" + (v is string[] ? string.Join(",", (string[])v) : Convert.ToString(v)));
            }
            return string.Join(" ", parts);
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly Dictionary<string, string> edits = new Dictionary<string, string>();
        bool clear;

        public string GetString(string key, string defValue)
        {
            lock (Host.Prefs) { string v; return Host.Prefs.TryGetValue(key, out v) ? v : defValue; }
        }

        public ISharedPreferencesEditor Edit() { return new SharedPreferences(); }
        public ISharedPreferencesEditor PutString(string key, string value) { edits[key] = value; return this; }
        public ISharedPreferencesEditor Clear() { clear = true; return this; }
        public void Apply() { Commit(); }

        public bool Commit()
        {
            lock (Host.Prefs)
            {
                if (clear) Host.Prefs.Clear();
                // A null value is stored under its key, so GetString then returns null instead of
                // its default; Android treats putString with null as a remove.
                foreach (var e in edits) Host.Prefs[e.Key] = e.Value;
            }
            return true;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) { return new Android.Graphics.Drawables.Drawable { ResourceId = id }; }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) { return new SharedPreferences(); }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public override string ToString() { return text; }
    }

    public class NetworkInfo
    {
        /// <summary>
        /// Always true here, so the app always sees a connection; on Android this follows the
        /// network's state.
        /// </summary>
        public bool IsConnected { get { return true; } }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>
        /// Never null here, while Android's activeNetworkInfo is null when no network is up.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo { get { return new NetworkInfo(); } }
    }
}
