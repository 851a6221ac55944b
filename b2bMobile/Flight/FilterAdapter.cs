/*
 * Binds a list of airline names to rows of the FilterList layout. Each row shows the name, a
 * checkbox and a drawable found by reflection under the name prefixed with "sm". Whether a row
 * starts checked depends only on where "uc" occurs in the name.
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
using Android.Graphics.Drawables;
using Android.Graphics;

namespace b2bMobile.Flight
{
    class FilterAdapter : BaseAdapter
    {
        Context context;
        List<string> listAirlineName;

        public FilterAdapter(Context _context, List<string> _listAirlineName)
        {
            this.context = _context;
            this.listAirlineName=_listAirlineName;
        }

        public string GetFlightName(int position)
        {
            return listAirlineName[position];
        }

        public override int Count
        {
            get { return listAirlineName.Count(); }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Rows are read through GetFlightName instead of this method.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        /// <summary>
        /// Returns true when "uc" is absent (-1) or at index 0, and false when it appears later.
        /// Example: "6E" gives -1, so true; "Xuc" gives 1, so false.
        /// </summary>
        public bool retStatus(string strVal)
        {
            if (strVal.IndexOf("uc") <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)  // no view to re-use, create new
                convertView = LayoutInflater.From(context).Inflate(Resource.Layout.FilterList, null);
            CheckBox checkbox = (CheckBox)convertView.FindViewById(Resource.Id.checkBox1);
            ImageView imageView = convertView.FindViewById<ImageView>(Resource.Id.imageView1);
            TextView txt = convertView.FindViewById<TextView>(Resource.Id.textView2);
            // Each name needs a drawable field named "sm" plus the name, because the field is read
            // without a null check.
            var field = typeof(Resource.Drawable).GetField("sm"+GetFlightName(position));
            var resourceIdValue = (int)field.GetValue(null);
            checkbox.Checked = retStatus(GetFlightName(position));
            txt.Text = GetFlightName(position);
            imageView.SetImageResource(resourceIdValue);
            return convertView;
        }
    }
}
