/*
 * Shows the reports menu and routes each button to its screen. Flight tickets, utility recharges
 * and uploaded amounts each open their own activity, while bus and hotel only show a coming-soon
 * toast. The three navigating handlers follow one pattern: show a spinner dialog, start the target
 * activity on a new thread, then dismiss the dialog from that thread. The options menu is handed
 * to the shared Misc handler, as on the dashboard.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace b2bMobile
{
    [Activity(Label = "Reports", Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AppReports : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // One local is captured by every click handler, and each click reassigns it, so a
            // thread dismisses whichever dialog the variable holds when it runs.
            ProgressDialog progressDialog;
            base.OnCreate(bundle);
            // Must come before SetContentView, since Android rejects window features requested
            // after content is set.
            RequestWindowFeature(WindowFeatures.OverlayActionBar);
            SetContentView(Resource.Layout.Reports);
            ActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor("#b21e55")));
            Button btnUtilityReport = FindViewById<Button>(Resource.Id.btnUtilityReport);
            Button FlightReport = FindViewById<Button>(Resource.Id.btnNavFlights);
            Button BusReport = FindViewById<Button>(Resource.Id.btnNavBus);
            Button HotelReport = FindViewById<Button>(Resource.Id.btnNavHotels);
            Button UploadAmountReport = FindViewById<Button>(Resource.Id.btnUploadAmountReport);
            FlightReport.Click += (sender, e) =>
        {
        progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
        progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
        progressDialog.Indeterminate = true;

        // The try only guards creating and starting the thread; an exception thrown inside the
        // delegate happens on the new thread and is not caught here.
        try
        {
            // Displaying Progress bar    
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                Intent intent = new Intent(this, typeof(Flight.TicketReport));
                StartActivity(intent);
                progressDialog.Dismiss();
            })).Start();
        }
        catch (Exception)
        {
        }
            };

            // Bus and hotel reports have no screen here and only show a short toast.
            BusReport.Click += (sender, e) =>
            {
                Toast.MakeText(this, "Comming Soon!", ToastLength.Short).Show();
            };
            HotelReport.Click += (sender, e) =>
            {
                Toast.MakeText(this, "Comming Soon!", ToastLength.Short).Show();
            };
            // Utility Report action
            btnUtilityReport.Click += (sender, e) =>
        {

        progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
        progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
        progressDialog.Indeterminate = true;

        try
        {
            // Displaying Progress bar    
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                Intent obj_utility = new Intent(this, typeof(UtilityRechargeReport));
                StartActivity(obj_utility);
                progressDialog.Dismiss();
            })).Start();
        }
        catch (Exception)
        {
        }

            };//End
            // Upload Amount Report action
            UploadAmountReport.Click += (sender, e) =>
        {
        progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
        progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
        progressDialog.Indeterminate = true;

        try
        {
            // Displaying Progress bar    
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                Intent obj_uploadreport = new Intent(this, typeof(UploadAmountReport));
                StartActivity(obj_uploadreport);
                progressDialog.Dismiss();
            })).Start();
        }
        catch (Exception)
        {
        }

            };//End

        }
        // Menu
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Uses the same menuItems resource as the dashboard, so both screens show one set of
            // options.
            MenuInflater.Inflate(Resource.Menu.menuItems, menu);
            return true;

        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Calls the base handler, then the shared Misc handler, and always reports the item as
            // handled by returning true.
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            return true;
        }//End
    }// End Class
}
