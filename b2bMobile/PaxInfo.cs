/*
 * Collects passenger details before a flight booking. PaxInfo reads a JSON summary from the
 * "SourceDest" intent extra and builds one PaxNo row per adult, child and infant. It shows these
 * rows in a grid through PaxAdapter. Tapping a row opens a form; saving it validates the names
 * and, for children and infants, an age window. It then writes a "Title, first, last, dob" summary
 * into that row's PAXDETAILS. The Book button checks that every row and the contact fields are
 * filled, posts the passengers to the master-insert and booking services on a background thread,
 * and opens TicketCopy with whatever message results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIVETO;
using Newtonsoft.Json;

namespace b2bMobile
{
    /// <summary>
    /// Binds a list of PaxNo rows to the paxheadsrow layout; it keeps the caller's list reference,
    /// so the activity's later PAXDETAILS updates are what it reads on the next redraw.
    /// </summary>
    public class PaxAdapter : BaseAdapter<PaxNo>
    {
        Context context;
        private Activity _CurrentContext;
        private List<PaxNo> OBJDEAL;
        PaxNo objF = new PaxNo();
        private string DType = "";
        private int i=1;
        private int j=1;
        private int k=1;
        public PaxAdapter(Activity currentContext, List<PaxNo> DealInfo)
        {
            _CurrentContext = currentContext;
            OBJDEAL = DealInfo;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Reuses convertView when Android passes one, otherwise inflates a new row. The hint shows
        /// "&lt;PAXIDEN&gt; Details" until PAXDETAILS is filled. The hidden pctype view carries
        /// PAXIDEN so the grid's click handler can read back which passenger was tapped.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = OBJDEAL[position];
            if (convertView == null)
            {
                convertView = _CurrentContext.LayoutInflater.Inflate(Resource.Layout.paxheadsrow, null);
            }
            TextView txtHead = (TextView)convertView.FindViewById(Resource.Id.ket);
            TextView txtPAXIDEN = (TextView)convertView.FindViewById(Resource.Id.pctype);
            txtHead.Hint = item.PAXIDEN + " Details";
            txtHead.Text = item.PAXDETAILS;
            txtPAXIDEN.Text = item.PAXIDEN;
            txtPAXIDEN.Clickable = false;
            txtPAXIDEN.Visibility = global::Android.Views.ViewStates.Gone;
            return convertView;
            
        }
        /// <summary>
        /// Gives the number of PaxNo rows; the Book handler loops up to this value when collecting
        /// passengers.
        /// </summary>
        public override int Count
        {
            get
            {
                if (OBJDEAL != null)
                    return OBJDEAL.Count;
                return -1;
            }
        }

        /// <summary>
        /// The Book handler casts the grid adapter back to PaxAdapter and reads rows through this
        /// indexer.
        /// </summary>
        public override PaxNo this[int position]
        {
            get
            {
                if (OBJDEAL != null)
                    return OBJDEAL[position];
                return null;
            }
        }
    }

    /// <summary>
    /// Locked to portrait and styled with CustomTheme; not a launcher entry.
    /// </summary>
    [Activity(Label = "PaxInformation", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PaxInfo : Activity
    {
        /// <summary>
        /// Id passed to ShowDialog and matched in OnCreateDialog to build the date picker.
        /// </summary>
        private const int DATE_DIALOG_ID = 0;
        
        /// <summary>
        /// Same etmsg EditText that the tap and save handlers read as the date of birth field.
        /// </summary>
        private EditText dateDisplay;
        private Button pickDate;
        /// <summary>
        /// Currently chosen date; starts as today, seeds the picker, and is written to dateDisplay
        /// by UpdateDisplay.
        /// </summary>
        private DateTime date;
        Button btnpax;
        /// <summary>
        /// Row text view of the most recently tapped grid item; the save handler writes the
        /// passenger summary into it.
        /// </summary>
        TextView ket;
        /// <summary>
        /// PAXIDEN of the tapped row, such as "Child2"; the save handler checks it for "ADULT",
        /// "CHILD" or "INFANT" to pick the age rule.
        /// </summary>
        string PaxType;
        /// <summary>
        /// Form header; while its text contains "Populate", OnBackPressed treats the form as open.
        /// </summary>
        TextView PT;
        GridView gvObject;
        TableLayout PaxLayout;
        TableLayout PaxPrimary;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The ActionBar feature must be requested before SetContentView, because Android
            // rejects window features once content is set.
            RequestWindowFeature(WindowFeatures.ActionBar);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
            SetContentView(Resource.Layout.paxInfo);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));

            PaxNo objReq = new PaxNo();
            // JSON passed by the previous screen; an empty value, or one containing
            // "UNSUCESSFULL", skips setup and shows the paxExp error layout instead.
            string SourceDest = Intent.GetStringExtra("SourceDest");
        string OBTrackId = "";
        string IBTrackId = "";
        string AgentId = "";
        string FType = "";
        string Trip = "";
        string ExceptionMsg = "";
        if (!string.IsNullOrEmpty(SourceDest))
        {
            if (!SourceDest.Contains("UNSUCESSFULL"))
            {
                try
                {
                    // Only the first element is read; an empty list or bad JSON throws and is
                    // caught below, which swaps in the error layout.
                    var Output = JsonConvert.DeserializeObject<List<PaxOutput>>(SourceDest);
                    OBTrackId = Output[0].OBTRACKID;
                    IBTrackId = Output[0].IBTRACKID;
                    AgentId = Output[0].AgentId;
                    FType = Output[0].FTYPE;
                    Trip = Output[0].Trip;
                    int Adult = Output[0].Adult;
                    int Child = Output[0].Child;
                    int Infant = Output[0].Infant;
                    int A = 1;
                    // r numbers rows across all types for PAXCNT, while A restarts at 1 per type.
                    // Example: Adult 2, Child 1, Infant 1 gives Adult1 (1), Adult2 (2), Child1
                    // (3), Infant1 (4).
                    List<PaxNo> objPaxNoArray = new List<PaxNo>();
                    int r = 1;
                    for (int i = 0; i < Adult; i++)
                    {
                        objReq = new PaxNo();
                        objReq.PAXCNT = r;
                        objReq.PAXTYPE = "ADT";
                        objReq.PAXIDEN = "Adult" + A;
                        objPaxNoArray.Add(objReq);
                        A += 1;
                        r += 1;
                    }
                    A = 1;
                    for (int i = 0; i < Child; i++)
                    {
                        objReq = new PaxNo();
                        objReq.PAXCNT = r;
                        objReq.PAXTYPE = "CHD";
                        objReq.PAXIDEN = "Child" + A;
                        objPaxNoArray.Add(objReq);
                        A += 1;
                        r += 1;
                    }
                    A = 1;
                    for (int i = 0; i < Infant; i++)
                    {
                        objReq = new PaxNo();
                        objReq.PAXCNT = r;
                        objReq.PAXTYPE = "INF";
                        objReq.PAXIDEN = "Infant" + A;
                        objPaxNoArray.Add(objReq);
                        A += 1;
                        r += 1;
                    }
                    gvObject = FindViewById<GridView>(Resource.Id.gvObject);
                    // The same objPaxNoArray instance is later updated by the save handler, so the
                    // adapter sees the new PAXDETAILS without being rebuilt.
                    gvObject.Adapter = new PaxAdapter(this, objPaxNoArray);
                    PaxLayout = FindViewById<TableLayout>(Resource.Id.paxinfolayout);
                    PaxPrimary = FindViewById<TableLayout>(Resource.Id.paxprimary);
                    // The detail form stays hidden until a grid row is tapped.
                    PaxLayout.Visibility = global::Android.Views.ViewStates.Gone;
                    Button pkSave = FindViewById<Button>(Resource.Id.pkSave);
                    // Opening a row reads PaxType from the hidden pctype view, shows the form and
                    // hides the grid and primary section. Setting the header to "Populate …" also
                    // lets the back button close the form.
                    gvObject.ItemClick += (object sender, Android.Widget.AdapterView.ItemClickEventArgs args) =>
                    {
                        PaxLayout.Visibility = global::Android.Views.ViewStates.Visible;

                        View v = args.View;
                        ket = v.FindViewById<TextView>(Resource.Id.ket);
                        TextView txt = v.FindViewById<TextView>(Resource.Id.pctype);
                        PT = FindViewById<TextView>(Resource.Id.paxtype);
                        PaxType = txt.Text;


                        PT.Text = "Populate " + PaxType + " Details";
                        EditText EDate = FindViewById<EditText>(Resource.Id.etmsg);

                        // etmsg is also dateDisplay, so this clears the date UpdateDisplay wrote;
                        // children and infants must then pick a date before the required-field
                        // check passes.
                        EDate.Text = "";

                        gvObject.Visibility = global::Android.Views.ViewStates.Gone;
                        PaxPrimary.Visibility = global::Android.Views.ViewStates.Gone;
                    };


                    Spinner spinner = FindViewById<Spinner>(Resource.Id.spinTitle);
                    // The selected title is kept in the Title field and prefixed to the saved
                    // summary.
                    spinner.ItemSelected += new EventHandler<Android.Widget.AdapterView.ItemSelectedEventArgs>(ItemSelectedHandler);

                    var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.paxtitle, Android.Resource.Layout.SimpleSpinnerItem);
                    adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                    spinner.Adapter = adapter;
               btnpax = FindViewById<Button>(Resource.Id.savepax);
               Button btncancel = FindViewById<Button>(Resource.Id.btncancelpax);


                dateDisplay = FindViewById<EditText>(Resource.Id.etmsg);
                pickDate = FindViewById<Button>(Resource.Id.pickDate);
                TextView AgeMsg = FindViewById<TextView>(Resource.Id.agemsg);
                AgeMsg.Visibility = global::Android.Views.ViewStates.Gone;
                AgeMsg.Text = "";
                // Starting at today, UpdateDisplay writes the date as dd/MM/yyyy, the format the
                // age checks later split on '/'.
                date = DateTime.Today;
                UpdateDisplay();

                pickDate.Click += delegate {
                    ShowDialog(DATE_DIALOG_ID);
                };



                // Cancel returns to the grid and clears PT so a later back press leaves the
                // activity; typed names are left in the fields.
                btncancel.Click += new EventHandler((sender, e) =>
                {

                    gvObject.Visibility = global::Android.Views.ViewStates.Visible;
                    PaxPrimary.Visibility = global::Android.Views.ViewStates.Visible;
                    PaxLayout.Visibility = global::Android.Views.ViewStates.Gone;

                    PT.Text = "";
                    AgeMsg.Text="";
                });



                // Save checks run in order: first name, last name, then date of birth for anyone
                // whose PaxType lacks "ADULT". The first failure shows a dialog and stops.
                btnpax.Click += new EventHandler((sender, e) =>
                    {
                        AgeMsg.Text = "";
                        EditText fname = FindViewById<EditText>(Resource.Id.fname);
                        EditText lname = FindViewById<EditText>(Resource.Id.lname);
                        EditText dob = FindViewById<EditText>(Resource.Id.etmsg);
                        if (this.validation(fname, fname.Text, "Please enter first name"))
                        {
                            return;
                        }

                        if (this.validation(lname, lname.Text, "Please enter last name"))
                        {
                            return;
                        }

                        if (!PaxType.ToUpper().Contains("ADULT"))
                        {
                            if (this.validation(dob, dob.Text, "Please select age from date picker"))
                            {
                                return;
                            }
                        }

                        // AgeVal starts false; adults are accepted outright and child or infant
                        // rows get it from their age window below.
                        bool AgeVal = false;
                        if (PaxType.ToUpper().Contains("ADULT"))
                        {
                            AgeVal = true;
                        }

                        // The dd/MM/yyyy text is reordered to yyyy-MM-dd for parsing. Adding the
                        // elapsed span to DateTime.MinValue means Year-1, Month-1 and Day-1 give
                        // whole years, months and days lived. A future date maps to MaxValue,
                        // whose year fails every bound. months counts calendar-month steps only,
                        // ignoring the day.
                        if (PaxType.ToUpper().Contains("CHILD"))
                        {
                            DateTime dtdob = DateTime.Parse(dob.Text.Split('/')[2] + "-" + dob.Text.Split('/')[1] + "-" + dob.Text.Split('/')[0]);
                            DateTime todate = DateTime.Now;
                            TimeSpan difference = todate.Subtract(dtdob);
                            DateTime age = difference.Ticks < 0 ? DateTime.MaxValue : DateTime.MinValue + difference;

                            DateTime dob1 = DateTime.Parse(dob.Text.Split('/')[2] + "-" + dob.Text.Split('/')[1] + "-" + dob.Text.Split('/')[0]);
                            DateTime curdate = DateTime.Now;

                            int months = (curdate.Month + curdate.Year * 12) - (dob1.Month + dob1.Year * 12);
                            int ageyears = age.Year - 1;
                            int agemonths = age.Month - 1;
                            int ageday = age.Day - 1;
                            // A child needs at least 24 calendar months and at most exactly 12
                            // years. Example: 12 years 0 months 0 days passes, 12 years 0 months 1
                            // day fails, and 1 year with months 20 fails.
                            if (ageyears <= 12 && months >= 24)
                            {
                                if (ageyears == 12 && agemonths > 0)
                                {
                                    AgeVal = false;
                                }
                                else if (ageyears == 12 && agemonths == 0 && ageday > 0)
                                {
                                    AgeVal = false;
                                }
                                else
                                {
                                    AgeVal = true;
                                }
                            }
                            else
                            {
                                AgeVal = false;
                            }

                        }
                        // Same age arithmetic as the child branch, with a two-year ceiling and no
                        // minimum age.
                        if (PaxType.ToUpper().Contains("INFANT"))
                        {
                            DateTime dtdob = DateTime.Parse(dob.Text.Split('/')[2] + "-" + dob.Text.Split('/')[1] + "-" + dob.Text.Split('/')[0]);
                            DateTime todate = DateTime.Now;
                            TimeSpan difference = todate.Subtract(dtdob);
                            DateTime age = difference.Ticks < 0 ? DateTime.MaxValue : DateTime.MinValue + difference;
                            
                            DateTime dob1 = DateTime.Parse(dob.Text.Split('/')[2] + "-" + dob.Text.Split('/')[1] + "-" + dob.Text.Split('/')[0]);
                            DateTime curdate = DateTime.Now;

                            int months = (curdate.Month + curdate.Year * 12) - (dob1.Month + dob1.Year * 12);
                            int ageyears = age.Year-1;
                            int agemonths = age.Month-1;
                            int ageday = age.Day-1;
                            // An infant passes up to exactly 2 years 0 months 0 days. months >= 0
                            // rejects a birth month later than the current one. Example: 2 years 0
                            // months 3 days fails.
                            if (ageyears <= 2 && months >= 0)
                            {
                                if (ageyears == 2 && agemonths > 0)
                                {
                                    AgeVal = false;
                                }
                                else if (ageyears == 2 && agemonths == 0 && ageday > 0)
                                {
                                    AgeVal = false;
                                }
                                else
                                {
                                    AgeVal = true;
                                }
                            }
                            else
                            {
                                AgeVal = false;
                            }

                        }
                        // Adults never reach this with AgeVal false, so the non-infant message
                        // covers children.
                        if (AgeVal == false)
                        {
                            AgeMsg.Visibility = global::Android.Views.ViewStates.Visible;
                            if (PaxType.ToUpper().Contains("INFANT"))
                            {
                                AgeMsg.Text = "Enter a valid DOB for infant";
                            }
                            else
                            {
                                AgeMsg.Text = "Enter a valid DOB for Child";
                            }
                            return;
                        }

                        gvObject.Visibility = global::Android.Views.ViewStates.Visible;
                        PaxPrimary.Visibility = global::Android.Views.ViewStates.Visible;
                        PaxLayout.Visibility = global::Android.Views.ViewStates.Gone;
                        string fulldate = "";

                        // An empty date of birth, possible only for adults, is stored as "N/A";
                        // the Book handler turns that back into an empty AGE.
                        if (dob.Text.Trim() == "")
                        {
                            fulldate = Title + ", " + fname.Text + ", " + lname.Text + ", " + "N/A";
                        }
                        else
                        {
                            fulldate = Title + ", " + fname.Text + ", " + lname.Text + ", " + dob.Text;
                        }

                        // The summary joins title, first name, last name and date with ", ". The
                        // Book handler splits on ", " and reads parts 0 to 3, so those parts must
                        // not themselves contain ", ".
                        ket.Text = fulldate;
                        // Writes into the list the adapter holds, matched by PAXIDEN, so the row
                        // keeps the details on later redraws; ket updates the visible row now.
                        objPaxNoArray.Find(p => p.PAXIDEN == PaxType).PAXDETAILS = fulldate;
                        PT.Text = "";
                        fname.Text = "";
                        lname.Text = "";
                        dob.Text = "";
                        // Resets the form and the title spinner so the next passenger starts
                        // blank.
                        spinner.SetSelection(0);
                    });
                        }
                    catch (Exception)
                        {
                            // Any setup failure replaces the screen with paxExp and sets
                            // ExceptionMsg, which keeps the Book wiring below from running.
                            ExceptionMsg = "We are unable to process your booking at the moment.please try again, sorry for inconvenience.";
                            SetContentView(Resource.Layout.paxExp);
                            TextView txt = FindViewById<TextView>(Resource.Id.txtmsg);
                            txt.Text = ExceptionMsg;
                        }
                    // The Book button only exists in the normal layout, so it is wired only when
                    // setup did not fail.
                    if (ExceptionMsg == "")
                    {
                        Button btnBook = FindViewById<Button>(Resource.Id.Button01);

                        try
                        {
                            // Every grid row must carry PAXDETAILS; the first empty one shows a
                            // dialog naming that passenger and stops the booking.
                            btnBook.Click += (object sender, System.EventArgs e) =>
                            {
                                int count = gvObject.Adapter.Count;
                                PaxInformation objInfo = new PaxInformation();
                                List<PaxInformation> objInfoList = new List<PaxInformation>();
                                EditText EMAIL = FindViewById<EditText>(Resource.Id.etmailid);
                                EditText Mobile = FindViewById<EditText>(Resource.Id.etphone);
                                for (int r = 0; r < count; r++)
                                {
                                    PaxNo pax = ((PaxAdapter)gvObject.Adapter)[r];
                                    if (string.IsNullOrEmpty(pax.PAXDETAILS))
                                    {
                                        Utility.CustomDialogFragment d = new Utility.CustomDialogFragment();
                                        var trans = FragmentManager.BeginTransaction();
                                        d.Arguments = new Bundle();
                                        d.Arguments.PutString("msg", "Please select " + pax.PAXIDEN + " information");
                                        trans.Commit();
                                        d.Show(FragmentManager, "dialog");

                                        return;
                                    }

                                    // Splitting the saved summary yields title, first name, last
                                    // name and date, in that order.
                                    string[] TypeGetInfo = pax.PAXDETAILS.Split(new[] { ", " }, StringSplitOptions.None);
                                    if (TypeGetInfo[3].Trim() != "N/A")
                                    {
                                        objInfo = new PaxInformation
                                        {
                                            TITLE = TypeGetInfo[0],
                                            FNAME = TypeGetInfo[1],
                                            LNAME = TypeGetInfo[2],
                                            AGE = TypeGetInfo[3],
                                            PAXTYPE = pax.PAXIDEN.Substring(0,pax.PAXIDEN.Length-1)
                                        };
                                    }
                                    else
                                    { 
                                        objInfo = new PaxInformation
                                        {
                                            TITLE = TypeGetInfo[0],
                                            FNAME = TypeGetInfo[1],
                                            LNAME = TypeGetInfo[2],
                                            AGE = "",
                                            PAXTYPE = pax.PAXIDEN.Substring(0, pax.PAXIDEN.Length - 1)
                                        };
                                    }
                                    objInfoList.Add(objInfo);
                                }
                                // Email and mobile are checked only after every passenger row is
                                // complete. The email must be non-empty and match Android's
                                // built-in address pattern.
                                if (this.validation(EMAIL, EMAIL.Text, "Please enter email id"))
                                {
                                    return;
                                }

                                if (!Android.Util.Patterns.EmailAddress.Matcher(EMAIL.Text).Matches())
                                {
                                    Utility.CustomDialogFragment d = new Utility.CustomDialogFragment();
                                    var trans = FragmentManager.BeginTransaction();
                                    d.Arguments = new Bundle();
                                    d.Arguments.PutString("msg", "Please email Id seems to be incorrect.");
                                    trans.Commit();
                                    d.Show(FragmentManager, "dialog");

                                    return;
                                }
                                if (this.validation(Mobile, Mobile.Text, "Please enter mobile no"))
                                {
                                    return;
                                }
                                // JSON of the collected PaxInformation list, sent as the first
                                // argument to the master-insert call.
                                var output = JsonConvert.SerializeObject(objInfoList);
                                string BookingResponse = "";
                                string InsertPax = "";

                                // The spinner dialog is shown on the UI thread before the
                                // background work begins and is dismissed once TicketCopy has been
                                // started.
                                global::Android.App.ProgressDialog progress = global::Android.App.ProgressDialog.Show(this, "", "Please wait...", true);
                                progress.SetProgressStyle(global::Android.App.ProgressDialogStyle.Spinner);
                                progress.Indeterminate = true;
                                System.Threading.ThreadStart childref = new System.Threading.ThreadStart(() =>
                                    {
                                        try
                                        {
                                            // A Trip of "D", in any case, takes the domestic path,
                                            // which passes both outbound and inbound track ids.
                                            // Any other value books internationally with the
                                            // outbound id only. Booking is called only when the
                                            // insert returns exactly the success text compared
                                            // here.
                                            if (Trip.ToUpper() == "D")
                                            {

                                                InsertPax = Misc.serviceObject().MaterInsertDomestic(output, OBTrackId, IBTrackId, AgentId, FType, EMAIL.Text, Mobile.Text);
                                                if (InsertPax == "MASTER ENTRY SUCESSFULL" && InsertPax != "")
                                                {
                                                    BookingResponse = Misc.serviceObject().DomesticBooking(OBTrackId, IBTrackId, AgentId, FType);
                                                }
                                                else
                                                {
                                                    BookingResponse = "Unable to process your booking request. Please try again";
                                                }
                                            

                                            }
                                            else
                                            {
                                                InsertPax = Misc.serviceObject().MaterInsertInternational(output, OBTrackId, AgentId, FType, EMAIL.Text, Mobile.Text);
                                                if (InsertPax == "MASTER ENTRY SUCESSFULL" && InsertPax != "")
                                                {
                                                    BookingResponse = Misc.serviceObject().InternationalBooking(OBTrackId, AgentId, FType);
                                                }
                                                else
                                                {
                                                    BookingResponse = "Unable to process your booking request. Please try again";
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Once the insert may already have run, any failure
                                            // gives a message that tells the user to call rather
                                            // than retry.
                                            BookingResponse = "Your booking may be confirm.Instead of trying again, please contact our call centre to avoid any inconvenience.";
                                        }

                                        // TicketCopy is always opened, carrying either the booking
                                        // service's reply or one of the fallback messages.
                                        Intent i = new Intent(this, typeof(Flight.TicketCopy));
                                        i.PutExtra("BookingResponse", BookingResponse);
                                        this.StartActivity(i);
                                        progress.Dismiss();
                                    });

                                new System.Threading.Thread(childref).Start();

                            };
                        }
                        catch (Exception)
                        {
                            // Covers only attaching the click handler; exceptions inside the
                            // handler are not caught here.
                            ExceptionMsg = "Your booking may be confirm.Instead of trying again, please contact our call centre to avoid any inconvenience.";
                            SetContentView(Resource.Layout.paxExp);
                            TextView txt = FindViewById<TextView>(Resource.Id.txtmsg);
                            txt.Text = ExceptionMsg;
                        }
                    }
            }
            else
            {
                // Reached when SourceDest contains "UNSUCESSFULL".
                SetContentView(Resource.Layout.paxExp);
                TextView txt = FindViewById<TextView>(Resource.Id.txtmsg);
                txt.Text = "We are unable to process your booking at the moment.please try again, sorry for inconvenience.";
                return;
            }
        }
        else
        {
            // Reached when no SourceDest extra was passed or it was empty.
            SetContentView(Resource.Layout.paxExp);
            TextView txt = FindViewById<TextView>(Resource.Id.txtmsg);
            txt.Text = "We are unable to process your booking at the moment.please try again, sorry for inconvenience.";
        }


        }

        /// <summary>
        /// DatePickerDialog counts months from 0, hence Month - 1; any other id yields no dialog.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case DATE_DIALOG_ID:
                    return new DatePickerDialog(this, OnDateSet,
                                                date.Year, date.Month - 1, date.Day);
            }
            return null;
        }

        /// <summary>
        /// The dd/MM/yyyy format here is the one the child and infant age checks split on '/'.
        /// </summary>
        private void UpdateDisplay()
        {
            dateDisplay.Text = date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Stores the picked date and rewrites the etmsg field.
        /// </summary>
        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {

            date = e.Date;
            UpdateDisplay();
        }


        /// <summary>
        /// While the detail form is open (PT holds "Populate …"), back closes the form and shows
        /// the grid again. PT is null until a row has been tapped, so back then leaves the
        /// activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (PT != null)
            {
                if (PT.Text.ToUpper().Contains("POPULATE"))
                {
                    gvObject.Visibility = global::Android.Views.ViewStates.Visible;
                    PaxPrimary.Visibility = global::Android.Views.ViewStates.Visible;
                    PaxLayout.Visibility = global::Android.Views.ViewStates.Gone;
                    PT.Text = "";
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            else
            {
                base.OnBackPressed();
            }

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Menu actions are handled by Misc; returning true marks every item as handled.
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            return true;
        }

        /// <summary>
        /// Text of the last title chosen in the spinner; starts empty until a selection event
        /// arrives.
        /// </summary>
        string Title = "";
        private void ItemSelectedHandler(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            Title = Convert.ToString(spinner.GetItemAtPosition(e.Position));

        }

        /// <summary>
        /// Returns true when the input is empty, after showing a dialog with Message. Callers treat
        /// true as "stop", so a true result means the check failed.
        /// </summary>
        private bool validation(EditText ET, string inputstring, string Message)
        {
            bool b = false;
            if (Android.Text.TextUtils.IsEmpty(inputstring))
            {
                Utility.CustomDialogFragment d = new Utility.CustomDialogFragment();
                var trans = FragmentManager.BeginTransaction();
                d.Arguments = new Bundle();
                d.Arguments.PutString("msg", Message);
                trans.Commit();
                d.Show(FragmentManager, "dialog");

                b = true;
            }

            return b;
            
        }
    }
}
