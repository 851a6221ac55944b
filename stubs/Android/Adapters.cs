// Stand-in for Android's adapter views and adapters (Android.Widget): a list makes one row view per
// adapter position at its next layout (after the code that set the adapter), so rows can then be
// read, counted and clicked; a Spinner selects its first item once an adapter is set, as Android
// does after layout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { return Java.Lang.Object.Wrap(this[position]); }
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        protected readonly List<object> items;

        public ArrayAdapter(Context context, int textViewResourceId, System.Collections.IEnumerable objects)
        {
            this.context = context;
            resource = textViewResourceId;
            items = objects.Cast<object>().ToList();
        }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            return new ArrayAdapter(context, textViewResId, Host.StringArray(textArrayResId));
        }

        public int DropDownViewResource { get; private set; }
        public void SetDropDownViewResource(int resource) { DropDownViewResource = resource; }
        public override int Count { get { return items.Count; } }
        public override Java.Lang.Object GetItem(int position) { return Java.Lang.Object.Wrap(items[position]); }
        public override long GetItemId(int position) { return position; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The framework's own row layouts are a plain TextView; the app's are read from its resources.
            var view = Host.KindOf(resource) == "Layout" ? LayoutInflater.From(context).Inflate(resource, null) : new TextView(context);
            var text = (TextView)view;
            text.Text = Convert.ToString(items[position]);
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects) { }
    }

    public class AdapterView : ViewGroup
    {
        IListAdapter adapter;
        readonly List<View> rows = new List<View>();

        public AdapterView(Context context) : base(context) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public bool FastScrollEnabled { get; set; }
        /// <summary>
        /// Always 0 in this stub. On Android it is the adapter position of the first row on screen
        /// and grows as the list scrolls, so code mapping child index to position never sees an
        /// offset here.
        /// </summary>
        public int FirstVisiblePosition { get { return 0; } }
        public int SelectedItemPosition { get; protected set; }

        public IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                Host.Post(Layout);
                OnAdapterSet();
            }
        }

        /// <summary>As Android's layout pass, after the code that set the adapter: one row per position.</summary>
        void Layout()
        {
            foreach (var r in rows) r.Parent = null;
            rows.Clear();
            for (int i = 0; adapter != null && i < adapter.Count; i++)
            {
                // Every position gets a row, and GetView never receives a recycled view here.
                // Android builds rows only for what fits on screen and passes reused rows as
                // convertView.
                var row = adapter.GetView(i, null, this);
                row.Parent = this;
                rows.Add(row);
            }
        }

        protected virtual void OnAdapterSet() { }
        public override int ChildCount { get { return rows.Count; } }
        public override View GetChildAt(int index) { return index >= 0 && index < rows.Count ? rows[index] : null; }
        public IEnumerable<View> Rows { get { return rows.ToList(); } }
        public Java.Lang.Object GetItemAtPosition(int position) { return adapter.GetItem(position); }
        public virtual void SetSelection(int position) { SelectedItemPosition = position; }

        public void PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, GetChildAt(position), position, adapter.GetItemId(position)));
        }

        internal override View Find(int id)
        {
            if (Id == id) return this;
            return rows.Select(r => r.Find(id)).FirstOrDefault(v => v != null);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }

    public class ListView : AdapterView { public ListView(Context context) : base(context) { } }
    public class GridView : AdapterView { public GridView(Context context) : base(context) { } }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        protected override void OnAdapterSet()
        {
            SelectedItemPosition = 0;
            if (Adapter.Count > 0) Host.Post(() => Select(0));
        }

        public override void SetSelection(int position)
        {
            if (position != SelectedItemPosition) Host.OnUi(() => Select(position));
        }

        /// <summary>What choosing an item does: it becomes the selection and ItemSelected is raised.</summary>
        public void Select(int position)
        {
            SelectedItemPosition = position;
            // The id passed is the position, whereas Android passes the adapter's GetItemId for
            // that position.
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, position));
        }

        public View SelectedView { get { return GetChildAt(SelectedItemPosition); } }
    }
}
