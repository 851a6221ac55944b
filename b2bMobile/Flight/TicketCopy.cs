/*
 * Shows the outcome of a booking. The activity takes the booking response passed in its intent and
 * tries to parse it as a list of TicketDetail. If that gives no tickets, it shows the raw text;
 * otherwise it shows a status line plus one grid row per ticket. TicketCopyAdapter feeds the grid,
 * binding each ticket's PNRs, passenger, ticket number, sector, departure, airline, cost and
 * status to a BookingMessage row, and menu handling goes to Misc.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace b2bMobile.Flight
{
    [Activity(Label = "Ticket Copy", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TicketCopy : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.ActionBar);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#ffffff")));
            SetContentView(Resource.Layout.TIcketCopyGrid);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#b21e55")));

            // A missing extra becomes an empty string, so the message view below is never given
            // null.
            string BookingResponse = Intent.GetStringExtra("BookingResponse") ?? "";
            TextView tvMessage = FindViewById<TextView>(Resource.Id.tvmessage);
            List<TicketDetail> tickets = null;
            // A response that is not JSON, such as a plain text message, throws JsonException
            // here. The exception is swallowed so the check below can show that text as it is.
            try
            {
                tickets = JsonConvert.DeserializeObject<List<TicketDetail>>(BookingResponse);
            }
            catch (JsonException)
            {
            }
            // No tickets, whether the text did not parse or parsed to an empty list, leaves the
            // raw response as the only thing shown, and the grid gets no adapter.
            if (tickets == null || tickets.Count == 0)
            {
                tvMessage.Text = BookingResponse;
                return;
            }
            // Status and order id are read from the first ticket only. With three tickets, the
            // line shows tickets[0]'s values, while each grid row still shows its own status.
            tvMessage.Text = "Booking " + tickets[0].Status + ". Order Id: " + tickets[0].OrderId;
            GridView gvTicket = FindViewById<GridView>(Resource.Id.gvCtrlTicketCopy);
            gvTicket.Adapter = new TicketCopyAdapter(this, tickets);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            Misc.OnOptionsItemSelected(item, this);
            // Returns true whatever Misc does, so every menu item counts as handled.
            return true;
        }
    }

    public class TicketCopyAdapter : BaseAdapter<TicketDetail>
    {
        Context _CurrentContext;
        List<TicketDetail> OBJTKT;

        public TicketCopyAdapter(Context currentContext, List<TicketDetail> TicketInfo)
        {
            _CurrentContext = currentContext;
            OBJTKT = TicketInfo;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TicketDetail t = OBJTKT[position];
            if (convertView == null)
            {
                // A new row is inflated only when the grid offers no recycled one.
                convertView = LayoutInflater.From(_CurrentContext).Inflate(Resource.Layout.BookingMessage, null);
            }
            // All ten fields are set on every call, so a recycled row never keeps text from the
            // ticket it showed before.
            convertView.FindViewById<TextView>(Resource.Id.tvgdspnr).Text = t.GdsPnr;
            convertView.FindViewById<TextView>(Resource.Id.tvairlinepnr).Text = t.AirlinePnr;
            convertView.FindViewById<TextView>(Resource.Id.tvpaxname).Text = t.PaxName;
            convertView.FindViewById<TextView>(Resource.Id.tvpaxtype).Text = t.PaxType;
            convertView.FindViewById<TextView>(Resource.Id.tvticketno).Text = t.TicketNumber;
            convertView.FindViewById<TextView>(Resource.Id.tvsector).Text = t.SECTOR;
            convertView.FindViewById<TextView>(Resource.Id.tvsdepdate).Text = t.DEPDATE + " " + t.DEPTIME;
            convertView.FindViewById<TextView>(Resource.Id.tvairline).Text = t.VC;
            convertView.FindViewById<TextView>(Resource.Id.tvscost).Text = t.TotalBookingCost;
            convertView.FindViewById<TextView>(Resource.Id.tvstatus).Text = t.Status;
            return convertView;
        }

        public override int Count
        {
            get { return OBJTKT.Count; }
        }

        public override TicketDetail this[int position]
        {
            get { return OBJTKT[position]; }
        }
    }
}
