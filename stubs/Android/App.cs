// Stand-in for Android.App: activities on the host's stack, fragments in their containers with a
// back stack, the action bar and its tabs, and the dialogs (alert, progress, date picker, dialog
// fragments) the host shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();

        public Activity()
        {
            ActionBar = new ActionBar(this);
            FragmentManager = new FragmentManager(this);
        }

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public ActionBar ActionBar { get; private set; }
        public Window Window { get; } = new Window();
        public FragmentManager FragmentManager { get; private set; }
        public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public MenuInflater MenuInflater { get { return new MenuInflater(); } }
        public View ContentView { get; private set; }
        public bool IsFinishing { get; private set; }

        internal void Create() { OnCreate(null); }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            var attribute = GetType().GetCustomAttribute<ActivityAttribute>();
            Title = attribute != null ? attribute.Label : GetType().Name;
        }

        protected virtual void OnSaveInstanceState(Bundle outState) { outState.PutString("title", Title); }
        public void SetContentView(int layoutResID) { ContentView = LayoutInflater.Inflate(layoutResID, null); }
        public View FindViewById(int id) { return ContentView == null ? null : ContentView.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
        /// <summary>
        /// Returns false once content is set; Android instead throws when a feature is requested
        /// after SetContentView.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) { return ContentView == null; }
        public void RunOnUiThread(Action action) { Host.OnUi(action); }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return false; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        public virtual void OnBackPressed()
        {
            if (!FragmentManager.PopBackStackImmediate()) Finish();
        }

        public void Finish()
        {
            IsFinishing = true;
            lock (Host.Lock)
            {
                Host.Activities.Remove(this);
                Host.Dialogs.RemoveAll(d => d.Context == this);
            }
        }

        public void ShowDialog(int id)
        {
            Dialog dialog;
            if (!managedDialogs.TryGetValue(id, out dialog)) managedDialogs[id] = dialog = OnCreateDialog(id);
            if (dialog != null) dialog.Show();
        }

        protected virtual Dialog OnCreateDialog(int id) { return null; }
    }

    public enum ActionBarNavigationMode { Standard = 0, List = 1, Tabs = 2 }

    public class ActionBar
    {
        readonly Activity activity;
        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;

        internal ActionBar(Activity activity) { this.activity = activity; }
        string title;
        // As on Android, the bar's views may be touched on the UI thread only.
        public string Title
        {
            get { return title ?? activity.Title; }
            set { if (!Host.IsUiThread) throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views."); title = value; }
        }
        public string Subtitle { get; set; }
        public ActionBarNavigationMode NavigationMode { get; set; }
        public IList<Tab> Tabs { get { return tabs; } }
        public Drawable Background { get; private set; }
        public bool HomeButtonEnabled { get; private set; }
        public int SelectedNavigationIndex { get { return tabs.IndexOf(selected); } }
        public Tab SelectedTab { get { return selected; } }

        public void SetBackgroundDrawable(Drawable d) { Background = d; }
        /// <summary>
        /// The body is empty, so the stacked bar's background is not recorded, while Android
        /// applies it.
        /// </summary>
        public void SetStackedBackgroundDrawable(Drawable d) { }
        public void SetHomeButtonEnabled(bool enabled) { HomeButtonEnabled = enabled; }
        public Tab NewTab() { return new Tab(activity); }
        public Tab GetTabAt(int index) { return tabs[index]; }

        public void AddTab(Tab tab)
        {
            tabs.Add(tab);
            if (selected == null && NavigationMode == ActionBarNavigationMode.Tabs) SelectTab(tab);
        }

        public void SelectTab(Tab tab)
        {
            if (tab == selected) return;
            var ft = activity.FragmentManager.BeginTransaction();
            if (selected != null) selected.Raise(false, ft);
            selected = tab;
            tab.Raise(true, ft);
            ft.Apply();
        }

        public class Tab
        {
            readonly Activity activity;
            internal Tab(Activity activity) { this.activity = activity; }
            public string Text { get; private set; }
            public View CustomView { get; private set; }
            public event EventHandler<TabEventArgs> TabSelected;
            public event EventHandler<TabEventArgs> TabUnselected;
            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetCustomView(int layoutResId) { CustomView = activity.LayoutInflater.Inflate(layoutResId, null); return this; }

            internal void Raise(bool select, FragmentTransaction ft)
            {
                var handler = select ? TabSelected : TabUnselected;
                handler?.Invoke(this, new TabEventArgs(ft));
            }
        }

        public class TabEventArgs : EventArgs
        {
            public TabEventArgs(FragmentTransaction ft) { FragmentTransaction = ft; }
            public FragmentTransaction FragmentTransaction { get; private set; }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Bundle Arguments { get; set; }
        public Activity Activity { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public View View { get; internal set; }
        public bool IsResumed { get; private set; }
        public Android.Content.Res.Resources Resources { get { return Activity.Resources; } }
        public void StartActivity(Intent intent) { Activity.StartActivity(intent); }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return View; }
        public virtual void OnResume() { IsResumed = true; }
    }

    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1 }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public DialogFragmentStyle Style { get; private set; }

        public void Show(FragmentManager manager, string tag)
        {
            Host.OnUi(() =>
            {
                Activity = manager.Activity;
                FragmentManager = manager;
                Dialog = new Dialog(Activity);
                View = OnCreateView(Activity.LayoutInflater, null, null);
                Dialog.ContentView = View;
                Dialog.Show();
                OnResume();
            });
        }

        /// <summary>
        /// The theme argument is ignored; Android uses a nonzero theme for the dialog.
        /// </summary>
        public void SetStyle(DialogFragmentStyle style, int theme) { Style = style; }
        public void Dismiss() { if (Dialog != null) Dialog.Dismiss(); }
    }

    public class FragmentManager
    {
        readonly List<KeyValuePair<int, Fragment>> added = new List<KeyValuePair<int, Fragment>>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();
        internal FragmentManager(Activity activity) { Activity = activity; }
        internal Activity Activity { get; private set; }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        public Fragment FindFragmentById(int id) { return added.Where(p => p.Key == id).Select(p => p.Value).LastOrDefault(); }
        public void PopBackStack() { Host.Post(() => PopBackStackImmediate()); }

        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0) return false;
            backStack.Pop().Reverse();
            return true;
        }

        internal void Push(FragmentTransaction ft) { backStack.Push(ft); }
        internal IEnumerable<Fragment> In(int containerId) { return added.Where(p => p.Key == containerId).Select(p => p.Value).ToList(); }

        internal void Attach(int containerId, Fragment f)
        {
            f.Activity = Activity;
            f.FragmentManager = this;
            var container = Activity.FindViewById(containerId) as ViewGroup;
            f.View = f.OnCreateView(Activity.LayoutInflater, container, null);
            if (container != null && f.View != null && f.View.Parent == null) container.AddView(f.View);
            added.Add(new KeyValuePair<int, Fragment>(containerId, f));
            f.OnResume();
        }

        internal int Detach(Fragment f)
        {
            var index = added.FindIndex(p => p.Value == f);
            if (index < 0) return -1;
            var containerId = added[index].Key;
            added.RemoveAt(index);
            if (f.View != null && f.View.Parent != null) f.View.Parent.RemoveView(f.View);
            return containerId;
        }
    }

    public class FragmentTransaction
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        readonly List<KeyValuePair<int, Fragment>> attached = new List<KeyValuePair<int, Fragment>>();
        readonly List<KeyValuePair<int, Fragment>> detached = new List<KeyValuePair<int, Fragment>>();
        bool toBackStack;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            ops.Add(() => { manager.Attach(containerViewId, fragment); attached.Add(new KeyValuePair<int, Fragment>(containerViewId, fragment)); });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(() => { var c = manager.Detach(fragment); if (c >= 0) detached.Add(new KeyValuePair<int, Fragment>(c, fragment)); });
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            ops.Add(() =>
            {
                foreach (var f in manager.In(containerViewId)) { manager.Detach(f); detached.Add(new KeyValuePair<int, Fragment>(containerViewId, f)); }
                manager.Attach(containerViewId, fragment);
                attached.Add(new KeyValuePair<int, Fragment>(containerViewId, fragment));
            });
            return this;
        }

        /// <summary>
        /// The name is dropped here, whereas Android keeps it on the back stack entry so it can be
        /// popped by name.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) { toBackStack = true; return this; }
        /// <summary>
        /// Always returns 0. Android returns the back stack entry's id when AddToBackStack was
        /// called, and a negative number otherwise.
        /// </summary>
        public int Commit() { Host.OnUi(Apply); return 0; }

        internal void Apply()
        {
            foreach (var op in ops) op();
            ops.Clear();
            if (toBackStack) manager.Push(this);
        }

        internal void Reverse()
        {
            foreach (var p in attached) manager.Detach(p.Value);
            foreach (var p in detached) manager.Attach(p.Key, p.Value);
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; private set; }
    }

    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; }
        public Context Context { get; private set; }
        public Window Window { get; } = new Window();
        public View ContentView { get; internal set; }
        public bool IsShowing { get { lock (Host.Lock) return Host.Dialogs.Contains(this); } }

        public void Show()
        {
            Action show = () => { lock (Host.Lock) if (!Host.Dialogs.Contains(this)) Host.Dialogs.Add(this); };
            if (this is ProgressDialog) show(); else Host.OnUi(show);
        }

        public void Dismiss() { lock (Host.Lock) Host.Dialogs.Remove(this); }
    }

    public class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context) { }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public int Icon { get; private set; }
        public readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public void SetTitle(string title) { Title = title; }
        public void SetMessage(string message) { Message = message; }
        public void SetIcon(int iconId) { Icon = iconId; }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { AddButton(text, handler); }
        /// <summary>
        /// This adds a button just as SetButton does, in call order. On Android, SetButton sets the
        /// positive button and SetButton2 the negative one, and setting either again replaces it
        /// instead of adding another.
        /// </summary>
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) { AddButton(text, handler); }
        void AddButton(string text, EventHandler<DialogClickEventArgs> handler) { Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler)); }

        /// <summary>What pressing a labelled button does: its handler runs and the dialog goes.</summary>
        public void Press(string label)
        {
            var index = Buttons.FindIndex(b => b.Key == label);
            if (index < 0) throw new InvalidOperationException("No button " + label);
            // Which is -1 minus the button's position in the order added, so a negative button
            // added alone gets -1. Android gives positive, negative and neutral buttons fixed
            // values (-1, -2, -3) whatever the order.
            Buttons[index].Value?.Invoke(this, new DialogClickEventArgs(-1 - index));
            Dismiss();
        }

        public class Builder
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(text, handler); return this; }
            public AlertDialog Create() { return dialog; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
        public ProgressDialogStyle Style { get; private set; }
        public void SetProgressStyle(ProgressDialogStyle style) { Style = style; }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context) { Indeterminate = indeterminate };
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Show();
            return dialog;
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.callBack = callBack;
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        public DateTime Date { get; private set; }

        /// <summary>What choosing a date and Set does.</summary>
        public void SetDate(DateTime date)
        {
            Date = date;
            Dismiss();
            callBack?.Invoke(this, new DateSetEventArgs(date));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; private set; }
        }
    }
}
