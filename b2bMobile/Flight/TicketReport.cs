/*
 * Lists the agent's ticket report. The agent id comes from default shared preferences, and the
 * service call and JSON parse run on a worker thread behind a progress dialog. The grid is then
 * filled on the UI thread through AgentTicketReportAdapter. A failed call or parse shows a retry
 * toast, while an empty list shows a "No Record Found" dialog whose OK button opens AppReports.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace b2bMobile.Flight
{
    [Activity(Label = "Ticket Report", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TicketReport : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.CustomTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
            SetContentView(Resource.Layout.TIcketReport);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // With no stored id, the report is requested with an empty string rather than stopped
            // here.
            string AgentId = prefs.GetString("AgentId", "");
            ProgressDialog progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            new Thread(new ThreadStart(() =>
            {
                List<AgentTktReport> res = null;
                try
                {
                    // Both the service call and the parse run off the UI thread, and any exception
                    // from either leaves res null.
                    res = JsonConvert.DeserializeObject<List<AgentTktReport>>(Misc.serviceObject().GetTicketReport(AgentId));
                }
                catch (Exception)
                {
                }
                RunOnUiThread(() =>
                {
                    // Null and empty differ here. Null means the call or parse failed, so a retry
                    // toast appears. An empty list means no tickets: the grid gets its empty
                    // adapter and the dialog below is shown.
                    if (res == null)
                    {
                        Toast.MakeText(this, "Please try again.....", ToastLength.Long).Show();
                        return;
                    }
                    GridView ReportGrid = FindViewById<GridView>(Resource.Id.gridview);
                    ReportGrid.Adapter = new AgentTicketReportAdapter(this, res);

                    if (res.Count == 0)
                    {
                        var adb = new AlertDialog.Builder(this);
                        AlertDialog alertDialog = adb.Create();
                        alertDialog.SetTitle("Message");
                        alertDialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                        alertDialog.SetMessage("No Record Found");
                        alertDialog.SetButton("OK", (s, ev) =>
                        {
                            Intent y = new Intent(this, typeof(AppReports));
                            this.StartActivity(y);
                        });
                        alertDialog.Show();
                    }
                });
                // This runs on the worker thread right after the UI work is handed to
                // RunOnUiThread, not after that work has run.
                progressDialog.Dismiss();
            })).Start();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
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
