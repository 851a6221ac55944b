// Stand-in for the Android device (the host's part): loads the app, starts its launcher activity and
// reads typed commands, one a line, from standard input; after each it waits until the app's work has
// settled and prints the screen. The app's server hosts are sent to the address the settings name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.settings"))
                .Where(l => l.Contains('=') && !l.StartsWith("#")).ToDictionary(l => l.Split('=')[0].Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
            var server = args.Length > 1 && args[0] == "--server" ? args[1] : settings["server"];
            var local = new LocalRequests(new Uri(server));
            foreach (var host in settings["hosts"].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                WebRequest.RegisterPrefix("http://" + host, local);
                WebRequest.RegisterPrefix("https://" + host, local);
            }
            // The device's locale, as an Android phone set to English (United States).
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            AppDomain.CurrentDomain.UnhandledException += (s, e) => { Fatal((Exception)e.ExceptionObject); };
            var device = new Screen(typeof(b2bMobile.Misc).Assembly);
            var launcher = device.App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return device.Run(launcher, Console.In, Console.Out) ? 0 : 1;
        }

        static void Fatal(Exception e)
        {
            Console.Out.WriteLine(Screen.CrashText(e));
            Console.Out.Flush();
            Environment.Exit(1);
        }
    }

    /// <summary>Sends the app's requests for its server hosts to the server on this machine.</summary>
    class LocalRequests : IWebRequestCreate
    {
        readonly Uri server;
        public LocalRequests(Uri server) { this.server = server; }
        public WebRequest Create(Uri uri) { return WebRequest.CreateDefault(new Uri(server, uri.PathAndQuery)); }
    }

    public class Screen
    {
        public readonly Assembly App;
        public Screen(Assembly app) { App = app; Host.Start(app); }

        /// <summary>Starts the activity, then runs each command line; false when the app crashed.</summary>
        public bool Run(Type launcher, TextReader input, TextWriter output)
        {
            Host.StartActivity(new Intent(null, launcher));
            if (!Settle(output)) return false;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                output.WriteLine("$ " + line);
                string error = null;
                Host.Post(() => { try { Execute(line); } catch (DeviceException e) { error = e.Message; } });
                if (!Settle(output)) return false;
                if (error != null) output.WriteLine("device: " + error);
            }
            return true;
        }

        bool Settle(TextWriter output)
        {
            var quiet = 0;
            for (var waited = 0; quiet < 12 && waited < 30000 && Host.Crash == null; waited += 25)
            {
                Thread.Sleep(25);
                quiet = Host.Busy ? 0 : quiet + 1;
            }
            if (Host.Crash != null) { output.WriteLine(CrashText(Host.Crash)); output.Flush(); return false; }
            output.Write(Host.Invoke(Print));
            output.Flush();
            return true;
        }

        public static string CrashText(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var frame = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains("b2bMobile") || l.Contains("EVRENIX") || l.Contains("BRIVETO"));
            // Android's crash log names the thread and process and gives the whole stack trace
            // with its causes. This gives the exception left after unwrapping
            // TargetInvocationException, its message, and one frame: the first that holds one of
            // the three listed strings, or else the top frame.
            return "FATAL EXCEPTION: " + e.GetType().FullName + ": " + e.Message + Environment.NewLine + "  " + (frame ?? (e.StackTrace ?? "").Trim().Split('\n')[0]);
        }

        void Execute(string line)
        {
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var arg = parts.Length > 1 ? parts[1] : null;
            var activity = Host.Top;
            if (activity == null && parts[0] != "start") throw new DeviceException("no activity is showing");
            switch (parts[0])
            {
                case "type": View<TextView>(arg).Type(parts.Length > 2 ? parts[2] : ""); break;
                case "tap": View<View>(arg).PerformClick(); break;
                case "item": View<AdapterView>(arg).PerformItemClick(int.Parse(parts[2])); break;
                case "select": View<Spinner>(arg).Select(int.Parse(parts[2])); break;
                case "tab": activity.ActionBar.SelectTab(activity.ActionBar.GetTabAt(int.Parse(arg))); break;
                case "pick": View<com.alliance.calendar.CustomCalendar>(arg).SelectDate(DateTime.Parse(parts[2])); break;
                case "slide":
                    var range = parts[2].Split(' ');
                    View<RangeSlider.RangeSliderView>(arg).Slide(float.Parse(range[0]), float.Parse(range[1]));
                    break;
                case "menu":
                    var menu = new Menu();
                    activity.OnCreateOptionsMenu(menu);
                    var item = menu.Items.FirstOrDefault(i => Host.NameOf(i.ItemId) == arg);
                    if (item == null) throw new DeviceException("no menu item " + arg);
                    activity.OnOptionsItemSelected(item);
                    break;
                case "button":
                    var alert = Dialogs().OfType<AlertDialog>().LastOrDefault();
                    if (alert == null) throw new DeviceException("no dialog is showing");
                    alert.Press(line.Substring(line.IndexOf(' ') + 1));
                    break;
                case "date":
                    var picker = Dialogs().OfType<DatePickerDialog>().LastOrDefault();
                    if (picker == null) throw new DeviceException("no date picker is showing");
                    picker.SetDate(DateTime.Parse(arg));
                    break;
                case "back":
                    var top = Dialogs().LastOrDefault();
                    // Back always dismisses the top dialog here; on Android a dialog set as not
                    // cancelable stays open, and the back press does not reach the activity.
                    if (top != null) top.Dismiss(); else activity.OnBackPressed();
                    break;
                case "start":
                    var type = App.GetType(arg);
                    if (type == null) throw new DeviceException("no activity " + arg);
                    Host.StartActivity(new Intent(null, type));
                    break;
                case "show": break;
                default: throw new DeviceException("unknown command " + parts[0]);
            }
        }

        static List<Dialog> Dialogs() { lock (Host.Lock) return Host.Dialogs.ToList(); }

        /// <summary>The shown view of that id name, on the dialog on top first.</summary>
        static T View<T>(string name) where T : View
        {
            int id;
            try { id = Host.IdOf("Id", name); } catch (InvalidOperationException) { throw new DeviceException("no id " + name); }
            var roots = Dialogs().Select(d => d.ContentView).Where(v => v != null).Reverse().ToList();
            roots.Add(Host.Top.ContentView);
            var found = roots.SelectMany(r => Shown(r)).OfType<T>().FirstOrDefault(v => v.Id == id);
            if (found == null) throw new DeviceException("no shown " + typeof(T).Name + " " + name);
            return found;
        }

        static IEnumerable<View> Shown(View v)
        {
            if (v == null || v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            var children = v is AdapterView ? ((AdapterView)v).Rows : v is ViewGroup ? ((ViewGroup)v).Children : Enumerable.Empty<View>();
            foreach (var c in children)
                foreach (var s in Shown(c)) yield return s;
        }

        public static string Print()
        {
            var sb = new StringBuilder();
            var a = Host.Top;
            if (a == null) return "(the app has ended)" + Environment.NewLine;
            var bar = a.ActionBar;
            sb.Append("== " + a.GetType().FullName + " \"" + bar.Title + "\"");
            if (bar.Subtitle != null) sb.Append(" \"" + bar.Subtitle + "\"");
            sb.AppendLine();
            if (bar.Tabs.Count > 0)
                sb.AppendLine("tabs: " + string.Join(" ", bar.Tabs.Select((t, i) => (t == bar.SelectedTab ? "*" : "") + i + ":" + (t.Text ?? (t.CustomView?.FindViewById(Host.IdOf("Id", "txtCustomText")) as TextView)?.Text))));
            PrintView(sb, a.ContentView, "");
            foreach (var d in Dialogs())
            {
                var alert = d as AlertDialog;
                if (d is ProgressDialog) sb.AppendLine("progress: " + Quote(alert.Message));
                else if (d is DatePickerDialog) sb.AppendLine("date picker: " + ((DatePickerDialog)d).Date.ToString("yyyy-MM-dd"));
                else if (alert != null) sb.AppendLine("dialog: " + Quote(alert.Title) + " " + Quote(alert.Message) + " " + string.Join(" ", alert.Buttons.Select(b => "[" + b.Key + "]")));
                else { sb.AppendLine("dialog:"); PrintView(sb, d.ContentView, "  "); }
            }
            lock (Host.Lock) { foreach (var m in Host.Messages) sb.AppendLine(m); Host.Messages.Clear(); }
            return sb.ToString();
        }

        static void PrintView(StringBuilder sb, View v, string indent, bool row = false)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            var name = v.Id == -1 ? null : Host.NameOf(v.Id);
            var text = v as TextView;
            if (name != null || (text != null && row))
            {
                sb.Append(indent).Append(v.GetType().Name).Append(name == null ? "" : " " + name);
                if (text != null) sb.Append(": " + Quote(text.Text));
                if (text != null && text.Text == "" && text.Hint != null) sb.Append(" hint " + Quote(text.Hint));
                if (v is CompoundButton) sb.Append(((CompoundButton)v).Checked ? " [x]" : " [ ]");
                if (text != null && text.Error != null) sb.Append(" error " + Quote(text.Error));
                if (v is ImageView) sb.Append(": " + (Host.NameOf(((ImageView)v).ImageResource) ?? "-"));
                if (v is Spinner) sb.Append(": " + Quote((((Spinner)v).SelectedView as TextView)?.Text));
                sb.AppendLine();
                if (name != null) indent += "  ";
            }
            if (v is Spinner) return;
            var list = v as AdapterView;
            if (list != null)
            {
                var i = 0;
                foreach (var r in list.Rows)
                {
                    var rowText = new StringBuilder();
                    PrintView(rowText, r, indent + "    ", true);
                    var mark = indent + ("[" + i++ + "]").PadRight(4);
                    sb.AppendLine(rowText.Length == 0 ? mark : mark + rowText.ToString().Substring(indent.Length + 4).TrimEnd('\r', '\n'));
                }
                return;
            }
            var group = v as ViewGroup;
            if (group != null) foreach (var c in group.Children) PrintView(sb, c, indent);
        }

        static string Quote(string s) { return s == null ? "\"\"" : "\"" + s.Replace("\r", "").Replace("\n", "\\n") + "\""; }
    }

    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message) { }
    }
}
