/*
 * Lets an agent request a password reset. Tapping submit shows a spinner dialog, then a worker
 * thread reads the agent id, mobile number and email, checks each one in turn, and sends them to
 * the remote web service's ForgotPassword call. The shared progressDialog field lets the
 * validation helper dismiss the spinner when a check fails. Every outcome ends with a message
 * dialog, and after a service call the three inputs are cleared on the UI thread.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Text;
using System.Threading;
using static b2bMobile.Utility;
using b2bMobile;
using Android.Util;

namespace b2bMobile
{
    [Activity(Label = "Forgot Password", Theme = "@style/CustomTheme")]
    public class ForgotPassword : Activity
    {
        /// <summary>
        /// Set on each submit tap. Both validation and the worker dismiss it, so it must be
        /// assigned before the thread starts.
        /// </summary>
        ProgressDialog progressDialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Requested before SetContentView, because window features can only be requested
            // before content is added; the ActionBar used two lines later depends on it.
            this.RequestWindowFeature(WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.ForgotPassword);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
            var btnyes = FindViewById<Button>(Resource.Id.btnpwd_Submit);


            btnyes.Click += (sender, e) =>
            {


                progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
                progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialog.Indeterminate = true;
                try
                {
                    new Thread(new ThreadStart(delegate
                    {

                        var txtusername = FindViewById<EditText>(Resource.Id.txtpwd_Agentid);
                        var txtemail = FindViewById<EditText>(Resource.Id.txtpwd_Email);
                        var txtMobileNo = FindViewById<EditText>(Resource.Id.txtpwd_MobileNo);
                        LNBREF.ForgotPassword forgotpassword = new LNBREF.ForgotPassword();
                        // Checks run in a fixed order: agent id, mobile, email, then email format.
                        // The first failure shows its message and returns, so the fields keep
                        // their text.
                        if (validation(txtusername, txtusername.Text, "Please enter agentid."))
                        {
                            return;
                        }
                        if (validation(txtMobileNo, txtMobileNo.Text, "Please enter mobile no."))
                        {
                            return;
                        }

                        if (validation(txtemail, txtemail.Text, "Please enter email id."))
                        {
                            return;
                        }

                        // Matches() tests the whole text against the platform email pattern, so a
                        // trailing space or any other extra character makes a non-empty address
                        // fail.
                        if (!Patterns.EmailAddress.Matcher(txtemail.Text).Matches())
                        {
                            var fragment = new CustomDialogFragment();
                            var transaction = FragmentManager.BeginTransaction();
                            fragment.Arguments = new Bundle();
                            fragment.Arguments.PutString("msg", "Please email Id seems to be incorrect.");
                            transaction.Commit();
                            progressDialog.Dismiss();
                            fragment.Show(FragmentManager, "dialog");
                            return;
                        }

                        forgotpassword.Userid = txtusername.Text;
                        forgotpassword.Email = txtemail.Text;
                        forgotpassword.Mobile = txtMobileNo.Text;
                        string val = "";
                        LNBREF.Service1 service1 = new LNBREF.Service1();
                        service1.Url = "https://b2b.travelhub.example/mobileapi/service1.asmx";
                        try
                        {
                            // A null reply is mapped to the same sentinel as a thrown exception,
                            // so both reach the failure branch below.
                            val = service1.ForgotPassword(forgotpassword) ?? "UNSUCCESSFUL";
                        }
                        catch (Exception)
                        {
                            val = "UNSUCCESSFUL";
                        }
                        // Because the reply is upper-cased first, any casing of the sentinel
                        // counts as failure. Every other reply text is shown to the user
                        // unchanged.
                        if ((val.ToUpper() != "UNSUCCESSFUL"))
                        {
                            var fragment1 = new CustomDialogFragment();
                            var transaction = FragmentManager.BeginTransaction();
                            fragment1.Arguments = new Bundle();
                            fragment1.Arguments.PutString("msg", val);
                            transaction.Commit();
                            progressDialog.Dismiss();
                            fragment1.Show(FragmentManager, "dialog");

                        }
                        else
                        {
                            var fragment1 = new CustomDialogFragment();
                            var transaction = FragmentManager.BeginTransaction();
                            fragment1.Arguments = new Bundle();
                            fragment1.Arguments.PutString("msg", "Password unable to send your email id . Please contact to administrator.   ");
                            transaction.Commit();
                            progressDialog.Dismiss();
                            fragment1.Show(FragmentManager, "dialog");
                        }

                        // Clearing runs on the UI thread. It is reached after both the success and
                        // failure messages, but not after an early validation return.
                        RunOnUiThread(() =>
                        {
                            txtusername.Text = "";
                            txtemail.Text = "";
                            txtMobileNo.Text = "";
                        });
                    })).Start();
                }
                catch
                {
                }
            };




        }
        /// <summary>
        /// Returns true when the input is empty, after showing Message and dismissing the shared
        /// spinner; callers treat true as a signal to stop.
        /// </summary>
        private Boolean validation(EditText ET, String inputstring, String Message)
        {

            bool checklen = false;
            if (TextUtils.IsEmpty(inputstring))
            {
                var fragment1 = new CustomDialogFragment();
                var transaction = FragmentManager.BeginTransaction();
                fragment1.Arguments = new Bundle();
                fragment1.Arguments.PutString("msg", Message);
                transaction.Commit();
                progressDialog.Dismiss();
                fragment1.Show(FragmentManager, "dialog");
                checklen = true;
            }
            return checklen;
        }
    }
}
