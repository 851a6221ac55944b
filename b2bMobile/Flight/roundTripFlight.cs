/*
 * Runs a round-trip flight search and lets the user pick one outbound and one return itinerary.
 * The search query from the intent goes to FlightResult on a worker thread. Back on the UI thread,
 * the two result lists fill two grids, each sorted by lowest TotalFare, and the cheapest itinerary
 * in each is chosen by default. Taps change the choice through chooseFlight. Continue stores both
 * choices as JSON in SelectedFlights' static strings before opening FlightActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using static b2bMobile.Utility;

namespace b2bMobile.Flight
{
    [Activity(Label = "Round Trip", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomTheme")]
    public class roundTripFlight : Activity
    {
        /// <summary>
        /// Index 0 holds outbound rows and index 1 return rows, as OnCreate reads them; the search
        /// result replaces the whole list.
        /// </summary>
        List<List<FlightSearchResults>> objFLR = new List<List<FlightSearchResults>>();
        /// <summary>
        /// These hold the legs currently chosen in each grid. Each tap replaces the list, and
        /// Continue serializes it.
        /// </summary>
        List<FlightSearchResults> objOutbound = new List<FlightSearchResults>();
        List<FlightSearchResults> objInbound = new List<FlightSearchResults>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.roundtrip);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
            ActionBar.Subtitle = Intent.GetStringExtra("SourceDest");
            string _strSearchQuery = Intent.GetStringExtra("SearchQuery");
            // Both strings are cleared before searching, so choices from an earlier search are not
            // handed on if this one fails.
            SelectedFlights._strQueryO = "";
            SelectedFlights._strQueryR = "";

            ProgressDialog progressDialog = ProgressDialog.Show(this, "", "We are searching" + System.Environment.NewLine + "Please wait....", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                objFLR = new FlightResult().returnFlightResult(_strSearchQuery);
                RunOnUiThread(() =>
                {
                    try
                    {
                        GridView gvOutbound = FindViewById<GridView>(Resource.Id.mTableFlight);
                        GridView gvInbound = FindViewById<GridView>(Resource.Id.mTableFlight2);
                        // A null result, or fewer than two lists, makes this indexing throw, and
                        // the catch shows the retry message instead of grids.
                        List<FlightSearchResults> outbound = objFLR[0].OrderBy(x => x.TotalFare).ToList();
                        List<FlightSearchResults> inbound = objFLR[1].OrderBy(x => x.TotalFare).ToList();
                        // The grids are bound to these sorted copies, and the same copies go to
                        // chooseFlight, so a grid position names the same row in both places.
                        gvOutbound.Adapter = new FlightAdapter(this, outbound, "O");
                        gvInbound.Adapter = new FlightAdapter(this, inbound, "O");
                        // Position 0 is the cheapest row, chosen by default so Continue works
                        // without a tap. An empty list yields an empty choice, because Where never
                        // reads shown[0] when there are no rows.
                        objOutbound = chooseFlight(gvOutbound, outbound, 0);
                        objInbound = chooseFlight(gvInbound, inbound, 0);
                        gvOutbound.ItemClick += (s, e) => { objOutbound = chooseFlight(gvOutbound, outbound, e.Position); };
                        gvInbound.ItemClick += (s, e) => { objInbound = chooseFlight(gvInbound, inbound, e.Position); };

                        Button btnSelect = FindViewById<Button>(Resource.Id.btncontinue);
                        btnSelect.Click += delegate
                        {
                            SelectedFlights._strQueryO = JsonConvert.SerializeObject(objOutbound);
                            SelectedFlights._strQueryR = JsonConvert.SerializeObject(objInbound);
                            Intent intent = new Intent(this, typeof(FlightActivity));
                            intent.PutExtra("SelectedFligt", "R");
                            StartActivity(intent);
                        };
                    }
                    catch (Exception)
                    {
                        CustomDialogFragment cdfMsg = new CustomDialogFragment();
                        FragmentTransaction ftMsg = FragmentManager.BeginTransaction();
                        cdfMsg.Arguments = new Bundle();
                        cdfMsg.Arguments.PutString("msg", "Please try again.....");
                        ftMsg.Commit();
                        cdfMsg.Show(FragmentManager, "dialog");
                    }
                });
                progressDialog.Dismiss();
            })).Start();
        }

        // Marks the row at that position, if it is on screen, and returns the legs of its line from the flights the grid shows.
        List<FlightSearchResults> chooseFlight(GridView grid, List<FlightSearchResults> shown, int position)
        {
            // Child i shows adapter position FirstVisiblePosition + i. With 5 rows scrolled off,
            // child 2 is position 7.
            for (int i = 0; i < grid.ChildCount; i++)
                grid.GetChildAt(i).SetBackgroundColor(grid.FirstVisiblePosition + i == position ? Color.LightBlue : Color.White);
            return shown.Where(x => x.LineNumber == shown[position].LineNumber).ToList();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.actionbarmenu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            return true;
        }
    }
}
