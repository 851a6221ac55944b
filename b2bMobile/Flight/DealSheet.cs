/*
 * Shows agent deal sheets as two action-bar tabs, domestic and international, and each tab is
 * backed by a fragment that loads its rows from a web service client on a background thread. Each
 * fragment reads the "Type" preference and passes it to its service method. It then deserializes
 * the returned JSON into a DealSheetPro list and, back on the UI thread, gives that list to a
 * DealSheetAdapter bound to the layout's GridView. The adapter's mode string, "DOM" or "INTL",
 * picks the row layout and the deal fields that are shown. The selected tab index is saved with
 * the instance state and selected again when the activity is recreated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using BRIVETO;
using Newtonsoft.Json;
using Android.Preferences;
using System.Threading;

namespace b2bMobile.Flight
{
    /// <summary>
    /// Locked to portrait, so rotation does not recreate the activity; the saved-tab branch in
    /// OnCreate then runs only when the activity is recreated for other reasons.
    /// </summary>
    [Activity(Label = "DealSheet", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/CustomTheme")]
    public class DealSheet : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The action bar feature has to be requested before SetContentView installs the
            // content; Android throws if it is requested afterwards.
            RequestWindowFeature(WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.Home);
            // Tab navigation mode must be on for the tabs added below to appear as a tab strip.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));

            // Each call builds one fragment instance, which the tab's handlers keep for the life
            // of the activity. The first tab added becomes selected automatically, so the domestic
            // deals load first unless a saved tab is restored below.
            AddTab("Domestic", Resource.Drawable.tabs2, new DomesticDeal());
            AddTab("International", Resource.Drawable.tabs6, new InternationalDeal());
            ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#DDDDDD")));
            ActionBar.SetHomeButtonEnabled(true);

            // The bundle is null on a fresh start. On recreation it carries the index stored by
            // OnSaveInstanceState, and selecting that tab fires its TabSelected handler, which
            // shows its fragment.
            if (bundle != null)
            {
                ActionBar.SelectTab(ActionBar.GetTabAt(bundle.GetInt("tab")));
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Stores the current tab position under "tab" so that OnCreate can select it again.
            outState.PutInt("tab", ActionBar.SelectedNavigationIndex);
            base.OnSaveInstanceState(outState);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            // Inflates the shared main menu; returning true makes the menu display.
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            // The base result is ignored and true is returned in every case, so the event is
            // reported as handled.
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            return true;
        }

        /// <summary>
        /// Creates a tab whose select and unselect handlers swap the given fragment in and out of
        /// fragmentContainer. The handlers only queue operations on the transaction that the action
        /// bar passes in. The action bar commits that transaction itself after the tab switch, so
        /// no Commit call appears here.
        /// </summary>
        void AddTab(string tabText, int iconResourceId, Android.App.Fragment view)
        {
            var tab = this.ActionBar.NewTab();
            tab.SetText(tabText);

            tab.TabSelected += delegate (object sender, ActionBar.TabEventArgs e)
            {
                // Removes whatever currently occupies the container before adding this tab's
                // fragment, so only one deal grid is shown at a time.
                var fragment = this.FragmentManager.FindFragmentById(Resource.Id.fragmentContainer);
                if (fragment != null)
                    e.FragmentTransaction.Remove(fragment);
                e.FragmentTransaction.Add(Resource.Id.fragmentContainer, view);
                // Also asks the fragment manager to pop its top back-stack entry, if there is one;
                // the pop is asynchronous and separate from the tab transaction.
                FragmentManager.PopBackStack();

            };

            // The same instance that was added is removed, so it can be added again on the next
            // selection. When it is, OnCreateView runs again, so the deal list is fetched anew
            // each time the tab is shown.
            tab.TabUnselected += delegate (object sender, ActionBar.TabEventArgs e)
            {
                e.FragmentTransaction.Remove(view);
                FragmentManager.PopBackStack();
            };

            ActionBar.AddTab(tab);
        }
        /// <summary>
        /// Domestic tab fragment: inflates the deal grid, then fills it from the service without
        /// blocking the UI thread.
        /// </summary>
        class DomesticDeal : Android.App.Fragment
        {
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                // attachToRoot is false because the fragment manager attaches the returned view to
                // the container itself.
                View view = inflater.Inflate(Resource.Layout.ActivityDealSheet, container, false);


                // If "Type" was never stored, the empty string is sent to the service as is.
                ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(inflater.Context);
                string Type = pref.GetString("Type", "");

                // Activity is read into a local here, on the UI thread, so the worker thread below
                // uses the activity the fragment was attached to when the view was created.
                Activity activity = Activity;
                // Indeterminate, so it shows a spinner rather than a percentage; it stays up until
                // the worker thread dismisses it.
                var progressDialog = ProgressDialog.Show(activity, "", "Please wait...", true);
                // The service call runs on a new thread because Android forbids network access on
                // the main thread.
                new Thread(new ThreadStart(delegate
                {
                    LNBREF.Service1 objService = new LNBREF.Service1();
                    objService.Url = "http://b2b.pelletro.example/lnbmobile/service1.asmx";
                    // Returns the deal sheet as a JSON string; the second argument is the literal
                    // "Domestic".
                    string json = objService.AgentDealSheetDom(Type, "Domestic");
                    // Json.NET maps each element of the JSON array onto a DealSheetPro by property
                    // name.
                    List<DealSheetPro> ObjDeal = JsonConvert.DeserializeObject<List<DealSheetPro>>(json);

                    // Views may only be touched on the UI thread, so the adapter is attached
                    // through a posted action that captures the view, inflater and list.
                    activity.RunOnUiThread(() =>
                    {
                        GridView listview = view.FindViewById<GridView>(Resource.Id.GridView1);
                        // Mode "DOM" makes the adapter use the domestic row layout, which has the
                        // cashback field.
                        listview.Adapter = new DealSheetAdapter(inflater.Context, ObjDeal, "DOM");
                    });
                    // Called on the worker thread right after posting, so the dialog can close
                    // before the posted action has set the adapter.
                    progressDialog.Dismiss();
                })).Start();
                // Returns the still-empty grid at once; the rows appear when the posted action
                // runs.
                return view;
            }
        }


        /// <summary>
        /// International tab fragment, with the same flow as DomesticDeal. It calls
        /// AgentDealSheetIntl with "CommissionPLB" and binds the adapter in "INTL" mode, which adds
        /// the two PLB fields and drops cashback.
        /// </summary>
        class InternationalDeal : Android.App.Fragment
        {
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(inflater.Context);
                string Type = pref.GetString("Type", "");
                View view = inflater.Inflate(Resource.Layout.ActivityDealSheet, container, false);
                Activity activity = Activity;
                var progressDialog = ProgressDialog.Show(activity, "", "Please wait...", true);
                new Thread(new ThreadStart(delegate
                {
                    LNBREF.Service1 objService = new LNBREF.Service1();
                    objService.Url = "http://b2b.pelletro.example/lnbmobile/service1.asmx";
                    string json = objService.AgentDealSheetIntl(Type, "CommissionPLB");
                    List<DealSheetPro> ObjDeal = JsonConvert.DeserializeObject<List<DealSheetPro>>(json);

                    activity.RunOnUiThread(() =>
                    {
                        GridView listview = view.FindViewById<GridView>(Resource.Id.GridView1);
                        listview.Adapter = new DealSheetAdapter(inflater.Context, ObjDeal, "INTL");
                    });
                    progressDialog.Dismiss();
                })).Start();
                return view;
            }
        }

    }
}

namespace b2bMobile
{
    /// <summary>
    /// Binds a list of DealSheetPro rows to grid cells. The mode passed to the constructor fixes,
    /// for the adapter's whole life, which row layout is inflated and which fields are filled.
    /// </summary>
    public class DealSheetAdapter : BaseAdapter<DealSheetPro>
    {
        /// <summary>
        /// The constructor replaces this with the caller's list reference, so the list created by
        /// the initializer is discarded.
        /// </summary>
        private List<DealSheetPro> objFLR = new List<DealSheetPro>();
        private DealSheetPro objF = new DealSheetPro();
        /// <summary>
        /// Expected to be "DOM" or "INTL". Any other value matches neither branch in GetView, which
        /// then returns convertView unchanged.
        /// </summary>
        string DType = "";

        Context _CurrentContext;

        public DealSheetAdapter(Context currentContext, List<DealSheetPro> DealInfo, string Type)
        {
            this._CurrentContext = currentContext;
            DType = Type;
            objFLR = DealInfo;
        }
        /// <summary>
        /// Uses the position as the id, because the rows carry no key of their own.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Indexes the list directly, so position must lie in 0 to Count-1.
            DealSheetPro DealInfo = objFLR[position];
            if (DType == "DOM")
            {
                // A recycled cell is reused as is; this works because one adapter only ever
                // inflates the layout for its own mode.
                if (convertView == null) // no view to re-use, create new
                    convertView = LayoutInflater.From(_CurrentContext).Inflate(Resource.Layout.ActivityDeal, null);
                // The views are looked up again on every call; no view holder is kept.
                TextView deal_airline = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_Airline);
                TextView deal_dicbasic = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_Basic);
                TextView deal_dicyq = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_YQ);
                TextView deal_dicBYQ = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_BYQ);
                TextView deal_cb = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_CashBack);
                deal_airline.Text = DealInfo.Airline;
                deal_dicbasic.Text = DealInfo.DisBasic;
                deal_dicyq.Text = DealInfo.DisYQ;
                deal_dicBYQ.Text = DealInfo.DisBYQ;
                deal_cb.Text = DealInfo.CashBack;
            }
            // These are two separate ifs rather than else-if, but DType is a single string, so at
            // most one of them runs.
            if (DType == "INTL")
            {
                if (convertView == null) // no view to re-use, create new
                    convertView = LayoutInflater.From(_CurrentContext).Inflate(Resource.Layout.ActivityDealIntl, null);
                TextView deal_airline = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_Airline);
                TextView deal_dicbasic = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_Basic);
                TextView deal_dicyq = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_YQ);
                TextView deal_dicBYQ = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_BYQ);
                // International rows show two PLB fields in place of the domestic cashback field.
                TextView deal_plbBasic = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_Plb);
                TextView deal_plbBYQ = (TextView)convertView.FindViewById(Resource.Id.txtdealsheet_PlbYQ);
                deal_airline.Text = DealInfo.Airline;
                deal_dicbasic.Text = DealInfo.DisBasic;
                deal_dicyq.Text = DealInfo.DisYQ;
                deal_dicBYQ.Text = DealInfo.DisBYQ;
                deal_plbBasic.Text = DealInfo.PlbBasic;
                deal_plbBYQ.Text = DealInfo.PlbBYQ;
            }


            return convertView;
        }

        /// <summary>
        /// Returns the list's size, or -1 when no list is held.
        /// </summary>
        public override int Count
        {
            get
            {
                if (objFLR != null)
                    return objFLR.Count;
                return -1;
            }
        }
        /// <summary>
        /// Typed item access: returns null when no list is held, and otherwise needs a valid index.
        /// </summary>
        public override DealSheetPro this[int position]
        {
            get
            {

                if (objFLR != null)
                    return objFLR[position];
                return null;
            }
        }
    }
}
