// Stand-in for the Android host (not Android itself): the app's UI thread, its activity stack,
// the dialogs and toasts showing, the resources read from the app's Resources folder and the
// default preferences. The device program (stubs/Device) drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    public static class Host
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        public static readonly object Lock = new object();
        public static Assembly App;
        public static readonly List<Activity> Activities = new List<Activity>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<string> Messages = new List<string>();
        public static readonly Dictionary<string, string> Prefs = new Dictionary<string, string>();
        public static Exception Crash;
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread ui;
        static int working;
        static Dictionary<int, KeyValuePair<string, string>> names;

        public static Activity Top { get { lock (Lock) return Activities.LastOrDefault(); } }

        public static void Start(Assembly app)
        {
            App = app;
            ui = new Thread(() =>
            {
                foreach (var a in queue.GetConsumingEnumerable())
                {
                    // Only the first exception from posted work is kept in Crash, and the loop
                    // goes on; on Android, an uncaught exception on the main thread ends the app.
                    try { a(); }
                    catch (Exception e) { Crash = Crash ?? e; }
                    finally { Interlocked.Decrement(ref working); }
                }
            });
            ui.IsBackground = true;
            ui.Start();
        }

        public static bool IsUiThread { get { return Thread.CurrentThread == ui; } }

        public static void Post(Action a)
        {
            Interlocked.Increment(ref working);
            queue.Add(a);
        }

        /// <summary>Work the host waits for (a page the WebView loads) starts and ends.</summary>
        public static void BeginWork() { Interlocked.Increment(ref working); }
        public static void EndWork() { Interlocked.Decrement(ref working); }

        public static void OnUi(Action a)
        {
            if (IsUiThread || ui == null) a(); else Post(a);
        }

        public static T Invoke<T>(Func<T> f)
        {
            if (IsUiThread) return f();
            T result = default(T);
            var done = new ManualResetEventSlim();
            Post(() => { try { result = f(); } finally { done.Set(); } });
            done.Wait();
            return result;
        }

        /// <summary>Busy while the UI thread has work or a progress dialog shows.</summary>
        public static bool Busy
        {
            get { lock (Lock) return working > 0 || Dialogs.Any(d => d is ProgressDialog); }
        }

        public static void StartActivity(Intent intent)
        {
            OnUi(() =>
            {
                // An intent with no component is only recorded in Messages, whereas Android
                // resolves it against the installed apps' intent filters.
                if (intent.Component == null)
                {
                    Messages.Add("intent: " + intent);
                    return;
                }
                if ((intent.Flags & ActivityFlags.ClearTop) != 0)
                {
                    var existing = Activities.FindLastIndex(x => x.GetType() == intent.Component);
                    // Standard launch mode: the activity found is finished too and started anew.
                    if (existing >= 0)
                        while (Activities.Count > existing) Activities.Last().Finish();
                }
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                lock (Lock) Activities.Add(activity);
                activity.Create();
            });
        }

        static Dictionary<int, KeyValuePair<string, string>> Names
        {
            get
            {
                if (names != null) return names;
                var map = new Dictionary<int, KeyValuePair<string, string>>();
                foreach (var kind in ResourceClass.GetNestedTypes())
                {
                    if (kind.Name == "Styleable") continue;
                    foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        map[(int)f.GetValue(null)] = new KeyValuePair<string, string>(kind.Name, f.Name);
                }
                return names = map;
            }
        }

        /// <summary>The app's R: the top-level Resource class with UpdateIdValues.</summary>
        public static Type ResourceClass
        {
            get { return App.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null && t.GetMethod("UpdateIdValues") != null); }
        }

        public static string KindOf(int id) { KeyValuePair<string, string> n; return Names.TryGetValue(id, out n) ? n.Key : null; }
        public static string NameOf(int id) { KeyValuePair<string, string> n; return Names.TryGetValue(id, out n) ? n.Value : null; }

        public static int IdOf(string kind, string name)
        {
            var hit = Names.Where(n => n.Value.Key == kind && n.Value.Value == name).Select(n => n.Key).ToList();
            if (hit.Count == 0) throw new InvalidOperationException("No resource " + kind + "." + name);
            return hit[0];
        }

        /// <summary>The id an android:id attribute names (@+id/name or @android:id/name).</summary>
        public static int IdOf(string reference)
        {
            // Everything up to the slash is dropped, so @android:id/name is looked up by name
            // among the app's own ids, whereas Android keeps framework ids apart from the app's.
            var name = reference.Substring(reference.IndexOf('/') + 1);
            return IdOf("Id", name);
        }

        public static XElement ReadResource(int id)
        {
            var kind = KindOf(id);
            // Only the plain layout or menu folder is read, taking the first file with that name,
            // whereas Android chooses among qualified folders such as layout-land by the device's
            // configuration.
            var folder = kind == "Layout" ? "layout" : kind == "Menu" ? "menu" : null;
            if (folder == null) throw new InvalidOperationException("Resource " + id + " is no layout or menu");
            var dir = Path.Combine(Path.GetDirectoryName(App.Location), "Resources", folder);
            var file = Directory.GetFiles(dir, NameOf(id) + ".*").FirstOrDefault();
            if (file == null) throw new FileNotFoundException("Missing resource file " + folder + "/" + NameOf(id));
            return XElement.Load(file);
        }

        public static string[] StringArray(int id)
        {
            var dir = Path.Combine(Path.GetDirectoryName(App.Location), "Resources", "values");
            var name = NameOf(id);
            foreach (var file in Directory.GetFiles(dir, "*.xml"))
            {
                var array = XElement.Load(file).Elements("string-array").FirstOrDefault(e => (string)e.Attribute("name") == name);
                if (array != null) return array.Elements("item").Select(e => e.Value).ToArray();
            }
            throw new InvalidOperationException("No string-array " + name);
        }
    }
}
