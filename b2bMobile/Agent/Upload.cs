/*
 * Collects a payment upload request from an agent and sends it to a remote service on a worker
 * thread. The deposit-type spinner drives the form: its handler stores the chosen text in
 * DepositeType, shows the table layouts for that mode and, for bank-based modes, loads the agent's
 * banks. Choosing a bank fetches that bank's account number and branch name. The Upload click
 * handler validates fields in a mode-specific order, builds an InsertUpload from the relevant
 * fields and calls InsertUploadDetails, clearing the form only on a successful reply.
 * DepositeType, Bank and Office hold the current spinner texts and are compared with the
 * placeholder texts to detect that nothing was chosen, while two date pickers write into date and
 * date_chq.
 */
using System;
using System.Web;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Text;
using b2bMobile;
using System.Diagnostics;
using Android.Graphics.Drawables;
using b2bMobile.LNBREF;
using Android.Preferences;
using Newtonsoft.Json;
using Utility = b2bMobile.Utility;

namespace b2bMobile.Agent
{
    [Activity(Label = "Upload Request", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Upload : Activity
    {
        /// <summary>
        /// Ids passed to ShowDialog and matched in OnCreateDialog; they must stay distinct so each
        /// button opens the picker bound to its own date.
        /// </summary>
        const int DATE_DIALOG_ID = 0;
        const int DATE_DIALOG_ID_CHQ = 1;
        private SynchronizationContext _context;
        /// <summary>
        /// Created in the Upload click handler just before the worker starts, and dismissed by that
        /// worker once the service reply, or a caught exception, has become a result string.
        /// </summary>
        private ProgressDialog progressDialog;
        /// <summary>
        /// Exact text of the selected deposit-type item, written by ItemSelectedHandler; validation
        /// and the InsertUpload mapping branch on this text, so the spinner's item texts and the
        /// string literals below must match.
        /// </summary>
        String DepositeType = "";
        /// <summary>
        /// Text of the selected bank, written by bankItemSelectedHandler; it stays empty until a
        /// bank list has been loaded and an item selected.
        /// </summary>
        String Bank = "";
        /// <summary>
        /// Text of the selected office, written by officeItemSelectedHandler once the Cash branch
        /// has filled the office spinner.
        /// </summary>
        String Office = "";

        /// <summary>
        /// Box that UpdateDisplay fills from date, formatted as dd/MM/yyyy.
        /// </summary>
        EditText dateDisplay;
        Button pickDate;
        DateTime date;

        /// <summary>
        /// Box that UpdateDisplay fills from date_chq; it is the same ChequeDateTxt view that the
        /// Upload handler later reads and validates.
        /// </summary>
        EditText chqdateDisplay;
        DateTime date_chq;
        Button btnchq;

        /// <summary>
        /// Wires the whole form: the date pickers, the deposit-type spinner, the CARD radio
        /// shortcut and the Upload handler, which captures the views and layouts found here.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // A failure at any setup step jumps to the empty catch at the end, and the steps after
            // it are not run.
            try
            {
                // Android accepts a window feature request only before content is set, so this
                // call has to stay ahead of SetContentView.
                RequestWindowFeature(WindowFeatures.CustomTitle);
                Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
                SetContentView(Resource.Layout.Upload);
                ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
                dateDisplay = FindViewById<EditText>(Resource.Id.DepositeDate);
                pickDate = FindViewById<Button>(Resource.Id.pickDate);
                // ShowDialog hands the id to OnCreateDialog, which builds the matching
                // DatePickerDialog.
                pickDate.Click += delegate {
                    ShowDialog(DATE_DIALOG_ID);
                };

                chqdateDisplay = FindViewById<EditText>(Resource.Id.ChequeDateTxt);
                btnchq = FindViewById<Button>(Resource.Id.btnchq);
                btnchq.Click += delegate
                {
                    ShowDialog(DATE_DIALOG_ID_CHQ);
                };


                // Both dates start at today, and UpdateDisplay then writes them into their boxes;
                // for example the fifth day of the third month shows as 05/03 followed by the
                // four-digit year.
                date = DateTime.Today;
                this.date_chq = DateTime.Today;
                UpdateDisplay();
                ActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor("#b21e55")));
                Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
                // The Upload lambda captures this local; it is read again from the same key
                // further down before any handler can run.
                string AgentId = prefs.GetString("AgentId", "");
                Spinner spinner = FindViewById<Spinner>(Resource.Id.DepositeTypeSpinner);

                // The handler is attached before the adapter is set, so the selection the spinner
                // reports for its first item also reaches it and fills DepositeType.
                spinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(ItemSelectedHandler);
                
                var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.deposite_type_array, Android.Resource.Layout.SimpleSpinnerItem);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner.Adapter = adapter;
                
                TableLayout TLBANK = FindViewById<TableLayout>(Resource.Id.TLBANK);
                TableLayout TLCASH = FindViewById<TableLayout>(Resource.Id.TLCASH);
                TableLayout TLCHEQUE = FindViewById<TableLayout>(Resource.Id.TLCHEQUE);
                TableLayout TLBANKDETAILS = FindViewById<TableLayout>(Resource.Id.TLBANKDETAILS);

                // All four groups start hidden; ItemSelectedHandler reveals the ones that belong
                // to the chosen mode.
                TLCASH.Visibility = ViewStates.Gone;
                TLBANK.Visibility = ViewStates.Gone;
                TLCHEQUE.Visibility = ViewStates.Gone;
                TLBANKDETAILS.Visibility = ViewStates.Gone;

                Button UplButton = FindViewById<Button>(Resource.Id.UploadBtn);
                RadioGroup radioGroup = FindViewById<RadioGroup>(Resource.Id.radioGroup);
                RadioButton rButton = FindViewById<RadioButton>(Resource.Id.radioButton1);

                // Tapping the first radio button leaves this screen for CardPayment only when its
                // label reads CARD in any letter case; any other label does nothing here.
                rButton.Click += (sender, e) =>
                {
                    if (rButton.Text.ToUpper() == "CARD")
                    {
                        Intent nextScreen = new Intent(this, typeof(CardPayment));
                        this.StartActivity(nextScreen);
                    }
                };
                string DistrId = prefs.GetString("DistrId", "");
                AgentId = prefs.GetString("AgentId", "");
                // The radio group is shown only when the stored distributor id equals SPRING in
                // any letter case. Even when hidden, its checked button is still read at upload
                // time for the upload type and status.
                if (DistrId.ToUpper() != "SPRING")
                {
                    radioGroup.Visibility = ViewStates.Gone;
                }

                // Runs the checks one at a time. The first one that fails shows its message and
                // returns, so at most one dialog appears per tap and the service is not called.
                UplButton.Click += delegate
                {
                    EditText Amount = FindViewById<EditText>(Resource.Id.AmountTxt);
                    EditText BAC = FindViewById<EditText>(Resource.Id.BankAc);
                    EditText BC = FindViewById<EditText>(Resource.Id.BranchCode);

                    EditText DepositeCity = FindViewById<EditText>(Resource.Id.DepositeCity);
                    EditText DepositeDate = FindViewById<EditText>(Resource.Id.DepositeDate);
                    EditText ConcernPerson = FindViewById<EditText>(Resource.Id.ConcernPerson);
                    EditText RecieptNo = FindViewById<EditText>(Resource.Id.RecieptNo);

                    EditText ChequeDate = FindViewById<EditText>(Resource.Id.ChequeDateTxt);
                    EditText ChequeNo = FindViewById<EditText>(Resource.Id.ChequeNoTxt);
                    EditText BankName = FindViewById<EditText>(Resource.Id.BankName);
                    EditText BankAreaCode_chq = FindViewById<EditText>(Resource.Id.BankAreaCode);

                    EditText Remark = FindViewById<EditText>(Resource.Id.RemarkTxt);

                    TextView BranchName = FindViewById<TextView>(Resource.Id.BranchName);
                    TextView Account = FindViewById<TextView>(Resource.Id.Account);

                    // validation returns true when the text is empty, so a true result here means
                    // stop.
                    if (validation(Amount, Amount.Text, "Please Enter Amount."))
                    {
                        return;
                    }
                    // The placeholder item counts as no mode chosen.
                    if(DepositeType == "Select Payment Mode")
                    {
                        Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                        var transaction = FragmentManager.BeginTransaction();
                        cm.Arguments = new Bundle();
                        cm.Arguments.PutString("msg", "Please select payment mode");
                        transaction.Commit();
                        cm.Show(FragmentManager, "dialog");
                        return;
                    }
                    // Bank-based modes need a chosen bank and the branch-code box; for Net Banking
                    // and RTGS that box carries the transaction id, as its hint shows.
                    if (DepositeType == "Cash Deposite In Bank" || DepositeType=="Net Banking" || DepositeType == "RTGS")
                    {
                        if (Bank == "Select Bank")
                        {
                            Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                            var transaction = FragmentManager.BeginTransaction();
                            cm.Arguments = new Bundle();
                            cm.Arguments.PutString("msg", "Please select bank name.");
                            transaction.Commit();
                            cm.Show(FragmentManager, "dialog");
                            return;
                        }

                        if (validation(BC, BC.Text, "Please enter branch code."))
                        {
                            return;
                        }

                    }
                    else if (DepositeType == "Cash")
                    {
                        // Cash needs city, date, a chosen office and a concern person. The receipt
                        // number is sent but never checked.
                        if (validation(DepositeCity, DepositeCity.Text, "Please enter deposite city."))
                        {
                            return;
                        }

                        if (validation(DepositeDate, DepositeDate.Text, "Please enter deposite date."))
                        {
                            return;
                        }

                        if (Office == "Select Office")
                        {
                            Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                            var transaction = FragmentManager.BeginTransaction();
                            cm.Arguments = new Bundle();
                            cm.Arguments.PutString("msg", "Please select office.");
                            transaction.Commit();
                            cm.Show(FragmentManager, "dialog");
                            return;
                        }

                        if (validation(ConcernPerson, ConcernPerson.Text, "Please enter concern person."))
                        {
                            return;
                        }


                    }
                    else
                    {
                        // Any mode not matched above, such as Cheque, is checked as a cheque:
                        // chosen bank, cheque date, cheque number, typed bank name and bank area
                        // code.
                        if (Bank == "Select Bank")
                        {
                            Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                            var transaction = FragmentManager.BeginTransaction();
                            cm.Arguments = new Bundle();
                            cm.Arguments.PutString("msg", "Please select bank name.");
                            transaction.Commit();
                            cm.Show(FragmentManager, "dialog");
                            return;
                        }

                        if (validation(ChequeDate, ChequeDate.Text, "Please enter cheque date."))
                        {
                            return;
                        }

                        if (validation(ChequeNo, ChequeNo.Text, "Please enter cheque number."))
                        {
                            return;
                        }

                        if (validation(BankName, BankName.Text, "Please enter bank name."))
                        {
                            return;
                        }
                        if (validation(BankAreaCode_chq, BankAreaCode_chq.Text, "Please enter bank bank area code."))
                        {
                            return;
                        }
                    }

                    // The remark is required for every mode and is checked last, after the
                    // mode-specific fields.
                    if (validation(Remark, Remark.Text, "Please enter remark."))
                    {
                        return;
                    }
                    string Status = "";

                    // The label of the checked radio button becomes UploadType and decides Status.
                    RadioButton selectedRb = FindViewById<RadioButton>(radioGroup.CheckedRadioButtonId);
                    String SelectedRadioText = selectedRb.Text;

                    // ADJUSTMENT in any letter case gives ADPending; any other label gives
                    // Pending.
                    if (SelectedRadioText.ToUpper() == "ADJUSTMENT")
                    {
                        Status = "ADPending";
                    }
                    else
                    {
                        Status = "Pending";
                    }


                    InsertUpload INSUPLOAD = new InsertUpload();
                    // Convert.ToInt32 accepts only whole-number text, so an entry such as 12.5
                    // raises FormatException here rather than being rounded.
                    INSUPLOAD.Amount = Convert.ToInt32(Amount.Text);
                    INSUPLOAD.AgencyID = AgentId;
                    INSUPLOAD.Status = Status;
                    INSUPLOAD.Remark = Remark.Text;
                    INSUPLOAD.UploadType = SelectedRadioText;
                    INSUPLOAD.ModeOfPayment = DepositeType;

                    // Validation above compared exact texts, while this mapping compares
                    // upper-cased ones; Net Banking, RTGS and any other unmatched mode fall into
                    // the final branch.
                    if (DepositeType.ToUpper() == "CASH")
                    {
                        INSUPLOAD.DepositCity = DepositeCity.Text;
                        INSUPLOAD.DepositeDate = DepositeDate.Text;
                        INSUPLOAD.DepositeOffice = Office;
                        INSUPLOAD.ConcernPerson = ConcernPerson.Text;
                        INSUPLOAD.RecieptNo = RecieptNo.Text;
                    }
                    else if (DepositeType.ToUpper() == "CASH DEPOSITE IN BANK")
                    {
                        // The area code comes from BankAc and the branch code from BranchCode,
                        // while the bank, branch name and account are taken from the chosen
                        // spinner item and the looked-up details.
                        INSUPLOAD.BankName = Bank;
                        INSUPLOAD.BranchName = BranchName.Text;
                        INSUPLOAD.AccountNo = Account.Text;
                        INSUPLOAD.BankAreaCode = BAC.Text;
                        INSUPLOAD.BranchCode = BC.Text;
                        INSUPLOAD.RecieptNo = RecieptNo.Text;
                    }
                    else if (DepositeType.ToUpper() == "CHEQUE")
                    {
                        // BankName is assigned twice in this branch; the typed BankName.Text comes
                        // last, so it is the value sent, and the area code comes from the cheque
                        // section's own box.
                        INSUPLOAD.BankName = Bank;
                        INSUPLOAD.BranchName = BranchName.Text;
                        INSUPLOAD.AccountNo = Account.Text;
                        INSUPLOAD.ChequeNo = ChequeNo.Text;
                        INSUPLOAD.ChequeDate = ChequeDate.Text;
                        INSUPLOAD.BankAreaCode = BankAreaCode_chq.Text;
                        INSUPLOAD.BankName = BankName.Text;
                    }
                    else
                    {
                        // The branch-code box is sent as TransactionID, matching the Transaction
                        // Id hint that ItemSelectedHandler sets for Net Banking and RTGS.
                        INSUPLOAD.BankName = Bank;
                        INSUPLOAD.BranchName = BranchName.Text;
                        INSUPLOAD.AccountNo = Account.Text;
                        INSUPLOAD.BankAreaCode = BAC.Text;
                        INSUPLOAD.TransactionID = BC.Text;
                    }
                    // Shown on the UI thread before the worker starts and left open until the
                    // worker has a result.
                    progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
                    progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressDialog.Indeterminate = true;
                    try
                    {
                        // The service call blocks, so it runs on its own thread, and the click
                        // handler returns as soon as the thread starts.
                        ThreadStart uploadStart = new ThreadStart(() =>
                        {
                            string result = "";
                            try
                            {
                                // Any exception from the call becomes the text unsucessfull, so
                                // the checks below always work on a string.
                                result = Misc.serviceObject().InsertUploadDetails(INSUPLOAD);
                            }
                            catch (Exception)
                            {
                                result = "unsucessfull";
                            }
                            // Success is recognised only when the upper-cased reply equals
                            // SUCESSFULL exactly; any other reply, including an empty one, takes
                            // the failure message.
                            if (result.ToUpper() == "SUCESSFULL")
                            {
                                Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                                var transaction = FragmentManager.BeginTransaction();
                                cm.Arguments = new Bundle();
                                cm.Arguments.PutString("msg", "Payment upload submitted sucessfully");
                                transaction.Commit();
                                progressDialog.Dismiss();
                                cm.Show(FragmentManager, "dialog");
                            }
                            else
                            {
                                Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                                var transaction = FragmentManager.BeginTransaction();
                                cm.Arguments = new Bundle();
                                cm.Arguments.PutString("msg", "Payment upload is unsucessfull . Please try again.");
                                transaction.Commit();
                                progressDialog.Dismiss();
                                cm.Show(FragmentManager, "dialog");
                            }
                            // On failure the entered data stays in the form, so the user can try
                            // again without retyping.
                            if (result.ToUpper() != "SUCESSFULL")
                            {
                                return;
                            }
                            // Clearing touches views, so it is posted to the UI thread. If
                            // resetting the spinner to position 0 changes the selection,
                            // ItemSelectedHandler runs again and updates DepositeType and the
                            // hint.
                            RunOnUiThread(() =>
                            {
                                spinner.SetSelection(0);
                                Amount.Text = "";
                                BAC.Text = "";
                                BC.Text = "";
                                DepositeCity.Text = "";
                                DepositeDate.Text = "";
                                ConcernPerson.Text = "";
                                RecieptNo.Text = "";

                                ChequeDate.Text = "";
                                ChequeNo.Text = "";
                                BankName.Text = "";
                                BankAreaCode_chq.Text = "";

                                Remark.Text = "";

                                BranchName.Text = "";
                                Account.Text = "";

                                TLCASH.Visibility = ViewStates.Gone;
                                TLBANK.Visibility = ViewStates.Gone;
                                TLCHEQUE.Visibility = ViewStates.Gone;
                                TLBANKDETAILS.Visibility = ViewStates.Gone;
                            });
                        });
                        // The thread is not tracked or joined; its result reaches the user only
                        // through the dialogs above.
                        new Thread(uploadStart).Start();
                    }
                    catch (Exception)
                    {
                    }
                };
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the input is missing, after showing Message in a dialog.
        /// TextUtils.IsEmpty treats null and an empty string as missing, but text of only spaces
        /// counts as filled in. The EditText argument is not used.
        /// </summary>
        private bool validation(EditText ET, string inputstring, string Message)
        {
            bool value = false;
            if (TextUtils.IsEmpty(inputstring))
            {
                Utility.CustomDialogFragment cm = new Utility.CustomDialogFragment();
                var transaction = FragmentManager.BeginTransaction();
                cm.Arguments = new Bundle();
                cm.Arguments.PutString("msg", Message);
                transaction.Commit();
                cm.Show(FragmentManager, "dialog");
                value = true;
            }
            return value;
        }

        /// <summary>
        /// Stores the chosen mode text, sets the branch-code hint and shows the layouts for that
        /// mode, loading banks when the mode needs one.
        /// </summary>
        private void ItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            DepositeType = Convert.ToString(spinner.GetItemAtPosition(e.Position));
            TableLayout TLBANK = FindViewById<TableLayout>(Resource.Id.TLBANK);
            TableLayout TLCASH = FindViewById<TableLayout>(Resource.Id.TLCASH);
            TableLayout TLCHEQUE = FindViewById<TableLayout>(Resource.Id.TLCHEQUE);
            TableLayout TLBANKDETAILS = FindViewById<TableLayout>(Resource.Id.TLBANKDETAILS);

            TextView BranchCodeName = FindViewById<TextView>(Resource.Id.BranchCode);
            TableRow AccTr = FindViewById<TableRow>(Resource.Id.Acctr);
            TableRow BranchNameTr = FindViewById<TableRow>(Resource.Id.BranchNameTr);

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);

            // The same BranchCode box serves as the branch code or the transaction id, depending
            // on the mode.
            if (DepositeType == "Net Banking" || DepositeType=="RTGS")
            {
                BranchCodeName.Hint = "Transaction Id";
            }
            else
            {
                BranchCodeName.Hint = "Branch Code";
            }

            // Bank-based modes show the bank table with its account and branch rows and reload the
            // bank list on every selection. A mode that matches none of the three branches, such
            // as the placeholder, leaves every layout as it was.
            if (DepositeType == "Cash Deposite In Bank" || DepositeType== "Net Banking" || DepositeType == "RTGS")
            {
                TLBANK.Visibility = ViewStates.Visible;
                TLCASH.Visibility = ViewStates.Gone;
                TLCHEQUE.Visibility = ViewStates.Gone;
                TLBANKDETAILS.Visibility = ViewStates.Gone;						 
                AccTr.Visibility = ViewStates.Visible;
                BranchNameTr.Visibility = ViewStates.Visible;
                LoadBanks(prefs);
            }
            else if (DepositeType == "Cash")
            {

                // Removing the handler before adding it keeps repeated Cash selections from
                // stacking duplicate handlers, while the office adapter is rebuilt each time.
                Spinner OfficeSpinner = FindViewById<Spinner>(Resource.Id.OfficeSpinner);
                OfficeSpinner.ItemSelected -= officeItemSelectedHandler;
                OfficeSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(officeItemSelectedHandler);
                var adapter2 = ArrayAdapter.CreateFromResource(this, Resource.Array.office_array, Android.Resource.Layout.SimpleSpinnerItem);
                adapter2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                OfficeSpinner.Adapter = adapter2;

                TLCASH.Visibility = ViewStates.Visible;
                TLBANK.Visibility = ViewStates.Gone;
                TLCHEQUE.Visibility = ViewStates.Gone;
                TLBANKDETAILS.Visibility = ViewStates.Gone;
            }
            else if (DepositeType == "Cheque")
            {
                // Cheque shows both the cheque and bank tables but hides the account and branch
                // rows, and the bank details table stays hidden until a bank is picked.
                LoadBanks(prefs);

                TLCHEQUE.Visibility = ViewStates.Visible;
                TLCASH.Visibility = ViewStates.Gone;
                TLBANK.Visibility = ViewStates.Visible;
                TLBANKDETAILS.Visibility = ViewStates.Gone;
                AccTr.Visibility = ViewStates.Gone;
                BranchNameTr.Visibility = ViewStates.Gone;
                
            }

        }

        // Fetches the agent's banks off the UI thread into BankSpinner.
        private void LoadBanks(ISharedPreferences prefs)
        {
            // Shown on the UI thread; the worker dismisses it after posting the adapter update.
            var progress = ProgressDialog.Show(this, "", "Please wait...", true);
            new Thread(new ThreadStart(() =>
            {
                // The bank list is fetched with the agent id stored in preferences, which is an
                // empty string if none was saved.
                List<string> list = Misc.serviceObject().GetBank(prefs.GetString("AgentId", "")).ToList();
                RunOnUiThread(() =>
                {
                    Spinner BankSpinner = (Spinner)FindViewById(Resource.Id.BankSpinner);
                    var adapter1 = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, list);
                    adapter1.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerItem);
                    BankSpinner.Adapter = adapter1;

                    // The handler is detached before it is attached again, because this method
                    // runs each time a bank-based mode is chosen and each run would otherwise add
                    // another subscription.
                    BankSpinner.ItemSelected -= bankItemSelectedHandler;
                    BankSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(bankItemSelectedHandler);
                });
                progress.Dismiss();
            })).Start();
        }

        /// <summary>
        /// Stores the chosen bank. For any item other than the placeholder, it fetches that bank's
        /// account number and branch name for the agent off the UI thread and then shows the bank
        /// details table. Choosing the placeholder leaves the earlier details on screen.
        /// </summary>
        private void bankItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            Bank = Convert.ToString(spinner.GetItemAtPosition(e.Position));
            if (Bank != "Select Bank")
            {
                ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
                string AgentId = prefs.GetString("AgentId", "");
                var progress = ProgressDialog.Show(this, "", "Please wait...", true);
                new Thread(new ThreadStart(() =>
                {
                    // The Bank field is read when the thread runs, not when the item was tapped.
                    LNBREF.GetBranch objgetbranch = Misc.serviceObject().GetBranchDetails(AgentId, Bank);
                    RunOnUiThread(() =>
                    {
                        TextView Account = FindViewById<TextView>(Resource.Id.Account);
                        TextView BranchName = FindViewById<TextView>(Resource.Id.BranchName);

                        Account.Text = objgetbranch.AccountNumber;
                        BranchName.Text = objgetbranch.BranchName;

                        TableLayout TLBANKDETAILS = FindViewById<TableLayout>(Resource.Id.TLBANKDETAILS);
                        TLBANKDETAILS.Visibility = ViewStates.Visible;
                    });
                    progress.Dismiss();
                })).Start();

            }
        }

        /// <summary>
        /// Only records the office text; the Upload handler compares it with the placeholder.
        /// </summary>
        private void officeItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            Office = Convert.ToString(spinner.GetItemAtPosition(e.Position));
        }

        /// <summary>
        /// Both boxes are rewritten on every call, so a change to either date refreshes both.
        /// </summary>
        private void UpdateDisplay()
        {
            dateDisplay.Text = date.ToString("dd/MM/yyyy");
            chqdateDisplay.Text = date_chq.ToString("dd/MM/yyyy");
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;
            UpdateDisplay();
        }

        private void OnChqDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date_chq = e.Date;
            UpdateDisplay();
        }

        /// <summary>
        /// DatePickerDialog counts months from zero, hence Month - 1; for example March, month 3,
        /// is passed as 2. An unknown id gets null. Activity.ShowDialog keeps the dialog it gets
        /// here and reuses it later, so this runs once per id.
        /// </summary>
        protected override Android.App.Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case DATE_DIALOG_ID:
                    return new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);

            }
            switch (id)
            {
                
                case DATE_DIALOG_ID_CHQ:
                    return new DatePickerDialog(this, OnChqDateSet, date_chq.Year, date_chq.Month - 1, date_chq.Day);

            }
            
            return null;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        /// <summary>
        /// Menu actions are handed to Misc.OnOptionsItemSelected, and the event is always reported
        /// as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            return true;
        }

    }
}
