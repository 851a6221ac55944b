/*
 * Binds flight search results to list rows. In one-way mode (any type but "R") each result is its
 * own row. In "R" mode, results sharing a LineNumber form one row, which shows the outbound leg
 * and the leg whose Flight is "2". GetView turns a row position into a LineNumber and fetches the
 * matching results with GetFlight and GetFlightR. It then fills the fare, times, stops, duration,
 * carrier text, refund label and a logo found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Util;
using Android.Graphics;
using System.IO;
using Android.Graphics.Drawables;
using Newtonsoft.Json;

namespace b2bMobile.Flight
{
    class FlightAdapter : BaseAdapter
    {
        Context context;

        List<FlightSearchResults> objFLR = new List<FlightSearchResults>();
        FlightResult objFR = new FlightResult();
        FlightSearchResults objF = new FlightSearchResults();
        string _strJtype;
        int lineno = 0;
        /// <summary>
        /// jType fixes the mode for the adapter's whole life, so recycled views always come from
        /// the same layout.
        /// </summary>
        public FlightAdapter(Context c, List<FlightSearchResults> objFL, string jType)
        {
            objFLR = objFL;
            context = c;
            _strJtype = jType;
        }

        public override int Count
        {
            get
            {
                // Example: LineNumbers 1,1,2,2 give 4 rows in one-way mode and 2 in "R" mode.
                return _strJtype != "R" ? objFLR.Count : objFLR.Select(x => x.LineNumber).Distinct().Count();
            }
        }

        /// <summary>
        /// Returns the first result with this LineNumber and Flight value. It throws when none
        /// matches, since the filtered list is indexed at 0.
        /// </summary>
        public FlightSearchResults GetFlightR(int position,string flight)
        {
            return objFLR.Where(x => x.LineNumber == position && x.Flight == flight).ToList()[0];
        }

        public FlightSearchResults GetFlight(int position)
        {
            // Takes the first match in list order and ignores Flight, so in "R" mode the outbound
            // part is whichever entry of the line comes first.
            return objFLR.Where(x => x.LineNumber == position).ToList()[0];
        }

        //maps the data item to the position of the collection
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        //is supposed to return the row ID of the data item for the specified position 
        public override long GetItemId(int position)
        {
            return objFLR[0].LineNumber;
        }

        //row rendering
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // position is rewritten from a row index to a LineNumber. One-way: the LineNumber of
            // the result at that index. "R": the position-th distinct LineNumber in ascending
            // order. Example: LineNumbers 3,3,1,1,7,7 sort to distinct 1,3,7, so position 2
            // becomes 7.
            if (_strJtype != "R")
            {
                position = objFLR[position].LineNumber;
            }
            else
            {
                position = objFLR.Select(x => x.LineNumber).Distinct().OrderBy(x => x).ElementAt(position);
            }

            lineno = objFLR.Max(x => x.LineNumber);
                                
            // "R" rows use SearchResults, which carries the extra return-leg views; other rows use
            // lstSearchResult1.
            if (convertView == null)  // no view to re-use, create new
            {
                if (_strJtype == "R")
                {
                    convertView = LayoutInflater.From(context).Inflate(Resource.Layout.SearchResults, null);
                }
                else
                {
                    convertView = LayoutInflater.From(context).Inflate(Resource.Layout.lstSearchResult1, null);
                }
            }
            TextView txtFare = convertView.FindViewById<TextView>(Resource.Id.txtFare);
            TextView txtDepartTime = convertView.FindViewById<TextView>(Resource.Id.txtDepartTime);
            TextView txtDepartTime2 = convertView.FindViewById<TextView>(Resource.Id.textView5);
            TextView txtLayover = convertView.FindViewById<TextView>(Resource.Id.txtLayover);
            TextView txtTime = convertView.FindViewById<TextView>(Resource.Id.textView2);
            TextView txtOperator = convertView.FindViewById<TextView>(Resource.Id.textView4);
            TextView txtflno = convertView.FindViewById<TextView>(Resource.Id.textView11);
            TextView txtAccess = convertView.FindViewById<TextView>(Resource.Id.txtAirline);
            TextView txtrefund = convertView.FindViewById<TextView>(Resource.Id.txtrefunoabable);
            ImageView imgAirline = convertView.FindViewById<ImageView>(Resource.Id.imgAirline);
            objF = GetFlight(position);
            // The carrier code must match a drawable named "sm" plus the code, as the field is
            // read without a null check.
            var field = typeof(Resource.Drawable).GetField("sm"+ objF.MarketingCarrier);
            var resourceIdValue = (int)field.GetValue(null);            
            txtDepartTime.Text = objF.DepartureTime;
            // Refund label: "Refundable" stays as is and "Spl. Fare, No Commission" shortens to
            // "Spl. Fare". Any other value, null included, shows "N-Refund".
            if (objF.AdtFareType == "Refundable")
            {
                txtrefund.Text = "Refundable";
            }
            else if (objF.AdtFareType == "Spl. Fare, No Commission")
            {
                txtrefund.Text = "Spl. Fare";
            }
            else
            {
                txtrefund.Text = "N-Refund";
            }
            txtDepartTime2.Text = objF.ArrivalTime;
            txtflno.Text = objF.LineNumber.ToString();
            txtFare.Text = objF.TotalFare.ToString();
            txtLayover.Text = objF.Stops;
            txtTime.Text = objF.TotDur + " hrs.";
            txtAccess.Text = objF.AirLineName;
            // The outbound line shows the marketing carrier, while the return line below shows the
            // operating carrier.
            txtOperator.Text = objF.MarketingCarrier + "-" + objF.FlightIdentification;
            imgAirline.SetImageResource(resourceIdValue);

            if (_strJtype == "R")
            {
                TextView txtDepartTimeR = convertView.FindViewById<TextView>(Resource.Id.txtDepartTimeR);
                TextView txtDepartTime2R = convertView.FindViewById<TextView>(Resource.Id.txtDepartTime2R);
                TextView txtLayoverR = convertView.FindViewById<TextView>(Resource.Id.txtLayoverR);
                TextView txtTimeR = convertView.FindViewById<TextView>(Resource.Id.txtTimeR);
                TextView txtOperatorR = convertView.FindViewById<TextView>(Resource.Id.txtOperatorR);
                TextView txtAccessR = convertView.FindViewById<TextView>(Resource.Id.txtAccessR);
                TextView txtrefundR = convertView.FindViewById<TextView>(Resource.Id.txtRefundableR);
                ImageView imgAirlineR = convertView.FindViewById<ImageView>(Resource.Id.imgRAirline);
                // The second half of an "R" row reads the entry of the same line whose Flight is
                // "2". It uses the same refund mapping as above.
                objF = GetFlightR(position, "2");
                field = typeof(Resource.Drawable).GetField("sm" + objF.MarketingCarrier);
                resourceIdValue = (int)field.GetValue(null);
                txtDepartTimeR.Text = objF.DepartureTime;
                if (objF.AdtFareType == "Refundable")
                {
                    txtrefundR.Text = "Refundable";
                }
                else if (objF.AdtFareType == "Spl. Fare, No Commission")
                {
                    txtrefundR.Text = "Spl. Fare";
                }
                else
                {
                    txtrefundR.Text = "N-Refund";
                }
                txtDepartTime2R.Text = objF.ArrivalTime;
                txtLayoverR.Text = objF.Stops;
                txtTimeR.Text = objF.TotDur + " hrs.";
                txtAccessR.Text = objF.AirLineName;
                txtOperatorR.Text = objF.OperatingCarrier + "-" + objF.FlightIdentification;
                imgAirlineR.SetImageResource(resourceIdValue);
            }
            
            return convertView;
        }
    }
}
