/*
 * Binds the first inner list of a nested list of flight search results to a grid, one row per
 * flight, and ignores any other inner lists. Count, the indexer and GetFlight all read objFLR[0],
 * so the list given to the constructor must hold at least one inner list. GetView reuses or
 * inflates a row view and fills its four text views from the flight at that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using LegacyBar.Library.BarBase;
using Newtonsoft.Json;

namespace b2bMobile.Flight
{
    public class FlightArrayAdapter : BaseAdapter<FlightSearchResults>
    {
        Context context;
        List<List<FlightSearchResults>> objFLR = new List<List<FlightSearchResults>>();
        FlightResult objFR = new FlightResult();
        /// <summary>
        /// Reassigned on every GetView call, so it holds the flight most recently bound, not a
        /// value per row.
        /// </summary>
        FlightSearchResults objF = new FlightSearchResults();

        public FlightArrayAdapter(Context context, List<List<FlightSearchResults>> objFLR1)
		{
			this.context = context;
			// Keeps the caller's list reference, so later changes to that list show up in Count
			// and GetView.
			this.objFLR = objFLR1;
        }
        public FlightSearchResults GetFlight(int position)
        {
            // An index outside objFLR[0] throws ArgumentOutOfRangeException.
            return objFLR[0][position];
        }
        public override FlightSearchResults this[int position]
        {
            get { return objFLR[0][position]; }
        }
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        public override long GetItemId(int position)
        {
            // The id is the row position itself, so it changes if the list is reordered.
            return position;
        }
        public override int Count
        {
            get { return objFLR[0].Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled row views are reused as they are; a layout is inflated, with no parent,
            // only when none is offered.
            if (convertView == null)
            {
                // Inflate your custom adapter
                convertView = LayoutInflater.From(context).Inflate(Resource.Layout.Flight_Filter_Grid_Item, null);
            }
            TextView txtAmount = convertView.FindViewById<TextView>(Resource.Id.txtAmount);
            TextView txtFrom = convertView.FindViewById<TextView>(Resource.Id.txtFrom);
            TextView txtTo = convertView.FindViewById<TextView>(Resource.Id.txtTo);
            TextView hiddenLineNumber = convertView.FindViewById<TextView>(Resource.Id.hiddenLineNumber);
            objF = GetFlight(position);
            txtFrom.Text = objF.OrgDestFrom;
            txtTo.Text = objF.ArrivalTime;
            txtAmount.Text = objF.TotalFare.ToString();
            // The row's hidden field receives FlightIdentification, not a line number.
            hiddenLineNumber.Text = objF.FlightIdentification;
            return convertView;
        }
    }
}
