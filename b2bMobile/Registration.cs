/*
 * Agent sign-up screen. Two spinners fill the Title and Salesperson fields as the user picks
 * items, and the register button shows a spinner dialog and runs cl on a worker thread. cl copies
 * every text field into a register record, checks the required fields in a fixed order, confirms
 * the email format and that the passwords match, then calls the service's RegisterAgent. The reply
 * text decides the outcome: a success reply replaces the layout with a thank-you view showing the
 * new user id, an already-registered reply shows a dialog, and an error reply shows the thank-you
 * view with a failure text.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Text;
using static b2bMobile.Utility;
using Android.Util;
using System.Threading;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace b2bMobile
{
    [Activity(Label = "Registration Form", MainLauncher = false, Theme = "@style/CustomTheme")]
    public class Registration : Activity
    {
        /// <summary>
        /// Shared so that validation and cl can dismiss the spinner that the click handler opened.
        /// </summary>
        ProgressDialog progressDialog;
        /// <summary>
        /// Both fields hold the text of the last selected spinner item and start empty; cl reads
        /// them when it builds the request.
        /// </summary>
        string Salesperson = "";
        string Title = "";
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.RequestWindowFeature(WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.Register);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
            // get a reference to the spinner from the widget
            var spinner = FindViewById<Spinner>(Resource.Id.ddlAgntReg_title);
            // Each spinner's adapter is built from a string-array resource, and its handler stores
            // the picked item's text.
            spinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(ItemSelectedHandler);
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.title_arrays, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;

            var spinner_Salesp = FindViewById<Spinner>(Resource.Id.ddlAgenReg_SalesPerson);
            spinner_Salesp.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(ItemSelectedHandler_sales);
            var adapter_Salesp = ArrayAdapter.CreateFromResource(this, Resource.Array.SalesPerson_arrays, Android.Resource.Layout.SimpleSpinnerItem);
            adapter_Salesp.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner_Salesp.Adapter = adapter_Salesp;

            var btnagentreg = FindViewById<Button>(Resource.Id.btnagentRegister);


            btnagentreg.Click += (sender, e) =>
            {


                progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
                progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialog.Indeterminate = true;
                try
                {
                    // cl runs off the UI thread, so the spinner stays visible while validation and
                    // the service call proceed.
                    new Thread(new ThreadStart(cl)).Start();

                }
                catch
                {

                }

            };

        }
        void ItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            Spinner spinner = (Spinner)sender;
            // Convert.ToString turns the selected adapter item into its display text. That exact
            // string is later sent as the title.
            Title = Convert.ToString(spinner.GetItemAtPosition(e.Position));
        }
        void ItemSelectedHandler_sales(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            Spinner spinner = (Spinner)sender;
            // Stores the full display text; cl later cuts it down to the part after the first '('.
            Salesperson = Convert.ToString(spinner.GetItemAtPosition(e.Position));
        }
        /// <summary>
        /// Returns true when the input is empty, after showing Message and dismissing the spinner.
        /// A true result tells cl to stop.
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
        /// <summary>
        /// All fields are read before validation, so the register record is filled even when a
        /// later check stops the submission.
        /// </summary>
        void cl()
        {
            var txtfname = FindViewById<EditText>(Resource.Id.txtAgntReg_FirstName);
            var txtlname = FindViewById<EditText>(Resource.Id.txtAgntReg_LastName);
            var txtaddress = FindViewById<EditText>(Resource.Id.txtAgntReg_Address);
            var txtcountry = FindViewById<EditText>(Resource.Id.txtAgntReg_Country);
            var txtcity = FindViewById<EditText>(Resource.Id.txtAgntReg_City);
            var txtstate = FindViewById<EditText>(Resource.Id.txtAgntReg_State);
            var txtzip = FindViewById<EditText>(Resource.Id.txtAgntReg_Zip);
            var txtMobileNo = FindViewById<EditText>(Resource.Id.txtpwd_MobileNo);
            var txtemail = FindViewById<EditText>(Resource.Id.txtpwd_Email);
            var txtAgencyName = FindViewById<EditText>(Resource.Id.txtAgntReg_AgencyName);
            var txtPan = FindViewById<EditText>(Resource.Id.txtAgntReg_PanNo);
            var txtpassword = FindViewById<EditText>(Resource.Id.txtpwd_Password);
            var txtconpassword = FindViewById<EditText>(Resource.Id.txtpwd_ConfirmPassword);
            LNBREF.Register register = new LNBREF.Register();
            register.FName = txtfname.Text;
            register.LName = txtlname.Text;
            register.Address = txtaddress.Text;
            register.Country = txtcountry.Text;
            register.City = txtcity.Text;
            register.State = txtstate.Text;
            register.Zip = txtzip.Text;
            register.Mobile = txtMobileNo.Text;
            register.Email = txtemail.Text;
            register.AgencyName = txtAgencyName.Text;
            register.Pan = txtPan.Text;
            register.Password = txtpassword.Text;

            // The placeholder item is sent unchanged. Any other pick keeps the text after the
            // first '(' up to any next '('; for example, "Name (S01)" becomes "S01)".
            if (Salesperson != "Select Sales Ref")
            {
                register.SalesPerson = Salesperson.Split('(')[1];
            }
            else
            { 
                register.SalesPerson = Salesperson;
            }
            register.Title = Title;
            string MSG = "";
            // Checks stop at the first empty field in this order. Zip is copied into the record
            // but is not among the required fields.
            if (validation(txtfname, register.FName, "Please enter first name.")) { return; }
            if (validation(txtlname, register.LName, "Please enter last name.")) { return; }
            if (validation(txtaddress, register.Address, "Please enter address.")) { return; }
            if (validation(txtcountry, register.Country, "Please enter country.")) { return; }
            if (validation(txtstate, register.State, "Please enter state.")) { return; }
            if (validation(txtcity, register.City, "Please enter city.")) { return; }
            if (validation(txtMobileNo, register.Mobile, "Please enter mobile no.")) { return; }
            if (validation(txtemail, register.Email, "Please enter emailid.")) { return; }

            // The format is checked only after the email is known to be non-empty, and before the
            // agency, PAN and password checks.
            if (!Patterns.EmailAddress.Matcher(register.Email).Matches())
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
            if (validation(txtAgencyName, register.AgencyName, "Please enter agency name.")) { return; }
            if (validation(txtPan, register.Pan, "Please enter Pan no.")) { return; }
            if (validation(txtpassword, register.Password, "Please enter Password.")) { return; }
            if (validation(txtconpassword, txtconpassword.Text, "Please enter Confirmation Password.")) { return; }
            // An exact, case-sensitive comparison of the two password fields, run after both are
            // known to be non-empty.
            if (register.Password != txtconpassword.Text)
            {
                var fragment = new CustomDialogFragment();
                var transaction = FragmentManager.BeginTransaction();
                fragment.Arguments = new Bundle();
                fragment.Arguments.PutString("msg", "Password and confirmation password are not matching. ");
                transaction.Commit();
                progressDialog.Dismiss();
                fragment.Show(FragmentManager, "dialog");
                return;
            }

            LNBREF.Service1 lnbmobile = new LNBREF.Service1();
            lnbmobile.Url = "https://b2b.travelhub.example/mobileapi/service1.asmx";
            try
            {
                // Any exception from the call becomes "Error", so it falls into the error branch
                // below.
                MSG = lnbmobile.RegisterAgent(register);
            }
            catch (Exception)
            {
                MSG = "Error";
            }
            // The success test is a substring match on the reply's own spelling, so a reply must
            // contain "Sucessful" with exactly that spelling and casing.
            if (MSG.Trim().Contains("Sucessful"))
            {
                progressDialog.Dismiss();
                RunOnUiThread(() =>
                    {
                        // The user id is the text before the first '/'; for example, a reply such
                        // as "A123/Sucessful" gives "A123".
                        string agentId = MSG.Split('/')[0];
                        // Replacing the content view discards the form, so the thank-you text view
                        // is looked up in the new layout.
                        SetContentView(Resource.Layout.ThankLayout);
                        var txtTitle = FindViewById<TextView>(Resource.Id.txtAgntThank_Title);
                        txtTitle.Text = "Your user Id is " + agentId + ".You are still inactive.";

                    });




            }
            else if (MSG.Trim() == "You Have Alreday Registered with TravelHub")
            {

                // An exact match after trimming; the dialog repeats the service's wording.
                var fragment = new CustomDialogFragment();
                var transaction = FragmentManager.BeginTransaction();
                fragment.Arguments = new Bundle();
                fragment.Arguments.PutString("msg", "You Have Alreday Registered with TravelHub");
                transaction.Commit();
                progressDialog.Dismiss();
                fragment.Show(FragmentManager, "dialog");
            }
            else if (MSG.Trim().Contains("Error"))
            {
                // Reached both for exception-mapped replies and for any service reply containing
                // "Error". The form is replaced just as on success.
                progressDialog.Dismiss();
                RunOnUiThread(() =>
                    {
                        SetContentView(Resource.Layout.ThankLayout);
                        var txtTitle = (TextView)FindViewById(Resource.Id.txtAgntThank_Title);
                        txtTitle.Text = "Your registration has been Unsucessfull.Please try again.";
                    });
            }

        }
    }
}
