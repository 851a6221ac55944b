/*
 * Shows flight search results and lets the user pick one to carry on to booking. OnCreate reads
 * the intent extras, shows a spinner and fetches results on a worker thread. It then posts UI work
 * that lists leg-1 results by ascending fare, fills a detail panel, and wires the grid click, the
 * fare range slider, the airline filter grid and the select button. Rows that share a LineNumber
 * form one result: GetFlight and the select button gather them by that number, and hidLineNo holds
 * the number currently shown. objFLR[0] is the data every handler reads, while objFLRSorted is
 * overwritten both by GetFlight and by the slider handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using b2bMobile.Flight;
using LegacyBar.Library.BarBase;
using Newtonsoft.Json;
using RangeSlider;
using Android.Graphics.Drawables;
using static b2bMobile.Utility;
namespace b2bMobile.Flight
{
    [Activity(Label = "FlightList", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomTheme")]
    public class FlightList : LegacyBarActivity
    {
        FlightSearchResults objFSEL = new FlightSearchResults();
        List<List<FlightSearchResults>> objFLR = new List<List<FlightSearchResults>>();
        /// <summary>
        /// Built once from the fetched results and reused if already set.
        /// </summary>
        List<string> _listairLineName;
        private List<FlightSearchResults> objFLRSorted = new List<FlightSearchResults>();
        private GridView gvFilter;
        private GridView gvfltResult;
        /// <summary>
        /// With _maxVal at float.MaxValue and _minVal at 0, the fare filter admits every fare above
        /// 0 before the slider is moved.
        /// </summary>
        private float _maxVal = float.MaxValue;
        private float _minVal;
        private RelativeLayout rlFilter;
        private TextView tvMin;
        private TextView tvMax;
        protected override void OnCreate(Bundle bundle)
        {
            string _strSearchQuery;
            
			// Clears the shared outbound and return queries before a new search starts.
			SelectedFlights._strQueryO="";
			SelectedFlights._strQueryR="";
			ProgressDialog progressDialog;
            string[] sourcedest;
            try
            {
                base.OnCreate(bundle);

                base.RequestWindowFeature(WindowFeatures.ActionBar);
                SetContentView(Resource.Layout.FlightList);
                ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));
                 // Falls back to "Data not available" when the SearchQuery extra is missing, and
                 // that text is then passed on to the fetch.
                 _strSearchQuery = Intent.GetStringExtra("SearchQuery") ?? "Data not available";
                // SourceDest must split on '/' into at least three parts, the third of which is
                // split on '-'. A missing extra or too few parts throws here, and the outer catch
                // shows a toast.
                sourcedest = Intent.GetStringExtra("SourceDest").Split('/');
                string[] dates = sourcedest[2].Split('-');
                if (sourcedest[1] == "I")
                {
                    string[] strTime = _strSearchQuery.Split('/');
                }
                if (sourcedest[1] == "I")
                {
                    string returnLeg = sourcedest[1].ToUpper() + "-" + sourcedest[0].ToUpper() + ":" + _strSearchQuery[4] + System.Environment.NewLine + sourcedest[0].ToUpper() + "-" + sourcedest[1].ToUpper() + ":" + _strSearchQuery[10];
                }
                else
                {
                    string returnLeg = sourcedest[1].ToUpper() + "-" + sourcedest[0].ToUpper() + ":" + _strSearchQuery[4];
                }

                // The spinner stays up until the worker thread dismisses it below.
                progressDialog = ProgressDialog.Show(this, "", "We are searching" + System.Environment.NewLine + "Please wait....", true);
                progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialog.Indeterminate = true;
                // The fetch runs off the UI thread, and every view change is posted back with
                // RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {

                    FlightResult objFR = new FlightResult();
                    RunOnUiThread(() => ActionBar.Title = "Search Result");
                    gvfltResult = FindViewById<GridView>(Resource.Id.gvFlightResult);
                    // Replaces objFLR with the fetched results, and every handler below reads
                    // objFLR[0].
                    objFLR = objFR.returnFlightResult(_strSearchQuery);
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Keeps rows with Leg 1 and Flight 1 or 2, compared as strings, sorted
                            // by ascending TotalFare; the jType extra is passed through to the
                            // adapter.
                            gvfltResult.Adapter = new FlightAdapter(this, (objFLR[0].Where(x => x.Leg.ToString() == "1" && (x.Flight.ToString() == "1" || x.Flight.ToString() == "2")).OrderBy(x => x.TotalFare)).ToList(),Intent.GetStringExtra("jType"));
                            // The subtitle count is the largest LineNumber in the whole first
                            // list, not the number of rows shown.
                            ActionBar.Subtitle = (objFLR[0].Max(x => x.LineNumber)).ToString() + " Results";
                            FlightSearchResults objF = new FlightSearchResults();
                            TextView txtFlight = (TextView)FindViewById(Resource.Id.txtf);
                            TextView txtDeprt = (TextView)FindViewById(Resource.Id.txtdprt);
                            TextView txtArr = (TextView)FindViewById(Resource.Id.txtarr);
                            TextView txtFlightNo = (TextView)FindViewById(Resource.Id.txtflightNo);
                            TableLayout tlFltDetail = (TableLayout)FindViewById(Resource.Id.tlFltDetail);
                            tlFltDetail.Visibility = ViewStates.Visible;
                            ImageView imgFlt = (ImageView)FindViewById(Resource.Id.imgFlt);
                            // The panel starts on the first row of the unfiltered list, looked up
                            // by its line number.
                            objF = GetFlight(objFLR[0][0].LineNumber)[0];
                            // Finds the airline icon through a drawable field named "sm" plus the
                            // carrier code. If no such field exists, GetField returns null,
                            // GetValue throws, and the catch below shows the dialog.
                            int resourceId = (int)typeof(Resource.Drawable).GetField("sm" + objF.MarketingCarrier).GetValue(null);
                            TextView hidLineNo = (TextView)FindViewById(Resource.Id.hidLineNo);
                            // The select button later reads this line number to gather the chosen
                            // result's rows.
                            hidLineNo.Text = objF.LineNumber.ToString();
                            txtDeprt.Text = objF.DepartureTime + System.Environment.NewLine + objF.Stops;
                            txtArr.Text = objF.ArrivalTime + System.Environment.NewLine + objF.TotDur + "hrs.";
                            txtFlight.Text = objF.TotalFare.ToString();
                            txtFlightNo.Text = objF.AirLineName + System.Environment.NewLine + objF.OperatingCarrier + "-" + objF.FlightIdentification;
                            imgFlt.SetImageResource(resourceId);
                            RangeSliderView rangeSlideView = FindViewById<RangeSliderView>(Resource.Id.rangeSlideView);
                            gvfltResult.ItemClick += (s, e) =>
                            {
                                gvfltResult.SetSelection(e.Position);
                                View v = e.View;
                                v.SetBackgroundColor(Color.LightBlue);
                                TextView hidLineNumber = (TextView)v.FindViewById(Resource.Id.textView11);
                                // The line number is read from the tapped row's textView11.
                                // Convert.ToInt16 throws on non-numeric text or on values outside
                                // -32768 to 32767.
                                objF = GetFlight(Convert.ToInt16(hidLineNumber.Text))[0];
                                resourceId = (int)typeof(Resource.Drawable).GetField("sm" + objF.MarketingCarrier).GetValue(null);
                                txtDeprt.Text = objF.DepartureTime + System.Environment.NewLine + objF.Stops;
                                txtArr.Text = objF.ArrivalTime + System.Environment.NewLine + objF.TotDur + "hrs.";
                                hidLineNo.Text = objF.LineNumber.ToString();

                                txtFlight.Text = objF.TotalFare.ToString();
                                txtFlightNo.Text = objF.AirLineName + System.Environment.NewLine + objF.MarketingCarrier + "-" + objF.FlightIdentification;
                                imgFlt.SetImageResource(resourceId);
                            };
                            // Distinct validating carrier codes feed the airline filter grid.
                            _listairLineName = _listairLineName == null ? (objFLR[0].Select(x => x.ValiDatingCarrier).Distinct()).ToList<string>() : _listairLineName;
                            rlFilter = FindViewById<RelativeLayout>(Resource.Id.rlFilter);
                            gvFilter = FindViewById<GridView>(Resource.Id.gvFilter);
                            gvFilter.Adapter = new FilterAdapter(this, _listairLineName);
                            // Each slider handle updates one bound of the fare filter.
                            rangeSlideView.LeftValueChanged += HandleLeftValueChanged;
                            rangeSlideView.RightValueChanged += HandleRightValueChanged;
                            TableRow tbtnSelectFlight = (TableRow)FindViewById(Resource.Id.tblbtnSelect);
                            tbtnSelectFlight.Click += delegate
                            {
                                List<FlightSearchResults> objFSelected = new List<FlightSearchResults>();

                                // Collects every row in objFLR[0] with the shown line number, so
                                // all parts of one result travel together.
                                var result = from item in objFLR[0]
                                             where item.LineNumber == Convert.ToInt16(hidLineNo.Text)
                                             select item;
                                objFSelected = result.ToList();
                                var json = JsonConvert.SerializeObject(objFSelected);
                                Intent intent = new Intent(this, typeof(FlightActivity));
                                // The JSON is passed under the key spelled SelectedFligt.
                                intent.PutExtra("SelectedFligt", json);
                                this.StartActivity(intent);
                            };

                        }
                        catch (Exception e1)
                        {
                            // Any failure while building the screen shows a "Please try again"
                            // dialog and then opens FlightSelected.
                            CustomDialogFragment cdfMsg = new CustomDialogFragment();
                            FragmentTransaction ftMsg = FragmentManager.BeginTransaction();
                            cdfMsg.Arguments = new Bundle();
                            cdfMsg.Arguments.PutString("msg", "Please try again.....");
                            // Commits the empty transaction before the dialog is shown through the
                            // fragment manager.
                            ftMsg.Commit();
                            cdfMsg.Show(FragmentManager, "dialog");
							Intent intent = new Intent(this, typeof(FlightSelected));
							this.StartActivity(intent);

                        }

                    });
                    // Runs on the worker thread as soon as the UI work is posted, not after that
                    // work finishes.
                    progressDialog.Dismiss();	
                 
                })).Start();

            }
            catch (Exception e)
            {
                // Catches only failures before the worker thread starts; exceptions raised inside
                // the thread or its posted UI work do not reach this handler.
                Toast.MakeText(this, "Please try again.....", ToastLength.Long).Show();
            }
           
		}

        /// <summary>
        /// Sets the upper fare bound and re-filters with both bounds exclusive. For example, with
        /// bounds 2000 and 5000 a fare of 4999 is kept and 5000 is dropped. A new adapter replaces
        /// the grid's adapter, and the filter panel is hidden.
        /// </summary>
        private void HandleRightValueChanged(float value)
        {
            _maxVal = value;
            objFLRSorted = objFLR[0].Where(x => x.Leg.ToString() == "1" && (x.Flight.ToString() == "1" || x.Flight.ToString() == "2") && x.TotalFare > _minVal && x.TotalFare < _maxVal).OrderBy(x => x.TotalFare).ToList();
            gvfltResult.Adapter = new FlightAdapter(this, objFLRSorted, Intent.GetStringExtra("jType"));
            rlFilter.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Same as the right handle, but it sets the lower bound.
        /// </summary>
        private void HandleLeftValueChanged(float value)
        {
            _minVal = value;
            objFLRSorted = objFLR[0].Where(x => x.Leg.ToString() == "1" && (x.Flight.ToString() == "1" || x.Flight.ToString() == "2") && x.TotalFare > _minVal && x.TotalFare < _maxVal).OrderBy(x => x.TotalFare).ToList();
            gvfltResult.Adapter = new FlightAdapter(this, objFLRSorted, Intent.GetStringExtra("jType"));
            rlFilter.Visibility = ViewStates.Gone;
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.actionbarmenu, menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            // Returning true marks every menu selection as handled after Misc has processed it.
            return true;
        }
        /// <summary>
        /// Despite the parameter name, it matches LineNumber, not a grid position, and returns
        /// every row with that number. An unknown number gives an empty list, so callers taking
        /// element [0] would throw. It also overwrites objFLRSorted, which the slider handlers use
        /// for the filtered list.
        /// </summary>
        public List<FlightSearchResults> GetFlight(int position)
        {
            objFLRSorted = objFLR[0].Where(x => x.LineNumber == position).ToList();
            return objFLRSorted;
        }
    }
}
