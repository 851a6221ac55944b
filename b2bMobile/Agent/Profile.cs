/*
 * Fills the agent profile screen from one synchronous AgencyDetails call keyed by the agent ID
 * stored in shared preferences. The call fills agency name, contact name, mobile number, PANNO,
 * email and credit limit. Any exception from the call or a view update shows a toast, and fields
 * set before the failure keep their values.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using System;
using Newtonsoft.Json;
using b2bMobile.LNBREF;
using Android.Content;
using Android.Graphics;
using Android.Preferences;

namespace b2bMobile.Agent
{
    [Activity(Label = "Profile", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Profile : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Window features must be requested before SetContentView.
            RequestWindowFeature(Android.Views.WindowFeatures.IndeterminateProgress);
            SetContentView(Resource.Layout.ProfileLayout);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));

            try
            {
                ISharedPreferences SP = PreferenceManager.GetDefaultSharedPreferences(this);
                // A missing AgentId is sent to the service as an empty string.
                string strAgentID = SP.GetString("AgentId", "");

                AgencyDetail AgDet = Misc.serviceObject().AgencyDetails(strAgentID);

                TextView tvAgnName = FindViewById<TextView>(Resource.Id.profAgnName);
                tvAgnName.Text = AgDet.AGENCYNAME;

                TextView tvName = FindViewById<TextView>(Resource.Id.profName);
                tvName.Text = AgDet.NAME;

                TextView tvmob = FindViewById<TextView>(Resource.Id.profMob);
                tvmob.Text = AgDet.MOBILENO;

                TextView tvpan = FindViewById<TextView>(Resource.Id.profPan);
                tvpan.Text = AgDet.PANNO;

                TextView tvemail = FindViewById<TextView>(Resource.Id.profEmail);
                tvemail.Text = AgDet.EMAILID;

                TextView tvcredit = FindViewById<TextView>(Resource.Id.profCredit);
                // Example: 50000 shows as "50000/-", without the "INR " prefix that CreditLimit
                // adds.
                tvcredit.Text = AgDet.CREDITLIMIT.ToString() + "/-";                
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Please try again.....", ToastLength.Long).Show();
            }
        }
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // Menu actions are delegated to Misc, and every selection is reported as handled.
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);

            return true;
        }
    }
}
