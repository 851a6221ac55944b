/*
 * Builds the home screen. It greets the agency by the name stored in shared preferences and wires
 * quick-navigation buttons to the reports, flight, utility recharge and deal sheet screens. Bus
 * and hotel buttons only show a coming-soon toast. Each navigating handler shows a spinner dialog,
 * starts the target activity from a new thread and dismisses the dialog there. All handlers share
 * one captured progressDialog local, and menu selections go to the shared Misc handler.
 */
using System;
using System.Threading;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using System.Linq;
using Android.Preferences;
using Android.Runtime;
using Android.Webkit;
using Android.Content.PM;





namespace b2bMobile
{
    [Activity(Label = "Dashboard", Icon = "@drawable/icon", Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Dashboard : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Captured by all four navigating handlers. Each click overwrites it, so a worker
            // thread dismisses the dialog the variable refers to at that moment.
            ProgressDialog progressDialog;
            base.OnCreate(bundle);
            // Requested before SetContentView below, since Android does not accept window features
            // after content is set.
            RequestWindowFeature(WindowFeatures.OverlayActionBar);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));

            //Retrieve the user id from the settings file
            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(this);
            // Falls back to an empty string when the key was never saved.
            string m_userid = sp.GetString("AgentId", "");
            // Retrieve the agency name from the settings file
            string m_agencyname = sp.GetString("AgencyName", "");

            SetContentView(Resource.Layout.DashBoard);
            // Gives the action bar the same solid color used on the reports screen.
            ActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor("#b21e55")));

            //Display welcome note with agency name
            var Welcomenote = FindViewById<TextView>(Resource.Id.welcomeNote);
            // If no agency name was stored, the greeting is left empty rather than failing.
            Welcomenote.Text = m_agencyname;

            // Quick Navigations
            Button btnReport = FindViewById<Button>(Resource.Id.btnReport);
            Button btnFlight = FindViewById<Button>(Resource.Id.btnFlight);
            Button btnRecharge = FindViewById<Button>(Resource.Id.btnRecharge);
            Button btnBus = FindViewById<Button>(Resource.Id.btnBus);
            Button btnHotel = FindViewById<Button>(Resource.Id.btnHotel);
            Button btnDealSheet =FindViewById<Button>(Resource.Id.btnDealSheet);
            // Bus has no screen yet and only shows a short toast; the hotel button below does the
            // same.
            btnBus.Click += (sender, e) =>
            {
                Toast.MakeText(this, "Comming Soon!", ToastLength.Short).Show();
            };
            // Reports
            btnReport.Click += (sender, e) =>
        {
            progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;

            // Only thread creation and start are inside this try; exceptions raised within the
            // delegate occur on the worker thread and bypass this catch.
            try
            {
                // Displaying Progress bar    
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    // Opens the reports menu, from which the individual report screens are
                    // reached.
                    Intent intent = new Intent(this, typeof(AppReports));
                    StartActivity(intent);
                    progressDialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }

        };//End
            // Flight Module
            btnFlight.Click += (sender, e) =>
        {
            progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;

            try
            {
                // Displaying Progress bar    
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    // Opens the FlightSelected screen from the Flight namespace.
                    Intent intent = new Intent(this, typeof(Flight.FlightSelected));
                    StartActivity(intent);
                    progressDialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }

        };
            btnHotel.Click += (sender, e) =>
            {
                Toast.MakeText(this, "Comming Soon!", ToastLength.Short).Show();
            };

            // Utility Recharge/Payment Module
            btnRecharge.Click += (sender, e) =>
        {
            progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;

            try
            {
                // Displaying Progress bar    
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    Intent intent = new Intent(this, typeof(Utility));
                    StartActivity(intent);
                    progressDialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }

        };
            btnDealSheet.Click+= (sender,e)=>
        {
            progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;

            try
            {
                // Displaying Progress bar    
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    // Opens the deal sheet screen, using the same spinner-and-thread pattern as
                    // the buttons above.
                    Intent intent = new Intent(this, typeof(Flight.DealSheet));
                    StartActivity(intent);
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
            // Inflates the same menuItems resource the reports screen uses.
            MenuInflater.Inflate(Resource.Menu.menuItems, menu);
            return true;

        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The base handler runs first, then Misc handles the item; returning true marks every
            // selection as consumed.
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            return true;
        }//End
    }// End Class
}
