/*
 * Fills flight result views from FlightSearchResults objects. setSelectedFlight writes one
 * flight's times, total fare, flight id and carrier logo into an existing view. clsFareAdapter
 * renders a list of flights as summary rows and adds a fare breakdown to the last row only. Both
 * find the carrier logo by reflection on Resource.Drawable, using a field named "sm" followed by
 * the marketing carrier code, so a drawable with that name must exist for each carrier shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using android = Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Preferences;
using BRIVETO;
using Newtonsoft.Json;

namespace b2bMobile.Flight
{
    public class clsCommonFlight
    {
        /// <summary>
        /// Writes the chosen flight's details into child views of _view, which must contain the
        /// five ids looked up below.
        /// </summary>
        public static void setSelectedFlight(View _view, FlightSearchResults objF)
        {
            FlightSearchResults objFSEL = new FlightSearchResults();

            TextView flightFare = (TextView)_view.FindViewById(Resource.Id.flightfare);
            TextView FlightTime = (TextView)_view.FindViewById(Resource.Id.flightTime);
            TextView FlightTime2 = (TextView)_view.FindViewById(Resource.Id.flightTime2);
            TextView FlightId = (TextView)_view.FindViewById(Resource.Id.flightId);
            ImageView ImgArunk = (ImageView)_view.FindViewById(Resource.Id.arunkimg);

            // Looks up the static field by name: carrier "XY", for example, reads
            // Resource.Drawable.smXY. If there is no such field, GetField returns null and
            // GetValue throws NullReferenceException.
            int ArunkImg = (int)typeof(Resource.Drawable).GetField("sm" + objF.MarketingCarrier).GetValue(null);

            FlightTime.Text = objF.DepartureTime;
            FlightTime2.Text = objF.ArrivalTime;
            flightFare.Text = objF.TotalFare.ToString();
            // Shows the operating carrier and the flight number joined by a hyphen, for example
            // "XY-123".
            FlightId.Text = objF.OperatingCarrier + "-" + objF.FlightIdentification;
            ImgArunk.SetImageResource(ArunkImg);

        }

    }

    /// <summary>
    /// Adapter over a list of flight legs. Each row summarises one leg, and the final row also
    /// carries the fare breakdown. The list passed in is held by reference.
    /// </summary>
    public class clsFareAdapter : BaseAdapter
    {
        Context context;
        private List<FlightSearchResults> objFLR = new List<FlightSearchResults>();
        private FlightSearchResults objFSEL = new FlightSearchResults();
        public clsFareAdapter(Context context, List<FlightSearchResults> objFLR1)
        {
            this.context = context;
            objFLR = objFLR1;

        }

        /// <summary>
        /// Typed accessor used by GetView; position must be a valid index.
        /// </summary>
        public FlightSearchResults GetFlight(int position)
        {

            return objFLR[position];
        }
        /// <summary>
        /// Returns null in every case, so code that needs the flight calls GetFlight instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            // On a List, LINQ Count() uses the list's own Count property, so the list is not
            // enumerated.
            get { return objFLR.Count(); }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            // A recycled row keeps the visibility set by earlier calls, which is why the else
            // branch below hides the baggage row again.
            if (convertView == null)// no view to re-use, create new
                convertView = LayoutInflater.From(context).Inflate(Resource.Layout.llflightsummary, null);
            TextView flightDate=(TextView)convertView.FindViewById(Resource.Id.flightSummDate);

            TextView txtFromTime= (TextView)convertView.FindViewById(Resource.Id.flightsummtimeFrom);
            TextView txtToTime= (TextView)convertView.FindViewById(Resource.Id.flightsummtimeTo);
            TextView txtFromCity= (TextView)convertView.FindViewById(Resource.Id.flightsummcityFrom);
            TextView txtToCity= (TextView)convertView.FindViewById(Resource.Id.flightsummcityTo);
            TextView txtDuration= (TextView)convertView.FindViewById(Resource.Id.flightsummduration);
            TextView txtFromTerminal= (TextView)convertView.FindViewById(Resource.Id.flightsummterminalFrom);
            TextView txtToTerminal= (TextView)convertView.FindViewById(Resource.Id.flightsummterminalTo);
            TextView txttype = (TextView)convertView.FindViewById(Resource.Id.flightsummType);
            TextView Id = (TextView)convertView.FindViewById(Resource.Id.flightSummid);
            ImageView ivarunk= (ImageView)convertView.FindViewById(Resource.Id.flightsummImgArunk);
            // Stored in the field; each call overwrites it, so it only holds the row currently
            // being drawn.
            objFSEL = GetFlight(position);
            // The same reflection lookup as in setSelectedFlight. Because it runs before any text
            // is set, a carrier without an "sm" drawable throws before the row is changed.
            int flightArunkImg = (int)typeof(Resource.Drawable).GetField("sm" + objFSEL.MarketingCarrier).GetValue(null);

            txtFromTime.Text = objFSEL.DepartureTime;
            txtToTime.Text = objFSEL.ArrivalTime;
            txtDuration.Text = objFSEL.TotDur + " Hrs.";
            flightDate.Text = objFSEL.Departure_Date;


            // Null or a single character shows "NA"; for example "T1" is shown as is, while "2"
            // becomes "NA".
            txtFromTerminal.Text = (objFSEL.DepartureTerminal ?? "").Length > 1 ? objFSEL.DepartureTerminal : "NA";
            txtToTerminal.Text = (objFSEL.ArrivalTerminal ?? "").Length > 1 ? objFSEL.ArrivalTerminal : "NA";
            txttype.Text = objFSEL.AdtFareType;
            txtFromCity.Text = objFSEL.DepartureCityName;
            txtToCity.Text = objFSEL.ArrivalCityName;
            Id.Text = objFSEL.OperatingCarrier + "-" + objFSEL.FlightIdentification;
            TableRow baggage = (TableRow)convertView.FindViewById(Resource.Id.flightsummbaggage);
            // True only for the last row: with three legs, position 2 satisfies 3 == 2 + 1.
            if (objFLR.Count() == position + 1)
            {
                baggage.Visibility = ViewStates.Visible;
                TextView adtBfare = (TextView)convertView.FindViewById(Resource.Id.flighstsummadtmbf);
                TextView adtFsur = (TextView)convertView.FindViewById(Resource.Id.flighstsummadtfs);
                TextView adttax = (TextView)convertView.FindViewById(Resource.Id.flighstsummadttax);
                TextView adtTotal = (TextView)convertView.FindViewById(Resource.Id.flighstsummadttotal);
                TextView chdBfare = (TextView)convertView.FindViewById(Resource.Id.flighstsummchdbf);
                TextView chdFsur = (TextView)convertView.FindViewById(Resource.Id.flighstsummchdfs);
                TextView chdtax = (TextView)convertView.FindViewById(Resource.Id.flighstsummchdtax);
                TextView chdTotal = (TextView)convertView.FindViewById(Resource.Id.flighstsummchdtotal);
                TextView infBfare = (TextView)convertView.FindViewById(Resource.Id.flighstsuminfbf);
                TextView infFsur = (TextView)convertView.FindViewById(Resource.Id.flighstsuminffs);
                TextView inftax = (TextView)convertView.FindViewById(Resource.Id.flighstsuminftax);
                TextView inftotal = (TextView)convertView.FindViewById(Resource.Id.flighstsuminftotal);

                TextView MU = (TextView)convertView.FindViewById(Resource.Id.flighstmu);
                TextView ADTT = (TextView)convertView.FindViewById(Resource.Id.flighstadttotal);
                TextView SDIS = (TextView)convertView.FindViewById(Resource.Id.flighstsdis);
                TextView SCB = (TextView)convertView.FindViewById(Resource.Id.flighstscb);
                TextView CTDS = (TextView)convertView.FindViewById(Resource.Id.flighstctds);
                TextView SFAR = (TextView)convertView.FindViewById(Resource.Id.flighstsfar);

                // The breakdown is read from the last leg's object, so it shows the totals carried
                // on that item.
                MU.Text = objFSEL.TotMrkUp.ToString();
                adtBfare.Text = objFSEL.AdtBfare.ToString();
                ADTT.Text = objFSEL.TotalFare.ToString();
                SDIS.Text = objFSEL.TotDis.ToString();
                SCB.Text = objFSEL.TotCB.ToString();
                CTDS.Text = objFSEL.TotTds.ToString();
                SFAR.Text = objFSEL.NetFare.ToString();

                adtFsur.Text = objFSEL.AdtFSur.ToString();
                // The tax shown excludes the fuel surcharge, which has its own field, while the
                // total adds the base fare and the full tax. Example: base 4000, tax 1500 and
                // surcharge 1000 show tax 500 and total 5500.
                adttax.Text = (objFSEL.AdtTax - objFSEL.AdtFSur).ToString();
                adtTotal.Text = (objFSEL.AdtBfare + objFSEL.AdtTax).ToString();
                TableRow adults = (TableRow)convertView.FindViewById(Resource.Id.flightsummAdults);
                adults.Visibility = ViewStates.Visible;
                // The child row is made visible only when the child count is positive, and the
                // infant row below follows the same rule; the adult row is always shown on the
                // last row.
                if (objFSEL.Child > 0)
                {

                    TableRow child = (TableRow)convertView.FindViewById(Resource.Id.flightsummChildren);
                    child.Visibility = ViewStates.Visible;
                    chdBfare.Text = objFSEL.ChdBFare.ToString();
                    chdFsur.Text = objFSEL.ChdFSur.ToString();
                    chdtax.Text = (objFSEL.ChdTax - objFSEL.ChdFSur).ToString();
                    chdTotal.Text = (objFSEL.ChdBFare + objFSEL.ChdTax).ToString();

                }
                if (objFSEL.Infant > 0)
                {
                    TableRow infant = (TableRow)convertView.FindViewById(Resource.Id.flightsummInfant);
                    infant.Visibility = ViewStates.Visible;
                    infBfare.Text = objFSEL.InfBfare.ToString();
                    infFsur.Text = objFSEL.InfFSur.ToString();
                    inftax.Text = (objFSEL.InfTax - objFSEL.InfFSur).ToString();
                    inftotal.Text = (objFSEL.InfBfare + objFSEL.InfTax).ToString();

                }


            }
            else
            {
                // Hides the breakdown on every row but the last, including recycled views that
                // showed it before.
                baggage.Visibility = ViewStates.Gone;
            }

            // The logo id was resolved earlier, so this only applies it to the row.
            ivarunk.SetImageResource(flightArunkImg);




            return convertView;
        }
    }
}
