/*
 * Holds one ticket's booking record, from order id, PNRs and status through passenger, ticket
 * number, cost, VC and departure details. Every field, including dates, times and the cost, is a
 * string.
 */
using Android.Widget;
namespace b2bMobile
{
    public class TicketDetail
    {
        public string OrderId { get; set; }
        public string GdsPnr { get; set; }
        public string AirlinePnr { get; set; }
        public string Status { get; set; }
        public string BookingDate { get; set; }
        public string BookingTime { get; set; }
        public string PaxName { get; set; }
        public string PaxType { get; set; }
        public string TicketNumber { get; set; }
        public string TotalBookingCost { get; set; }
        public string VC { get; set; }
        public string DEPDATE { get; set; }
        public string DEPTIME { get; set; }
        public string SECTOR { get; set; }
    }
}
