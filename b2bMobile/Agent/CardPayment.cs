/*
 * Collects a customer's first and last name and an amount, previews the payment-gateway fee and
 * service tax, then fetches gateway parameters from the service and posts a signed form to the
 * gateway inside a WebView. Both button handlers use the fee and tax percentages that OnCreate
 * reads once from shared preferences. Done validates the fields, hides the form, shows a spinner
 * and runs the service call on a worker thread. Success and failure are both handed back through
 * RunOnUiThread, where a confirmation dialog shows the net amount before the WebView post begins.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using b2bMobile.LNBREF;
using Android.Content;
using BRIVETO;
using Android.Graphics;
using Android.Preferences;
using Android.Views;
using Android.Webkit;
using EVRENIX;
using Org.Apache.Http.Util;
using System.Threading;
using System.Net;


namespace b2bMobile.Agent
{
    [Activity(Label = "CardPayment", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CardPayment : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Android requires window features to be requested before content is set, so this must
            // stay ahead of SetContentView.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            SetContentView(Resource.Layout.CardPaymentLayout);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));

            EditText FName = FindViewById<EditText>(Resource.Id.cpfname);
            EditText LName = FindViewById<EditText>(Resource.Id.cplname);
            EditText Amount = FindViewById<EditText>(Resource.Id.cpAmount);
            TextView tvmecharges = FindViewById<TextView>(Resource.Id.cpPGCharges);
            // The fee notice stays hidden until Submit has an amount to compute it from.
            tvmecharges.Visibility = ViewStates.Gone;
            Button btndone = FindViewById<Button>(Resource.Id.cpDone);
            Button btnSubmit = FindViewById<Button>(Resource.Id.cpSubmit);
            ISharedPreferences SP = PreferenceManager.GetDefaultSharedPreferences(this);
            // Declared here so the worker thread's success and error callbacks can both dismiss
            // the dialog that the Done handler creates.
            ProgressDialog progress = null;

            double EMVPG = Convert.ToDouble(SP.GetString("EMVPG", ""));
            double EMVPGSRV = Convert.ToDouble(SP.GetString("EMVPGSRV", ""));

            btnSubmit.Click += (sender, e) =>
            {
                // validation returns true when the text is empty, so this branch aborts. Only
                // emptiness is checked, and non-numeric text throws on the next conversion.
                if (validation(Amount, Amount.Text, "Please enter amount."))
                {
                    return;
                }
                // Example: amount 1000 and EMVPG 2 give a charge of 20. With EMVPGSRV 15 the tax
                // is 3.00. Only the tax is rounded to two decimals.
                double PGCharges = Convert.ToDouble(Amount.Text) * EMVPG / 100;
                double PGServiceTax = Math.Round( PGCharges * EMVPGSRV / 100,2);
                string mess = "PLEASE NOTE: Additional Payment Fee of Rs. " + PGCharges + " and service tax Rs. " + PGServiceTax + " will be charged.";

                tvmecharges.Visibility = ViewStates.Visible;
                tvmecharges.Text = mess;
            };
            // Fields are checked in order: first name, last name, amount. The first empty one
            // shows its message and stops the handler, so only one dialog appears.
            btndone.Click += delegate
            {
                if (validation(FName, FName.Text, "Please enter first name."))
                {
                    return;
                }

                if (validation(LName, LName.Text, "Please enter last name."))
                {
                    return;
                }

                if (validation(Amount, Amount.Text, "Please enter amount."))
                {
                    return;
                }

                // The form stays hidden on success and is shown again only by the error path
                // below.
                TableLayout tbl = FindViewById<TableLayout>(Resource.Id.cpTableLayout);
                tbl.Visibility = ViewStates.Gone;
                progress = ProgressDialog.Show(this, "", "Please wait...", true);
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.Indeterminate = true;

                try
                {
                    // The service call runs off the UI thread because Android forbids network
                    // access on the main thread.
                    ThreadStart childref = new ThreadStart(
                        () =>
                        {
                            List<PGDetails> PGDetails;
                            ISharedPreferences SP2 = PreferenceManager.GetDefaultSharedPreferences(this);
                            string strAgentID = SP2.GetString("AgentId", "");
                            string strCustName = FName.Text + " " + LName.Text;
                            string resultstring = "";
                            try
                            {
                                // Any exception from the service, the JSON parse or the [0]
                                // indexing below, including an empty list, lands in the inner
                                // catch and shows the retry message.
                                resultstring = Misc.serviceObject().GetPGDetails(strAgentID, "Request", Convert.ToDouble(Amount.Text), strCustName);
                                PGDetails = JsonConvert.DeserializeObject<List<PGDetails>>(resultstring);

                                String sProductinfo = "Test Transaction ";
                                String quantity = "1";
                                // The thumbprint covers merchant ID, trimmed amount, transaction
                                // ID and return URL joined by pipes, for example "M1|1000|T9|R".
                                // TxnAmount below uses the same trimmed amount.
                                String hashString = PGDetails[0].MerchantID + "|" + Amount.Text.Trim() + "|" + PGDetails[0].ME_TxnID + "|" + PGDetails[0].ME_ReturnURLfrom;
                                String thumbPrint = clsThumPrint.ThumbPrint(hashString);

                                string url = PGDetails[0].PostUrl;
                                // Values that can contain spaces or symbols, such as addresses,
                                // names, email and return URL, pass through WebUtility.UrlEncode.
                                // IDs, codes and amounts are appended as returned.
                                string postData = "Version=" + PGDetails[0].Version + "&API_KEY=" + PGDetails[0].API_KEY + "&MerchToken=" + PGDetails[0].MerchToken + "&MerchantID=" + PGDetails[0].MerchantID + "&MerchType=" + PGDetails[0].MerchType + "&TxnType=" + PGDetails[0].TxnType + "&TxnAmount=" + Amount.Text.Trim() + "&ME_OrderID=" + PGDetails[0].ME_OrderID + "&ME_TxnID=" + PGDetails[0].ME_TxnID + "&CurrencyCode=" + PGDetails[0].CurrencyCode + "&CountryCode=" + PGDetails[0].CountryCode + "&ME_RFU1=&ME_RFU2=&ME_RFU3=2&ME_RFU4=&ME_RFU5=&ItemsPurchased=" + WebUtility.UrlEncode(sProductinfo) + "&ItemQuantity=" + quantity + "&ShipAddress1=" + WebUtility.UrlEncode(PGDetails[0].ShipAddress1) + "&ShipAddress2=" + WebUtility.UrlEncode(PGDetails[0].ShipAddress2) + "&ShipAddress3=" + WebUtility.UrlEncode(PGDetails[0].ShipAddress3) + "&ShipCity= " + WebUtility.UrlEncode(PGDetails[0].ShipCity) + "&ShipZipCode=" + PGDetails[0].ShipZipCode + "&ShipState=" + WebUtility.UrlEncode(PGDetails[0].ShipState) + "&ShipCountry=" + WebUtility.UrlEncode(PGDetails[0].ShipCountry) + "&BillAddress1=" + WebUtility.UrlEncode(PGDetails[0].BillAddress1) + "&BillAddress2=" + WebUtility.UrlEncode(PGDetails[0].BillAddress2) + "&BillAddress3=" + WebUtility.UrlEncode(PGDetails[0].BillAddress3) + "&BillCity=" + WebUtility.UrlEncode(PGDetails[0].BillCity) + "&BillZipCode=" + PGDetails[0].BillZipCode + "&BillState=" + WebUtility.UrlEncode(PGDetails[0].BillState) + "&BillCountry=" + WebUtility.UrlEncode(PGDetails[0].BillCountry) + "&ME_CustomerID=" + strAgentID + "&ME_ReturnURL=" + WebUtility.UrlEncode(PGDetails[0].ME_ReturnURLfrom) + "&CustomerName=" + WebUtility.UrlEncode(strCustName) + "&CustomerEmail=" + WebUtility.UrlEncode(PGDetails[0].CustomerEmail) + "&CustomerMobile=" + PGDetails[0].CustomerMobile + "&PayMedium=" + PGDetails[0].PayMedium + "&ThumbPrint=" + thumbPrint;

                                // Dialogs and views may only be touched on the UI thread, so all
                                // results are handed back here.
                                RunOnUiThread(() =>
                                {
                                    {
                                        double PGCharges = Convert.ToDouble(Amount.Text) * EMVPG / 100;
                                        double PGServiceTax = Math.Round(PGCharges * EMVPGSRV / 100, 2);
                                        // The net amount is the amount minus charge plus tax. With
                                        // the numbers above, 1000 - (20 + 3) = 977. This uses the
                                        // same formula as the Submit preview, so both figures
                                        // agree.
                                        double amtAfterPGCharges = Convert.ToDouble(Amount.Text) - (PGCharges + PGServiceTax) ;



                                        progress.Dismiss();
                                        AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
                                        builder1.SetMessage("Upload amount on your PelleTro account will be Rs. " + amtAfterPGCharges);

                                        builder1.SetPositiveButton("OK", (s, ev) =>
                                        {
                                            WebView wv_payment = FindViewById<WebView>(Resource.Id.cpPayment);
                                            WebSettings webSettings = wv_payment.Settings;
                                            webSettings.JavaScriptEnabled = true;
                                            // JavaScript is enabled for the gateway page. The
                                            // client receives the order ID for handling the
                                            // gateway's return.
                                            wv_payment.SetWebViewClient(new PaymentWebViewClient(this, PGDetails[0].ME_OrderID));
                                            // The built form is sent as the POST body to the
                                            // gateway URL from the service response.
                                            wv_payment.PostUrl(url, EncodingUtils.GetBytes(postData, "BASE64"));

                                        }
                                          );
                                        builder1.SetNegativeButton("Cancel", (s, ev) =>
                                        {
                                            // Cancel starts a new CardPayment rather than showing
                                            // the hidden form again. This activity is not
                                            // finished, so it stays on the back stack.
                                            Intent intent = new Intent(this, typeof(CardPayment));
                                            StartActivity(intent);
                                        });

                                        Dialog dialog1 = builder1.Create();
                                        dialog1.Show();
                                    }
                                });
                            }
                            catch (Exception)
                            {
                                RunOnUiThread(() =>
                                {
                                    // Error path: drop the spinner, restore the form so the user
                                    // can retry, and show a generic failure message.
                                    progress.Dismiss();
                                    tbl.Visibility = ViewStates.Visible;
                                    Utility.CustomDialogFragment cp = new Utility.CustomDialogFragment();
                                    FragmentTransaction Trans = FragmentManager.BeginTransaction();
                                    cp.Arguments = new Bundle();
                                    cp.Arguments.PutString("msg", "We are unable to process your payment at the moment. Please try again.");
                                    Trans.Commit();
                                    cp.Show(FragmentManager, "dialog");
                                });
                            }
                        });
                    // The outer catch sees only failures in creating or starting the thread.
                    // Exceptions inside the worker are handled by its own catch.
                    Thread childthread = new Thread(childref);
                    childthread.Start();
                   
                }
                catch (Exception)
                {

                }

            };

        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // Uses the shared menu resource. Returning true makes the menu appear.
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            // Menu actions are delegated to Misc with this activity. Returning true marks every
            // item as handled.
            Misc.OnOptionsItemSelected(item, this);

            return true;
        }

        /// <summary>
        /// Returns true when the input is null or empty, after showing Message in a dialog.
        /// Whitespace-only text counts as filled in, and false means the field passed.
        /// </summary>
        private bool validation(EditText ET, string inputstring, string Message)
        {
            bool error = false;
            if (string.IsNullOrEmpty(inputstring))
            {
                Utility.CustomDialogFragment cp = new Utility.CustomDialogFragment();
                FragmentTransaction Trans = FragmentManager.BeginTransaction();
                cp.Arguments = new Bundle();
                cp.Arguments.PutString("msg", Message);
                Trans.Commit();
                cp.Show(FragmentManager, "dialog");
                error = true;
                return error;

            }

            return error;
        }
    }
}
