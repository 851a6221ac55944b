/*
 * Displays the outcome of a card payment passed in through Intent extras: order ID, transaction ID
 * and code, status, response text and two amounts, each copied into its own TextView. The status
 * picks the message: a case-insensitive "SUCCESS" gives the credited-within-30-minutes notice, and
 * anything else gives the unsuccessful one. If anything in that block throws, a fallback message
 * is shown instead. Menu handling is delegated to Misc.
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
using BRIVETO;
using Android.Graphics;


namespace b2bMobile.Agent
{
    [Activity(Label = "CardPaymentStatus", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PGResponse : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The empty initial values are overwritten below. GetStringExtra returns null for any
            // key the sender did not put.
            string Orderid = "", TxnId = "", TxnCode = "", Status = "", Response = "", RAmount = "", CAmount="";
            try
            {
                // Window features must be requested before SetContentView.
                RequestWindowFeature(Android.Views.WindowFeatures.IndeterminateProgress);
                SetContentView(Resource.Layout.CardPaymentResponse);
                ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
                Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
            }
            catch (Exception )
            {
            }
           
            Orderid = Intent.GetStringExtra("Orderid");
            TxnId = Intent.GetStringExtra("TxnId");
            TxnCode = Intent.GetStringExtra("TxnCode");
            Status = Intent.GetStringExtra("Status");
            Response = Intent.GetStringExtra("Response");
            RAmount = Intent.GetStringExtra("RAmount");
            CAmount = Intent.GetStringExtra("CAmount");



            TextView tvOrderId = FindViewById<TextView>(Resource.Id.cpOrderid);
            TextView tvTxtnID = FindViewById<TextView>(Resource.Id.cpTxtnId);
            TextView tvTxtnCode = FindViewById<TextView>(Resource.Id.cpTxtnCode);
            TextView tvStatus = FindViewById<TextView>(Resource.Id.cpStatus);
            TextView tvResponse = FindViewById<TextView>(Resource.Id.cpResponse);
            TextView tvResAmt = FindViewById<TextView>(Resource.Id.cpResAmt);
            TextView tvCAmount = FindViewById<TextView>(Resource.Id.cpCAmt);
            TextView tvMessage = FindViewById<TextView>(Resource.Id.cpMessage);


            // Text fields assigned before a failure keep their values. Only the message line falls
            // back.
            try
            {
                
                tvOrderId.Text = Orderid;
                tvTxtnID.Text = TxnId;
                tvTxtnCode.Text = TxnCode;
                tvStatus.Text = Status;
                tvResponse.Text = Response;
                tvResAmt.Text = RAmount;
                tvCAmount.Text = CAmount;
               
               // ToUpper lets "success" and "Success" match too. A missing Status extra is null
               // and throws here, which leads to the fallback message.
               if (Status.ToUpper() == "SUCCESS")
                {
                    tvMessage.Text = "Payment uploaded successfully. Your amount will be credited to your account with in 30 minutes.";
                }
                else
                {
                    tvMessage.Text = "Payment upload unsuccessfull. If payment has been deducted from your card please cantact to account department otherwise upload again.";
                }
            }
            catch (Exception)
            {
               
                    // Reached when something above throws, for example a null Status. The wording
                    // leaves open whether the card was charged.
                    tvMessage.Text = "Payment may be deducted from your card please cantact to account department otherwise upload again.";
              
            }


        }
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // Same shared menu resource as the other agent screens. Returning true displays it.
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            // Menu actions go to Misc with this activity, and every selection is reported as
            // handled.
            Misc.OnOptionsItemSelected(item, this);

            return true;
        }
    }
}
