/*
 * Shows the agent's credit limit on a dialog-themed screen, reading the agent ID from shared
 * preferences and fetching agency details synchronously in OnCreate. Any failure in the lookup
 * replaces the amount with a retry message, and Close simply finishes the activity.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using b2bMobile.LNBREF;

namespace b2bMobile.Agent
{
    [Activity(Label = "CreditLimit", Theme = "@style/Dialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait )]
    public class CreditLimit : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CreditLimitLayout);
            TextView tvTitle = FindViewById<TextView>(Resource.Id.crlimitTitle);
            TextView tvlimit = FindViewById<TextView>(Resource.Id.CrLimit);
            tvTitle.Text = "Credit Limit";
            try
            {
                ISharedPreferences SP = PreferenceManager.GetDefaultSharedPreferences(this);
                string strAgentID = SP.GetString("AgentId", "");

                AgencyDetail AgDet = Misc.serviceObject().AgencyDetails(strAgentID);
                // Example: a CREDITLIMIT of 50000 displays as "INR 50000/-".
                tvlimit.Text = "INR " + AgDet.CREDITLIMIT.ToString() + "/-";
            }
            catch (Exception)
            {
                tvlimit.Text = "Problem in fetching credit limit. Please try later.";
            }
            Button btnClose = FindViewById<Button>(Resource.Id.crLmCancel);
            btnClose.Click += (s, e) =>
            {
                Finish();
            };

        }
    }
}
