// Stand-in for Android's views and widgets (Android.Views, Android.Widget): a plain view tree made
// from the app's layout files, with the state and events the app uses. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum WindowFeatures { CustomTitle = 7, ActionBar = 8, OverlayActionBar = 9, IndeterminateProgress = 5 }
    [Flags] public enum WindowManagerFlags { Fullscreen = 1024 }
    [Flags] public enum GravityFlags { Center = 17 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; Id = -1; }
        public Context Context { get; private set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup Parent { get; internal set; }
        public bool Clickable { get; set; }
        public bool SaveEnabled { get; set; }
        public bool Activated { get; set; }
        public Color BackgroundColor { get; private set; }
        public int BackgroundResource { get; private set; }
        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void SetBackgroundColor(Color color) { BackgroundColor = color; }
        public void SetBackgroundResource(int resid) { BackgroundResource = resid; }
        public View FindViewById(int id) { return Find(id); }
        public T FindViewById<T>(int id) where T : View { return (T)Find(id); }
        internal virtual View Find(int id) { return Id == id ? this : null; }

        /// <summary>Reads the android: attributes a layout gives this view.</summary>
        internal virtual void Read(XElement e)
        {
            var v = (string)e.Attribute(Host.AndroidNs + "visibility");
            if (v == "gone") Visibility = ViewStates.Gone;
            else if (v == "invisible") Visibility = ViewStates.Invisible;
        }

        public override string ToString()
        {
            var name = Id == -1 ? null : Host.NameOf(Id);
            return GetType().Namespace.ToLowerInvariant() + "." + GetType().Name + "{" + GetHashCode().ToString("x8")
                + (name == null ? "" : " #" + Id.ToString("x") + " app:id/" + name) + "}";
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public virtual int ChildCount { get { return children.Count; } }
        public virtual View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }
        public IEnumerable<View> Children { get { return children.ToList(); } }
        /// <summary>
        /// A child that already has a parent is added again and stays in the old parent's list;
        /// Android throws IllegalStateException until it is removed from that parent.
        /// </summary>
        public void AddView(View child) { child.Parent = this; children.Add(child); }
        public void RemoveView(View child) { children.Remove(child); child.Parent = null; }
        public void RemoveAllViews() { foreach (var c in children.ToList()) RemoveView(c); }

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (var c in children)
            {
                var hit = c.Find(id);
                if (hit != null) return hit;
            }
            return null;
        }

        public class LayoutParams
        {
            public const int WrapContent = -2;
            public const int MatchParent = -1;
        }
    }

    public class LayoutInflater
    {
        public LayoutInflater(Context context) { Context = context; }
        public Context Context { get; private set; }
        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Make(Host.ReadResource(resource));
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        View Make(XElement e)
        {
            var name = e.Name.LocalName;
            var type = name.Contains('.')
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null);
            // Android throws InflateException for an unknown tag; this throws
            // InvalidOperationException instead.
            if (type == null) throw new InvalidOperationException("Unknown view " + name);
            var view = (View)Activator.CreateInstance(type, Context);
            var id = (string)e.Attribute(Host.AndroidNs + "id");
            if (id != null) view.Id = Host.IdOf(id);
            view.Read(e);
            var group = view as ViewGroup;
            // Children written inside an AdapterView in a layout are skipped here, while Android's
            // inflater throws when it tries to add them.
            if (group != null && !(view is AdapterView))
                foreach (var child in e.Elements()) group.AddView(Make(child));
            return view;
        }
    }

    public class Window
    {
        public Drawable Background { get; private set; }
        public WindowManagerFlags Flags { get; private set; }
        public void SetBackgroundDrawable(Drawable drawable) { Background = drawable; }
        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
        /// <summary>
        /// Ignores both sizes, while Android's setLayout resizes the window.
        /// </summary>
        public void SetLayout(int width, int height) { }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
    }

    public interface IMenu
    {
        IList<IMenuItem> Items { get; }
    }

    public class Menu : IMenu
    {
        public IList<IMenuItem> Items { get; } = new List<IMenuItem>();
    }

    public class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
    }

    public class MenuInflater
    {
        /// <summary>Reads a menu resource (or a layout holding a menu) into the menu.</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            // Descendants flattens the items of submenus into this one menu and reads only id and
            // title; Android builds submenus and reads the other attributes too.
            foreach (var item in Host.ReadResource(menuRes).Descendants("item"))
                menu.Items.Add(new MenuItem { ItemId = Host.IdOf((string)item.Attribute(Host.AndroidNs + "id")), Title = (string)item.Attribute(Host.AndroidNs + "title") });
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }
    }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class TableLayout : LinearLayout { public TableLayout(Context context) : base(context) { } }
    public class TableRow : LinearLayout { public TableRow(Context context) : base(context) { } }
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public int CheckedRadioButtonId
        {
            get { var b = Buttons.FirstOrDefault(r => r.Checked); return b == null ? -1 : b.Id; }
        }
        internal IEnumerable<RadioButton> Buttons { get { return Children.OfType<RadioButton>(); } }
    }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public string Hint { get; set; }
        public string Error { get; private set; }
        public Color TextColor { get; private set; }

        public string Text
        {
            get { return text; }
            set
            {
                var before = text;
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(text));
            }
        }

        public void SetTextColor(Color color) { TextColor = color; }
        /// <summary>
        /// The icon is ignored and only the text is kept; Android draws the given icon and shows
        /// the text in a popup when the view has focus.
        /// </summary>
        public void SetError(string error, Drawable icon) { Error = error; }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { if (left == 0 && top == 0 && right == 0 && bottom == 0) Error = null; }
        /// <summary>What a user's typing does: the error shown goes, then the text is set.</summary>
        public void Type(string value) { Error = null; Text = value; }

        internal override void Read(XElement e)
        {
            base.Read(e);
            text = (string)e.Attribute(Host.AndroidNs + "text") ?? "";
            Hint = (string)e.Attribute(Host.AndroidNs + "hint");
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public int SelectionStart { get; private set; }
        /// <summary>
        /// Any index is kept here, while Android throws IndexOutOfBoundsException for one beyond
        /// the text.
        /// </summary>
        public void SetSelection(int index) { SelectionStart = index; }
    }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        /// <summary>
        /// Setting this directly leaves the other buttons of the same RadioGroup checked and raises
        /// no event; on Android the group unchecks them and listeners are told.
        /// </summary>
        public bool Checked { get; set; }
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
        protected virtual void Toggle() { Checked = !Checked; }
        internal override void Read(XElement e) { base.Read(e); Checked = (string)e.Attribute(Host.AndroidNs + "checked") == "true"; }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        protected override void Toggle()
        {
            var group = Parent as RadioGroup;
            if (group != null) foreach (var b in group.Buttons) b.Checked = false;
            Checked = true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) { ImageResource = resId; }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The context and duration are unused; Show only adds the text to Host.Messages, while
        /// Android draws the toast on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public void Show() { Host.OnUi(() => Host.Messages.Add("toast: " + text)); }
    }
}
