/*
 * Builds a flight search form in which the user picks origin and destination cities, travel dates,
 * passenger counts, an optional airline and a fare type, then launches a results screen. OnCreate
 * wires every handler as a lambda that captures shared local state: the date strings, the trip
 * type, the fare type and the isDept flag, which says whether a pick fills the departure or the
 * arrival side. The city picker, airline picker and calendar are overlays shown by hiding the main
 * form (TableRow01Q). While an overlay is open, _strBackbutton is non-empty, and OnBackPressed
 * uses that flag. The search handler reads the form, builds a slash-separated query and starts
 * roundTripFlight or FlightList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using com.alliance.calendar;

namespace b2bMobile.Flight
{
    /// <summary>
    /// Uses the custom theme and is not the launcher, so it only opens when another activity starts
    /// it.
    /// </summary>
    [Activity(Label = "Search Flight", MainLauncher = false, Theme = "@style/CustomTheme")]
    public class FlightSelected : Activity
    {
        /// <summary>
        /// Assigned in OnCreate. The arrival branch of the calendar handler also uses it, so it is
        /// kept as a field.
        /// </summary>
        CustomCalendar CalendarControl;

        public static event System.EventHandler _showHideCalendar;
        /// <summary>
        /// Back presses are ignored while an overlay (calendar, city or airline picker) has set
        /// _strBackbutton. The flag is cleared when the overlay closes through a selection or a
        /// close icon.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_strBackbutton == "")
            {
                base.OnBackPressed();
            }
        }
        /// <summary>
        /// Holds "back" while an overlay is showing and "" while the main form is showing.
        /// </summary>
        string _strBackbutton = "";

        void FlightSelected__showHideCalendar(object sender, EventArgs e)
        {
            TextView tv = (TextView)sender;
            Toast.MakeText(this, tv.Id.ToString(), ToastLength.Long);
        }
        /// <summary>
        /// Each entry has the form Name(CODE),COUNTRY. setStrText relies on the parentheses and
        /// jType relies on the part after the comma, so new entries must keep this shape.
        /// </summary>
        public String[] cityData = new String[] { "Bombay(BOM),IN", "Chennai(MAA),IN", "Delhi(DEL),IN", "Goa(GOI),IN", "Kolkata(CCU),IN", "Banglore(BLR),IN", "Ahmadabaad(AMD),IN", "Luckhnow(LKO),IN" };
        /// <summary>
        /// Each entry has the form Name(XX). The search handler takes the two characters after '('
        /// as the airline code.
        /// </summary>
        public String[] AirlineData = new String[8] { "SpiceJet(SG)", "Indigo(6E)", "Goair(G8)", "AirIndia(AI)", "JetAirways(9W)", "JetConnect(S2)", "AirVentura(VA)", "AirCosta(LB)" };
        List<CustomCalendarData> customData = new List<CustomCalendarData>();
        protected override void OnCreate(Bundle bundle)
        {
            // The action bar feature is requested before SetContentView, because Android only
            // honours window features requested before content is set.
            base.OnCreate(bundle);

            this.RequestWindowFeature(WindowFeatures.ActionBar);

            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));

            SetContentView(Resource.Layout.FlightSelected);

            var listViewcircleAirline = FindViewById<ListView>(Resource.Id.circleAirline);
            var etcircleAirline = FindViewById<EditText>(Resource.Id.etcircleAirline);
            var txtId565Airline = FindViewById<TextView>(Resource.Id.txtId565Airline);

            var tblAutoComplete = FindViewById<TableLayout>(Resource.Id.tblAutoComplete);
            var tblAutoCompleteAirline = FindViewById<TableLayout>(Resource.Id.tblAutoCompleteAirline);
            var chkallairline = FindViewById<CheckBox>(Resource.Id.chkallairline);
            chkallairline.Checked = true;

            ListView listViewcircle = FindViewById<ListView>(Resource.Id.circle);
            var etcircle = FindViewById<EditText>(Resource.Id.etcircle);

            var txtTo = FindViewById<TextView>(Resource.Id.txtTo);
            var txtCal = FindViewById<TextView>(Resource.Id.txtCal);
            var tvToCity = FindViewById<TextView>(Resource.Id.tvToCity);
            var tvFromCity = FindViewById<TextView>(Resource.Id.tvFromCity);

            TableRow TableRow01D = FindViewById<TableRow>(Resource.Id.TableRow01D);
            TableRow TableRow01A = FindViewById<TableRow>(Resource.Id.TableRow01A);

            var txtArrDayMonth = FindViewById<TextView>(Resource.Id.txtArrDayMonth);

            var txtarrdate = FindViewById<TextView>(Resource.Id.txtarrdate);

            var btnSearch = FindViewById<TextView>(Resource.Id.btnSearch);
            var txtId565 = FindViewById<TextView>(Resource.Id.txtId565);
            var TableRow01Q = FindViewById<TableLayout>(Resource.Id.TableRow01Q);

            var TableRow02Q = FindViewById<RelativeLayout>(Resource.Id.TableRow02Q);

            LinearLayout TableLayouCalnderDept = FindViewById<LinearLayout>(Resource.Id.TableLayouCalnderDept);
            var tvForm = FindViewById<TextView>(Resource.Id.txtId565);
            var txtDepDayMonth = FindViewById<TextView>(Resource.Id.txtDepDayMonth);

            // Shared by the calendar handler and the city list. When true, a date or city pick
            // updates the departure side; when false, it updates the arrival side.
            bool isDept = true;
            TableRow tblrw1 = FindViewById<TableRow>(Resource.Id.TableRow01D);
            TableRow tblrw2 = FindViewById<TableRow>(Resource.Id.TableRow01A);
            // The city picker and calendar overlays start hidden, so the main form is the first
            // thing shown.
            TableRow02Q.Visibility = ViewStates.Gone;
            TableLayouCalnderDept.Visibility = ViewStates.Gone;

            var TableLayout01 = FindViewById<TableLayout>(Resource.Id.TableLayout01);

            var TableLayout02 = FindViewById<TableLayout>(Resource.Id.TableLayout02);

            var TableLayout03 = FindViewById<TableLayout>(Resource.Id.TableLayout03);

            var RTMSG = FindViewById<TableLayout>(Resource.Id.RecMSG);

            // The one-way message is hidden at first because the trip type starts as return ("R").
            RTMSG.Visibility = ViewStates.Gone;

            // One handler serves both date rows. It shows the calendar in place of the form and
            // records which date is being edited.
            EventHandler calender = delegate(object objc, EventArgs esetcal)
            {
                TableLayouCalnderDept.Visibility = ViewStates.Visible;
                TableRow01Q.Visibility = ViewStates.Gone;
                _strBackbutton = "back";

                Object o = objc;

                // Tells the two rows apart by searching the sender's string form for the departure
                // row's id name. Any other sender is treated as the arrival row.
                if (o.ToString().IndexOf("TableRow01D") > 0)
                {
                    isDept = true;
                    ActionBar.Title = "Departure Date";
                }
                else
                {
                    isDept = false;
                    CalendarControl.CustomDataAdapter = customData;
                    ActionBar.Title = "Arrival Date";
                }
            };

            tblrw1.Click += calender;
            tblrw2.Click += calender;

            // Returns true when d1 is on or before d2. For example, d1 on day 5 and d2 on day 5
            // gives true; d1 on day 6 and d2 on day 5 gives false.
            Func<DateTime, DateTime, bool> compareDate = (d1, d2) =>
            {

                if (d1 > d2 == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            };

            Func<DateTime, string> setjDay = (d) =>
            {

                return d.Day.ToString();
            };


            // Splits the "y" (year-month) format of the date on the space. It keeps the first
            // three letters of piece 0 and puts piece 1 on a new line below. Under a
            // month-then-year culture, "September" followed by the year becomes "Sep" above the
            // year. Substring(0, 3) throws if piece 0 is shorter than three characters.
            Func<DateTime, string> SetMonth = (d) =>
            {
                return clsCommon.commonSplit(d.ToString("y"), ' ', 0).Substring(0, 3) + Environment.NewLine + clsCommon.commonSplit(d.ToString("y"), ' ', 1);

            };
            // "R" means return and "O" means one way. This value goes into the query and decides
            // which results screen opens.
            String _strTrip = "R";
            var rdOneway = FindViewById<TextView>(Resource.Id.tvOneway);
            var rdReturn1 = FindViewById<TextView>(Resource.Id.tvReturn);
             var TableLayoutArrDate = FindViewById<TableLayout>(Resource.Id.TableLayoutArrDate);
              var TableLayoutsep = FindViewById<TableRow>(Resource.Id.TableLayoutsep);
              var TableLayoutArrDate1 = FindViewById<TableLayout>(Resource.Id.TableLayoutArrDate1);

              rdOneway.Click += ((ow, senow) =>
              {
                  // Choosing one way hides the arrival date and shows the message row. _strArrDate
                  // still keeps its last value and is still sent in the query.
                  _strTrip = "O";
                  
                 
                  TableLayoutArrDate.Visibility = ViewStates.Gone;
                  RTMSG.Visibility = ViewStates.Visible;

                  TableLayoutsep.SetGravity(GravityFlags.Center);
              });
              rdReturn1.Click += ((ow, senow) =>
              {
                  _strTrip = "R";
                  RTMSG.Visibility = ViewStates.Gone;
                  TableLayoutArrDate.Visibility = ViewStates.Visible;
                  TableLayoutsep.SetGravity(GravityFlags.Center);
                  TableLayoutArrDate1.Visibility = ViewStates.Visible;
              });

            // Both dates start as today, kept as dd-MM-yyyy strings that are later placed into the
            // query.
            txtCal.Text = DateTime.Now.Day.ToString();
            String _strDeptDate = DateTime.Now.ToString("dd-MM-yyyy");
            String _strArrDate = DateTime.Now.ToString("dd-MM-yyyy");

            txtarrdate.Text = DateTime.Now.Day.ToString();

            txtDepDayMonth.Text = clsCommon.commonSplit(DateTime.Now.ToString("y"), ' ', 0).Substring(0, 3) + Environment.NewLine + clsCommon.commonSplit(DateTime.Now.ToString("y"), ' ', 1);
            txtArrDayMonth.Text = clsCommon.commonSplit(DateTime.Now.ToString("y"), ' ', 0).Substring(0, 3) + Environment.NewLine + clsCommon.commonSplit(DateTime.Now.ToString("y"), ' ', 1);


            CalendarControl = FindViewById<CustomCalendar>(Resource.Id.CustomCalendar);
            CalendarControl.NextButtonText = "Next";
            CalendarControl.PreviousButtonText = "Prev";
            CalendarControl.ShowFromDate = new DateTime();
            // Rebuilds the dd-MM-yyyy departure string as yyyy-MM-dd before parsing. For example,
            // "07-03-2025" becomes "2025-03-07", so the parse does not depend on day/month order.
            CalendarControl.ShowFromDate = DateTime.Parse(clsCommon.commonSplit(_strDeptDate, '-', 2) + "-" + clsCommon.commonSplit(_strDeptDate, '-', 1) + "-" + clsCommon.commonSplit(_strDeptDate, '-', 0));
            CalendarControl.OnCalendarSelectedDate += delegate(object sendercal,
                CalendarDateSelectionEventArgs ecal)
            {
                if (isDept)
                {
                    // A departure before today fails compareDate and is ignored. The calendar
                    // still closes below, and the previous dates stay.
                    if (compareDate(DateTime.Now.Date, ecal.SelectedDate.Date) == true)
                    {
                        txtCal.Text = setjDay(ecal.SelectedDate.Date);
                        _strDeptDate = ecal.SelectedDate.ToString("dd-MM-yyyy");
                        
                        txtDepDayMonth.Text = SetMonth(ecal.SelectedDate.Date);
                        // Picking a departure also moves the arrival to the next day. For example,
                        // a departure on the 10th sets the arrival to the 11th, so a return date
                        // never stays earlier than the new departure.
                        txtarrdate.Text = setjDay(ecal.SelectedDate.Date.AddDays(1));

                        txtArrDayMonth.Text = SetMonth(ecal.SelectedDate.Date.AddDays(1));
                        _strArrDate = ecal.SelectedDate.Date.AddDays(1).ToString("dd-MM-yyyy");
                    }
                }
                else
                {
                    // An arrival earlier than the stored departure is ignored. A same-day arrival
                    // is accepted, because compareDate allows equal dates.
                    if (compareDate(clsCommon.convertDate(_strDeptDate), ecal.SelectedDate) == true)
                    {
                        txtarrdate.Text = setjDay(ecal.SelectedDate.Date);
                        _strArrDate = ecal.SelectedDate.ToString("dd-MM-yyyy");
                        txtArrDayMonth.Text = SetMonth(ecal.SelectedDate.Date);
                    }
                }

                // This runs whether or not the date was accepted, so any tap on the calendar
                // returns to the search form.
                _strBackbutton = "";
                TableLayouCalnderDept.Visibility = ViewStates.Gone;
                TableRow01Q.Visibility = ViewStates.Visible;
                ActionBar.Title = "Search Flight";
            };

            var adultplus = FindViewById<TextView>(Resource.Id.adultplus);
            var childplus = FindViewById<TextView>(Resource.Id.childplus);
            var tvAdultNo = FindViewById<TextView>(Resource.Id.tvAdultNo);
            var childgdsplus = FindViewById<TextView>(Resource.Id.childgdsplus);

            var tvchildCount = FindViewById<TextView>(Resource.Id.tvchildCount);
            var childgdsminus = FindViewById<TextView>(Resource.Id.childgdsminus);
            var infantplus = FindViewById<TextView>(Resource.Id.infantplus);

            var tvInfantCount = FindViewById<TextView>(Resource.Id.tvInfantCount);
            var infantminus = FindViewById<TextView>(Resource.Id.infantminus);

             adultplus.Click += ((owai,
                                senowai) =>
            {
                {
                    // The adult counter has no minus button here. Its text is also parsed as a
                    // number by the infant handler.
                    tvAdultNo.Text = clsCommon.commonAdd(tvAdultNo.Text);
                }
            });
             childplus.Click += ((owa,
                                 senowa) =>
             {
                 {
                     tvAdultNo.Text = clsCommon.commonChildAdd(tvAdultNo.Text,7);
                 }
             });


            childgdsplus.Click += ((owc, senowc) =>
            {
                // The children counter passes 7 as the second argument to commonChildAdd.
                tvchildCount.Text = clsCommon.commonChildAdd(tvchildCount.Text,7);
            });

            childgdsminus.Click += ((owcd, senowcd) =>
            {
                {
                    tvchildCount.Text = clsCommon.commonChildSub(tvchildCount.Text);
                }
            });

            infantplus.Click += ((owii,
                                senowii) =>
            {
                {
                    // Here the second argument is the current adult count. int.Parse throws if
                    // that text is not numeric.
                    tvInfantCount.Text = clsCommon.commonChildAdd(tvInfantCount.Text,int.Parse(tvAdultNo.Text));
                }
            });
            infantminus.Click += ((owid,
                                senowid) =>
            {
                {
                    tvInfantCount.Text = clsCommon.commonChildSub(tvInfantCount.Text);
                }
            });


            ImageView tvACClose = FindViewById<ImageView>(Resource.Id.tvACClose);
            ImageView tvACCloseAirline = FindViewById<ImageView>(Resource.Id.tvACCloseAirline);

            // Opens the city picker for the departure side. The full city list is loaded again
            // each time, so an earlier filter does not carry over.
            TableLayout01.Click += delegate(object sender, EventArgs e)
            {
                {
                    isDept = true;
                    _strBackbutton = "back";
                    ActionBar.Title = "Departure Location";
                    TableRow01Q.Visibility = ViewStates.Gone;
                    TableRow02Q.Visibility = ViewStates.Visible;
                    tblAutoComplete.Visibility = ViewStates.Visible;
                    tblAutoCompleteAirline.Visibility = ViewStates.Gone;
                    tvACClose.Visibility = ViewStates.Visible;
                    tvACCloseAirline.Visibility = ViewStates.Gone;
                    listViewcircle.FastScrollEnabled = true;
                    etcircle.Clickable = true;
                    // SaveEnabled is turned off, so Android does not restore the list's saved view
                    // state.
                    listViewcircle.SaveEnabled = false;

                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.SimpleListItem1, cityData);
                    listViewcircle.Adapter = (IListAdapter)adapter;
                }
            };

            // Same as the departure picker, except that isDept is set to false so the chosen city
            // fills the destination.
            TableLayout02.Click += delegate
            {
                {
                    isDept = false;
                    _strBackbutton = "back";
                    ActionBar.Title = "Arrival Location";
                    TableRow01Q.Visibility = ViewStates.Gone;
                    TableRow02Q.Visibility = ViewStates.Visible;
                    tblAutoComplete.Visibility = ViewStates.Visible;
                    tblAutoCompleteAirline.Visibility = ViewStates.Gone;

                    tvACClose.Visibility = ViewStates.Visible;
                    tvACCloseAirline.Visibility = ViewStates.Gone;

                    listViewcircle.FastScrollEnabled = true;
                    etcircle.Clickable = true;
                    listViewcircle.SaveEnabled = false;

                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.SimpleListItem1, cityData);
                    listViewcircle.Adapter = (IListAdapter)adapter;
                }

            };


            // Opening the airline picker unchecks "all airlines", so a picked airline is later
            // turned into a code in the query.
            txtId565Airline.Click += delegate
            {
                {
                    _strBackbutton = "back";
                    ActionBar.Title = "Airline";
                    chkallairline.Checked = false;
                    TableRow01Q.Visibility = ViewStates.Gone;
                    TableRow02Q.Visibility = ViewStates.Visible;
                    tblAutoComplete.Visibility = ViewStates.Gone;
                    tblAutoCompleteAirline.Visibility = ViewStates.Visible;

                    tvACClose.Visibility = ViewStates.Gone;
                    tvACCloseAirline.Visibility = ViewStates.Visible;

                    listViewcircleAirline.FastScrollEnabled = true;
                    etcircleAirline.Clickable = true;
                    listViewcircleAirline.SaveEnabled = false;

                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.SimpleListItem1, AirlineData);
                    listViewcircleAirline.Adapter = (IListAdapter)adapter;
                }
            };

            // Checking "all airlines" clears any chosen airline text. That keeps the search from
            // sending an airline code.
            chkallairline.Click += (sen, btn) =>
            {
                if (chkallairline.Checked == true)
                {
                    txtId565Airline.Text = "";
                    txtId565Airline.Hint = "Search By Airline";
                }
            };

            etcircleAirline.TextChanged += delegate(object sender1, Android.Text.TextChangedEventArgs e1)
            {
                // Filtering starts only from the third character. Shorter text leaves the list as
                // it was.
                if (etcircleAirline.Text.Length > 2)
                {
                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.SimpleListItem1, AutoComplete.Airline(etcircleAirline.Text));
                    listViewcircleAirline.Adapter = (IListAdapter)adapter;
                }
            };



            etcircle.TextChanged += delegate(object sender1, Android.Text.TextChangedEventArgs e1)
            {
                if (etcircle.Text.Length > 2)
                {
                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.SimpleListItem1, AutoComplete.returnCityArray(etcircle.Text));
                    listViewcircle.Adapter = (IListAdapter)adapter;
                }

            };

            // Turns "Bombay(BOM),IN" into "BOM/Bombay". Traced: '(' is at index 6 and ')' at index
            // 10, so Substring(7, 3) gives "BOM", and Substring(0, 6) gives "Bombay".
            Func<String, String> setStrText = (str) =>
            {
                return str.Substring(str.IndexOf('(') + 1, str.IndexOf(')') - str.IndexOf('(') - 1) + "/" + (str.Substring(0, str.IndexOf('(')));
            };

            // "Bombay(BOM),IN" gives true, and any other country code gives false. An item with no
            // comma throws IndexOutOfRangeException.
            Func<String, bool> jType = (str) =>
            {
                return str.Split(',')[1].ToUpper() == "IN".ToUpper() ? true : false;
            };

            // The whole item text, such as "SpiceJet(SG)", goes into the airline field. The search
            // handler pulls the code back out of it.
            listViewcircleAirline.ItemClick += delegate(object sender3, AdapterView.ItemClickEventArgs args)
            {
                ActionBar.Title = "Search Airline";
                Java.Lang.Object getItemAtPosition = listViewcircleAirline.GetItemAtPosition(args.Position);
                txtId565Airline.Text = getItemAtPosition.ToString();
                
                TableRow01Q.Visibility = ViewStates.Visible;
                TableRow02Q.Visibility = ViewStates.Gone;
                _strBackbutton = "";
            };

            listViewcircle.ItemClick += delegate(object sender3, AdapterView.ItemClickEventArgs args)
            {
                ActionBar.Title = "Search Flight";
                Java.Lang.Object getItemAtPosition = listViewcircle.GetItemAtPosition(args.Position);

                // Piece 0 of setStrText is the airport code and piece 1 is the city name. A pick
                // whose code equals the opposite end's code changes nothing, but the picker still
                // closes.
                if (isDept)
                {
                    //if city is not same the airport code set
                    if ((clsCommon.commonSplit(setStrText(getItemAtPosition.ToString()), '/', 0).ToUpper()) != txtTo.Text.ToUpper())
                    {
                        // Sets the origin code, whether the origin is domestic, and the origin
                        // city name. These are used later for the query and for the D/I journey
                        // type.
                        txtId565.Text = clsCommon.commonSplit(setStrText(getItemAtPosition.ToString()), '/', 0).ToUpper();
                        domFrom = jType(getItemAtPosition.ToString());
                        tvFromCity.Text = clsCommon.commonSplit(setStrText(getItemAtPosition.ToString()), '/', 1).ToUpper();
                    }

                }
                else
                {
                    
                    if ((clsCommon.commonSplit(setStrText(getItemAtPosition.ToString()), '/', 0).ToUpper()) != txtId565.Text.ToUpper())
                    {
                        // The destination side gets the same three values, with domTo used for the
                        // journey type.
                        txtTo.Text = clsCommon.commonSplit(setStrText(getItemAtPosition.ToString()), '/', 0).ToUpper();
                        domTo = jType(getItemAtPosition.ToString());
                        tvToCity.Text = clsCommon.commonSplit(setStrText(getItemAtPosition.ToString()), '/', 1).ToUpper();
                    }
                }
                TableRow01Q.Visibility = ViewStates.Visible;
                TableRow02Q.Visibility = ViewStates.Gone;
                _strBackbutton = "";
            };
            // Closes the city picker without changing any selection.
            tvACClose.Click += delegate
            {
                TableRow01Q.Visibility = ViewStates.Visible;
                TableRow02Q.Visibility = ViewStates.Gone;
                _strBackbutton = "";
            };
            tvACCloseAirline.Click += delegate
            {
                TableRow01Q.Visibility = ViewStates.Visible;
                TableRow02Q.Visibility = ViewStates.Gone;
                // Re-checking "all airlines" here means that cancelling the airline picker also
                // drops the airline filter.
                chkallairline.Checked = true;
                _strBackbutton = "";
            };



            // Tapping the search box clears it and restores the full city list.
            etcircle.Click += delegate(object sender4, EventArgs e4)
            {


                {
                    etcircle.Text = "";
                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.SimpleListItem1, cityData);
                    listViewcircle.Adapter = (IListAdapter)adapter;
                }

            };


            CheckBox checkgdsrtf = FindViewById<CheckBox>(Resource.Id.checkgdsrtf);
            CheckBox checklccrtf = FindViewById<CheckBox>(Resource.Id.checklccrtf);
            // Holds "false" when neither fare checkbox is ticked, otherwise "GDSRTF" or "LCCRTF".
            // It is sent as a query segment and changes the routing in the search handler.
            String RoundTrip = "false";


            // The two fare checkboxes exclude each other, so at most one of them is ticked.
            checkgdsrtf.Click += (sen, btn) =>
            {
                if (checkgdsrtf.Checked == true)
                {
                    checklccrtf.Checked = false;

                    RoundTrip = "";
                    RoundTrip = "GDSRTF";
                }
                else { RoundTrip = ""; RoundTrip = "false"; }
            };

            checklccrtf.Click += (sen, btn) =>
            {
                if (checklccrtf.Checked == true)
                {
                    checkgdsrtf.Checked = false;

                    RoundTrip = "";
                    RoundTrip = "LCCRTF";

                }
                else { RoundTrip = ""; RoundTrip = "false"; }
            };

            btnSearch.Click += (sen, btn) =>
            {
                String aid = "";
                // Either fare option requires a return trip. A one-way search with one of them
                // ticked stops at this dialog.
                if (checklccrtf.Checked == true || checkgdsrtf.Checked == true)
                {
                    if (_strTrip == "O")
                    {
                        var builderError = new AlertDialog.Builder(this);
                        AlertDialog AlertDialogError = builderError.Create();
                        AlertDialogError.SetTitle("Message");
                        AlertDialogError.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                        AlertDialogError.SetMessage("Please select round trip");
                        AlertDialogError.SetButton("OK", (s, ev) =>
                        {
                        });
                        AlertDialogError.Show();
                        return;
                    }
                }

                // The airline code comes from the text after '('. For example, "SpiceJet(SG)"
                // gives "SG)", cut to "SG". It is sent only when "all airlines" is unchecked.
                if(chkallairline.Checked == false && txtId565Airline.Text.Trim()!="")
                {
                    aid = txtId565Airline.Text.Trim().ToUpper().Split('(')[1].Substring(0, 2);
                }

                ISharedPreferences _prefe = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
                // The agent id comes from the default shared preferences. If it was never stored,
                // it is "".
                String AgencyId = _prefe.GetString("AgentId", "");
                // The codes shown on the form contain no '('. IndexOf therefore returns -1, and
                // this takes the first three characters, for example "BOM".
                String _strFromId = txtTo.Text.Substring(txtTo.Text.IndexOf('(') + 1, 3);
                String _strToId = tvForm.Text.Substring(tvForm.Text.IndexOf('(') + 1, 3);
                TableLayouCalnderDept.Visibility = ViewStates.Gone;

                // The journey is domestic ("D") only when both ends are domestic. Both flags start
                // true.
                String _jtype = (domFrom && domTo) ? "D" : "I";

                // Segment order: journey type/trip/code from tvForm/code from
                // txtTo/departure/adults/children/infants/agent/fare type/arrival/airline.
                String Query = _jtype + "/" + _strTrip + "/" + _strToId + "/" + _strFromId + "/" + _strDeptDate + "/" + tvAdultNo.Text + "/" + tvchildCount.Text + "/" + tvInfantCount.Text + "/" + AgencyId + "/" + RoundTrip + "/" + _strArrDate + "/" + aid;

                // A domestic return without a fare option goes to the round-trip screen. The
                // arrival must be on or after the departure.
                if (_strTrip == "R" && _jtype != "I" && RoundTrip != "GDSRTF" && RoundTrip != "LCCRTF")
                {
                    if (compareDate(clsCommon.convertDate(_strDeptDate), clsCommon.convertDate(_strArrDate)))
                    {
                        Intent intent = new Intent(this, typeof(roundTripFlight));
                        // The extra text "SourceDest" has the two codes and the passenger counts,
                        // and no date.
                        intent.PutExtra("SourceDest", _strToId + "/" + _strFromId + "/" + tvAdultNo.Text + " - " + tvchildCount.Text + " - " + tvInfantCount.Text);
                        intent.PutExtra("SearchQuery", Query);
                        StartActivity(intent);
                    }
                    else
                    {
                        // The dialog fragment reads its message from the "msg" argument set in the
                        // bundle below.
                        Utility.CustomDialogFragment fd = new Utility.CustomDialogFragment();

                        Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                        // Arguments
                        fd.Arguments = new Bundle();
                        fd.Arguments.PutString("msg", "Arrival date must be greater than to departure date.");
                        ft.Commit();
                        fd.Show(FragmentManager, "dialog");
                    }



                }
                else
                {

                    // A domestic return that reaches this point has RoundTrip set to GDSRTF or
                    // LCCRTF. GDSRTF takes this branch and returns, while LCCRTF falls through to
                    // the launch below.
                    if (_strTrip == "R" && _jtype == "D")
                    {
                        if (RoundTrip == "GDSRTF" || RoundTrip != "LCCRTF")
                        {
                            Intent intent = new Intent(this, typeof(FlightList));
                            intent.PutExtra("SourceDest", _strFromId + "/" + _strToId + "/" + _strDeptDate + "/" + tvAdultNo.Text + " - " + tvchildCount.Text + " - " + tvInfantCount.Text);
                            intent.PutExtra("SearchQuery", Query);
                            intent.PutExtra("jType", _strTrip);
                            StartActivity(intent);
                            return;
                        }
                    }
                    // One-way trips, international trips and LCCRTF round trips end here.
                    // FlightList receives the trip type as "jType".
                    Intent intent1 = new Intent(this, typeof(FlightList));
                    intent1.PutExtra("SourceDest", _strFromId + "/" + _strToId + "/" + _strDeptDate + "/" + tvAdultNo.Text + " - " + tvchildCount.Text + " - " + tvInfantCount.Text);
                    intent1.PutExtra("SearchQuery", Query);
                    intent1.PutExtra("jType", _strTrip);
                    StartActivity(intent1);
                }
            };

        }
        /// <summary>
        /// Inflates the shared menu resource. Returning true makes the menu show.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.mymenu, menu);
            return true;
        }
        /// <summary>
        /// Misc.OnOptionsItemSelected handles menu items. Returning true marks every item as
        /// handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);

            Misc.OnOptionsItemSelected(item, this);

            return true;

        }
        /// <summary>
        /// Default true until a city is picked. So if only one end was picked, only that end's flag
        /// decides D or I.
        /// </summary>
        bool domFrom = true, domTo = true;
    }


    /// <summary>
    /// Static properties, so the two query strings stay for the life of the process and can be read
    /// from any activity.
    /// </summary>
    public static class SelectedFlights
    {
        public static string _strQueryO { get; set; }
        public static string _strQueryR { get; set; }
    }

}
