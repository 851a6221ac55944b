/*
 * Shows the chosen flight, or the outbound and return legs of a round trip, as action-bar tabs.
 * Each tab holds an OutBound fragment built from that leg's deserialized result list. OnCreate
 * takes the JSON from the intent, or from SelectedFlights for a round trip, and sums the first
 * fare of each leg into the static _strTotalFare. AddTab swaps fragments in fragmentContainer as
 * tabs change. Tapping a fragment's header prices the booking through the web service and opens
 * PaxInfo with the result.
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
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Newtonsoft.Json;
using System.Threading;
using b2bMobile.LNBREF;

namespace b2bMobile.Flight
{
    [Activity(Label = "Selected Flight", Theme = "@style/CustomTheme", MainLauncher = false)]
    public class FlightActivity : Activity
    {
        List<List<FlightSearchResults>> objFLR = new List<List<FlightSearchResults>>();
        FlightResult objFR = new FlightResult();
        List<FlightSearchResults> objFSELList = new List<FlightSearchResults>();
        /// <summary>
        /// Running fare total as text, set afresh in OnCreate. It is public and static, so any code
        /// can read the latest value.
        /// </summary>
        public static string _strTotalFare;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.FlightSearchResults);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            FlightResult objf = new FlightResult();
            FlightSearchResults objFSEL = new FlightSearchResults();
            var progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;
            // The worker thread only posts the parsing and tab setup back to the UI thread, where
            // tabs and views must be touched. The dialog is dismissed from the worker right after
            // posting.
            new Thread(new ThreadStart(delegate
            {
                RunOnUiThread(() =>
                    {
                        
                        string _strJson;
                        // "R" marks a round trip, and both legs' JSON then come from
                        // SelectedFlights. Otherwise the extra holds the single leg's JSON itself.
                        if (Intent.GetStringExtra("SelectedFligt") == "R")
                        { _strJson = SelectedFlights._strQueryO; }
                        else
                        { _strJson = Intent.GetStringExtra("SelectedFligt") ?? "Data not available"; }

                        

                        string jsonstring = _strJson;
                        // Every '@' is turned into a space before parsing, and this cleaned text
                        // is also what the fragments later send to pricing.
                        jsonstring = jsonstring.Replace('@', ' ');
                        objFSELList = JsonConvert.DeserializeObject<List<FlightSearchResults>>(jsonstring);
                        _strJson = jsonstring;
                        // Header values and the fare come from the first result of the list.
                        objFSEL = objFSELList[0];
                        _strTotalFare = ((float)objFSEL.TotalFare).ToString();
                        AddTab(objFSEL.OrgDestFrom + "-" + objFSEL.OrgDestTo, Resource.Drawable.plane_take_off, new OutBound(objFSELList, _strJson, "O"));
                        if (Intent.GetStringExtra("SelectedFligt") == "R")
                        {
                            objFSELList = JsonConvert.DeserializeObject<List<FlightSearchResults>>(SelectedFlights._strQueryR);
                            objFSEL = objFSELList[0];
                            // Adds the return leg's first fare to the outbound total by parsing
                            // the stored text back to float. Example: "4500" plus 3200 gives
                            // "7700".
                            _strTotalFare = (float.Parse(_strTotalFare) + (float)objFSEL.TotalFare).ToString();
                            // The return tab is given the outbound JSON, not the return JSON; its
                            // fragment appends the return JSON itself when pricing.
                            AddTab(objFSEL.OrgDestFrom + "-" + objFSEL.OrgDestTo, Resource.Drawable.plane_land, new OutBound(objFSELList, jsonstring, "R"));
                        }

                        ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#DDDDDD")));

                        // Restores the tab index saved under "tab" in OnSaveInstanceState. On a
                        // first launch bundle is null, so the default selection stays.
                        if (bundle != null)
                        {
                            this.ActionBar.SelectTab(this.ActionBar.GetTabAt(bundle.GetInt("tab")));
                        }
                    });
                progressDialog.Dismiss();
            })).Start();
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt("tab", this.ActionBar.SelectedNavigationIndex);
            base.OnSaveInstanceState(outState);
        }
        /// <summary>
        /// Each tab owns one fragment instance. Selecting the tab removes whatever occupies
        /// fragmentContainer and adds the tab's fragment, using the transaction the action bar
        /// supplies; unselecting removes it again. The back stack is popped after each change.
        /// </summary>
        private void AddTab(string tabText, int iconResourceId, Fragment view)
        {
            var tab = this.ActionBar.NewTab();
            tab.SetText(tabText);
            tab.TabSelected += delegate(object sender, ActionBar.TabEventArgs e)
            {
                var fragment = this.FragmentManager.FindFragmentById(Resource.Id.fragmentContainer);
                if (fragment != null)
                    e.FragmentTransaction.Remove(fragment);
                e.FragmentTransaction.Add(Resource.Id.fragmentContainer, view);
                this.FragmentManager.PopBackStack();
            };
            tab.TabUnselected += delegate(object sender, ActionBar.TabEventArgs e)
            {
                e.FragmentTransaction.Remove(view);
                this.FragmentManager.PopBackStack();
            };

            this.ActionBar.AddTab(tab);
        }

        /// <summary>
        /// Fragment for one leg: the grid lists every result of the leg through clsFareAdapter,
        /// while the header shows only the first result. _strJtype is "O" for the outbound leg and
        /// "R" for the return leg.
        /// </summary>
        private class OutBound : Fragment
        {
            List<FlightSearchResults> objSelFL = new List<FlightSearchResults>();
            string _strJson, _strJtype;
            public OutBound(List<FlightSearchResults> objFL, string strJson, string strJtype)
            {
                this.objSelFL = objFL;
                this._strJson = strJson;
                this._strJtype = strJtype;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                var view = inflater.Inflate(Resource.Layout.SelectedFlight, container, false);
                GridView grdLower = view.FindViewById<GridView>(Resource.Id.grdLower);
                
                grdLower.Adapter = new clsFareAdapter(inflater.Context, this.objSelFL);
                Service1 objService = new Service1();
                FlightSearchResults objf = new FlightSearchResults();
                var txtFare = (TextView)view.FindViewById(Resource.Id.txtFare);
                var txtDepart = (TextView)view.FindViewById(Resource.Id.txtDepart);
                var txtArrrival = (TextView)view.FindViewById(Resource.Id.txtArrrival);
                var txtOperator = (TextView)view.FindViewById(Resource.Id.textView4f);
                var txtlLayout = (TableLayout)view.FindViewById(Resource.Id.tablehead);
                txtlLayout.Visibility = ViewStates.Visible;
                var imgAirline = (ImageView)view.FindViewById(Resource.Id.imgAirline);
                objf = objSelFL[0];
                // The carrier code must match a drawable named "sm" plus the code.
                var field = typeof(Resource.Drawable).GetField("sm" + objf.MarketingCarrier);
                var resourceIdValue = (int)field.GetValue(null);
                TextView txtLineNumber = view.FindViewById<TextView>(Resource.Id.txtLineNumber);
                txtLineNumber.Text = objf.LineNumber.ToString();
                txtDepart.Text = objf.DepartureTime + System.Environment.NewLine + objf.Stops;
                txtArrrival.Text = objf.ArrivalTime + System.Environment.NewLine + objf.TotDur + "hrs.";
                txtFare.Text = objf.TotalFare.ToString();
                txtOperator.Text = objf.AirLineName + System.Environment.NewLine + objf.OperatingCarrier + "-" + objf.FlightIdentification;
                imgAirline.SetImageResource(resourceIdValue);
                // Tapping the header prices the booking. The agent id comes from default shared
                // preferences and is empty if unset, and the web call runs on a new thread.
                txtlLayout.Click += (object o2, EventArgs s2) =>
                {                    
                    Intent PaxInfo = new Intent(inflater.Context, typeof(PaxInfo));
                    var pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(inflater.Context);
                    string strAgntID=pref.GetString("AgentId", "");
                    // For the return tab the request is the outbound JSON, the marker
                    // INBOUNDCONTAININGBOOKING, then the return JSON, so both legs are priced
                    // together. The outbound tab sends its JSON alone.
                    string strJson = (_strJtype == "R") ? (_strJson + "INBOUNDCONTAININGBOOKING" + SelectedFlights._strQueryR) : (_strJson);
                    var progressDialog = ProgressDialog.Show(inflater.Context, "", "Please wait...", true);
                    new Thread(new ThreadStart(delegate
                    {
                        PaxInfo.PutExtra("SourceDest", objService.Pricing(strJson, strAgntID));
                        // PaxInfo opens for a one-way search, or for a round trip only from the
                        // return tab. Tapping the outbound tab of a round trip still calls Pricing
                        // but starts nothing.
                        if (SelectedFlights._strQueryR == "")
                        {
                            StartActivity(PaxInfo);
                        }
                        else if (SelectedFlights._strQueryR != "" && _strJtype == "R")
                        {
                            StartActivity(PaxInfo);
                        }                   
                        progressDialog.Dismiss();
                    })).Start();
                };

                return view;
            }
        }

    }
}
