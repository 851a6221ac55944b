/*
 * Entry screen of the app. It wires the forgot-password and registration buttons to their
 * activities and handles sign-in. A sign-in tap first checks for an active network, then shows a
 * spinner and calls the login service on a worker thread with the typed user name and password.
 * The returned login record is checked against two sentinel strings. On success its fields are
 * stored in the default shared preferences, which the logout menu clears, and the dashboard is
 * opened.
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
using System.Threading;
using static b2bMobile.Utility;
using b2bMobile;
using Android.Preferences;

namespace b2bMobile
{
    /// <summary>
    /// MainLauncher makes this the launcher activity. The orientation is fixed to portrait, and the
    /// fullscreen theme hides the title bar.
    /// </summary>
    [Activity(Label = "TravelHubB2B", MainLauncher = true, Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Login : Activity
    {

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Agentlogin);
            var llBackground = (LinearLayout)FindViewById(Resource.Id.loginIcontainer);
            llBackground.SetBackgroundColor(Color.White);
            var btnyes = FindViewById<Button>(Resource.Id.btnAgntLogin_login);
            var btnForgotPassword = FindViewById<Button>(Resource.Id.btnforgotpwd);
            var btnRegister = FindViewById<Button>(Resource.Id.btnagentRegister);
            var txtcallUs = FindViewById<TextView>(Resource.Id.txtcallus);
            // Both navigation buttons start a new activity on top without finishing this one, so
            // back returns to the login screen.
            btnForgotPassword.Click += (sender, e) =>
            {
                var StartIntent = new Intent(this, typeof(ForgotPassword));
                this.StartActivity(StartIntent);
            };
            btnRegister.Click += (sender, e) =>
               {
                   var StartIntent = new Intent(this, typeof(Registration));
                   this.StartActivity(StartIntent);
               };

            btnyes.Click += delegate
            {
                Misc obj = new Misc();
                // The connectivity check comes before any dialog is shown. With no active network
                // only the message dialog appears, and the service is never called.
                if (obj.IsConnected(this) == true)
                {
                    // Local to the click handler, so each tap gets its own spinner, which the
                    // worker closes in whichever branch it ends.
                    ProgressDialog progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
                    progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressDialog.Indeterminate = true;
                    try
                    {
                        new Thread(new ThreadStart(delegate
                        {

                            try
                            {
                                var txtusername = FindViewById<EditText>(Resource.Id.txtAgntLogin_Username);
                                var txtpassword = FindViewById<EditText>(Resource.Id.txtAgntLogin_Password);
                                // The fields are read and the service is called here on the worker
                                // thread. Misc.serviceObject builds a fresh proxy pointed at the
                                // service endpoint on each call.
                                LNBREF.Login objLogin = Misc.serviceObject().UserLoginSOLLEZO(txtusername.Text, txtpassword.Text);
                                // The service reports failures inside the record. A UserId of "Not
                                // a Valid ID" leads to the incorrect-user message, and it is
                                // checked before the password sentinel, so that case never reaches
                                // the password message.
                                if (objLogin.UserId.ToString() == "Not a Valid ID")
                                {
                                    progressDialog.Dismiss();
                                    var fragment1 = new CustomDialogFragment();
                                    var transaction = FragmentManager.BeginTransaction();
                                    fragment1.Arguments = new Bundle();
                                    fragment1.Arguments.PutString("msg", "Your userid seems to be incorrect");
                                    transaction.Commit();
                                    fragment1.Show(FragmentManager, "dialog");
                                

                                }

                                else if (objLogin.Password.ToString() == "incorrect password")
                                {
                                    progressDialog.Dismiss();
                                    var fragment1 = new CustomDialogFragment();
                                    var transaction = FragmentManager.BeginTransaction();
                                    fragment1.Arguments = new Bundle();
                                    fragment1.Arguments.PutString("msg", "Your password seems to be incorrect");
                                    transaction.Commit();
                                    fragment1.Show(FragmentManager, "dialog");
                             

                                }

                                else
                                {

                                    // Eight values from the login record are saved under fixed
                                    // keys. Apply writes them asynchronously, and the logout
                                    // branch in Misc clears them all.
                                    ISharedPreferences SP = PreferenceManager.GetDefaultSharedPreferences(this);
                                    ISharedPreferencesEditor editor = SP.Edit();
                                    editor.PutString("AgentId", objLogin.UserId);
                                    editor.PutString("AgencyName", objLogin.AgencyName);
                                    editor.PutString("UserType", objLogin.UserType);
                                    editor.PutString("TypeId", objLogin.TypeId);
                                    editor.PutString("DistrId", objLogin.DistrId);
                                    editor.PutString("Type", objLogin.Type);
                                    editor.PutString("EMVPG", objLogin.EMVPG);
                                    editor.PutString("EMVPGSRV", objLogin.EMVPGSRV);
                                    editor.Apply();
                                    var StartIntent = new Intent(this, typeof(Dashboard));
                                    this.StartActivity(StartIntent);
                                    // The spinner is dismissed only after the dashboard start has
                                    // been requested, and this login activity stays in the back
                                    // stack.
                                    progressDialog.Dismiss();
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception in the worker, whether from the network call or
                                // from a missing field in the reply, lands here and is reported as
                                // a connectivity problem.
                                progressDialog.Dismiss();
                                var fragment1 = new CustomDialogFragment();
                                var transaction = FragmentManager.BeginTransaction();
                                fragment1.Arguments = new Bundle();
                                fragment1.Arguments.PutString("msg", "Please Check Internet connectivity and try again.");
                                transaction.Commit();
                                fragment1.Show(FragmentManager, "dialog");
                            }

                        }
                        )).Start();
                    }
                    catch
                    {
                    }
                }

                else
                {

                    var fragment1 = new CustomDialogFragment();
                    var transaction = FragmentManager.BeginTransaction();
                    fragment1.Arguments = new Bundle();
                    fragment1.Arguments.PutString("msg", "Please Check Internet connectivity and try again.");
                    transaction.Commit();
                    fragment1.Show(FragmentManager, "dialog");

                }
            };

        }

    }
}
