/*
 * Shows the agent's upload history in a grid. UploadAmountReport reads the agent id from
 * preferences and fetches the report JSON from the service on a worker thread. The JSON is
 * deserialized into UploadReport items, which are bound to the grid through UploadAdapter on the
 * UI thread. An empty list instead brings up an alert whose OK button opens AppReports.
 * UploadAdapter turns each item into a ReportRow view and reuses views that the grid recycles.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Preferences;
using BRIVETO;

using System.IO;
using System.Web;

using System.Text;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Threading;


namespace b2bMobile
{
    [Activity(Label = "Upload Report", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class UploadAmountReport : Activity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.CustomTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
            SetContentView(Resource.Layout.UploadAmountReport);

            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);

            string AgencyId = prefs.GetString("AgentId", "");
            var progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            // The service call and the JSON parsing both run off the UI thread; only binding and
            // the alert are posted back with RunOnUiThread.
            new Thread(new ThreadStart(delegate
            {
                string strres = Misc.serviceObject().GetUploadReport(AgencyId);


                // The reply is expected to be a JSON array of report rows; an empty array gives a
                // list with Count 0.
                List<UploadReport> res = JsonConvert.DeserializeObject<List<UploadReport>>(strres);

                RunOnUiThread(() =>
                {
                    GridView DealGrid = FindViewById<GridView>(Resource.Id.GridDealDetails);
                    DealGrid.Adapter = new UploadAdapter(this, res);

                    // With no rows the grid is left empty, and the OK button on the alert starts
                    // AppReports.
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
                // The dismiss is called after the UI update has been posted, not after it has run.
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


    /// <summary>
    /// Adapts a list of UploadReport items to the grid, one ReportRow per item, with the position
    /// used as the item id.
    /// </summary>
    public class UploadAdapter : BaseAdapter<UploadReport>
    {
        Context _CurrentContext;
        private List<UploadReport> OBJDEAL;
        UploadReport objF = new UploadReport();

        public UploadAdapter(Activity currentContext, List<UploadReport> DealInfo)
        {
            this._CurrentContext = currentContext;
            this.OBJDEAL = DealInfo;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            var objF = OBJDEAL[position];

            // A new row is inflated only when the grid offers no view to reuse; the four field
            // lookups are still done on every call.
            if (convertView == null)
            {
                convertView = LayoutInflater.From(_CurrentContext).Inflate(Resource.Layout.ReportRow, null);

            }


            TextView uploadDate = convertView.FindViewById<TextView>(Resource.Id.uploadDate);
            TextView uploadMode = convertView.FindViewById<TextView>(Resource.Id.uploadMode);
            TextView amountValue = convertView.FindViewById<TextView>(Resource.Id.amountValue);
            TextView status = convertView.FindViewById<TextView>(Resource.Id.status);

            // Date and time are shown on two lines, and the amount gets an RS prefix and is
            // upper-cased.
            uploadDate.Text = objF.Date + Environment.NewLine + objF.Time;
            uploadMode.Text = objF.ModeOfPayment;
            amountValue.Text = "RS " + objF.Amount.ToUpper();
            status.Text = objF.Status;

            return convertView;
        }

        public override int Count
        {
            get
            {
                return (OBJDEAL != null ? OBJDEAL.Count : -1);
            }

        }

        /// <summary>
        /// Returns the item at position, or null when no list was given.
        /// </summary>
        public override UploadReport this[int position]
        {

            get
            {
                return (OBJDEAL != null ? OBJDEAL[position] : null);
            }


        }

    }
}
