/*
 * Binds a list of AgentTktReport rows to a list view, inflating or reusing one row layout per
 * item. Confirmed tickets show the status and executive row and tag the order id with the trip
 * value; all other tickets hide that row. The adapter only reads the list it is given and never
 * changes it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace b2bMobile.Flight
{
    public class AgentTicketReportAdapter : BaseAdapter<AgentTktReport>
    {
        Context _CurrentContext;
        List<AgentTktReport> OBJDEAL;

        AgentTktReport objF = new AgentTktReport();

        public AgentTicketReportAdapter(Context currentContext, List<AgentTktReport> DealInfo)
        {
            _CurrentContext = currentContext;
            OBJDEAL = DealInfo;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Reuses convertView when the list view supplies one; otherwise it inflates the row layout
        /// without attaching it to a parent.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            AgentTktReport r = OBJDEAL[position];
            if (convertView == null)
            {
                convertView = LayoutInflater.From(_CurrentContext).Inflate(Resource.Layout.AgentTicektReport, null);
            }

            // === CAPTURE CONTROLS ===
            TextView TVORDID = (TextView)convertView.FindViewById(Resource.Id.txtOrder);
            TextView TVPNR = (TextView)convertView.FindViewById(Resource.Id.txtPnr);
            TextView TVVC = (TextView)convertView.FindViewById(Resource.Id.txtVc);
            TextView TVRT = (TextView)convertView.FindViewById(Resource.Id.txtTripType);
            TextView TVRTE = (TextView)convertView.FindViewById(Resource.Id.txtRoute);
            TextView TVTOT = (TextView)convertView.FindViewById(Resource.Id.txtTotal);
            TextView TXTDTTM = (TextView)convertView.FindViewById(Resource.Id.txtDtTime);
            TextView TXTSTS = (TextView)convertView.FindViewById(Resource.Id.txtStatus);
            TextView TXTEX = (TextView)convertView.FindViewById(Resource.Id.txtExe);
            TableRow TBLEXE = (TableRow)convertView.FindViewById(Resource.Id.tblEXE);


            // This is a case-sensitive match on the exact text Confirm. For example, OrderId A1
            // with Trip R shows as A1(R), while any other status shows just A1.
            if (r.Status == "Confirm")
            {
                TBLEXE.Visibility = ViewStates.Visible;
                
                TXTSTS.Text = r.Status;
                TXTEX.Text = r.ExecutiveId;
                TVORDID.Text = r.OrderId + "(" + r.Trip + ")";
            }
            else
            {
                TVORDID.Text = r.OrderId;
                // Visibility is set on both branches so a recycled row from a confirmed ticket
                // does not keep its executive row visible.
                TBLEXE.Visibility = ViewStates.Gone;
            }

            // Update
            TVPNR.Text = r.GdsPnr;
            TVVC.Text = r.VC;
            TVRT.Text = r.TripType;
            TVRTE.Text = r.sector;
            TVTOT.Text = r.TotalAfterDis;
            // Date and time are stacked on two lines in one text view.
            TXTDTTM.Text = r.CreateDate + System.Environment.NewLine + r.CreatedTime;

            return convertView;
        }
        public override int Count
        {
            // Reports -1 when the adapter was built with a null list; otherwise it returns the
            // list's size.
            get { return OBJDEAL == null ? -1 : OBJDEAL.Count; }
        }


        public override AgentTktReport this[int position]
        {
            get { return OBJDEAL == null ? null : OBJDEAL[position]; }
        }
    }//End class
}
