/*
 * Holds one row of the agent ticket report as strings, with create date and time kept apart;
 * AgentTicketReportAdapter reads these fields to fill each list row.
 */
namespace b2bMobile
{
    public class AgentTktReport
    {
        public string OrderId { get; set; }
        public string sector { get; set; }
        public string Status { get; set; }

        public string GdsPnr { get; set; }
        public string AirlinePnr { get; set; }

        public string VC { get; set; }
        public string TripType { get; set; }
        public string Trip { get; set; }
        public string TotalAfterDis { get; set; }
        public string ExecutiveId { get; set; }
        public string CreateDate { get; set; }
        public string CreatedTime { get; set; }
    }
}
