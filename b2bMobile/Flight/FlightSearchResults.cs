/*
 * Carries one flight row from the search service's JSON. roundTripFlight sorts these rows by
 * TotalFare, groups them into itineraries by LineNumber, and serializes the chosen rows back to
 * JSON for the next screen.
 */
namespace b2bMobile.Flight
{
    /// <summary>A flight row as the service's Availibility returns it (JSON).</summary>
    public class FlightSearchResults
    {
        /// <summary>
        /// Rows with equal LineNumber are legs of one itinerary. Choosing any of them in
        /// roundTripFlight selects every row sharing the number; for example, rows with LineNumber
        /// 4 at positions 2 and 3 are taken together.
        /// </summary>
        public int LineNumber { get; set; }
        public int Child { get; set; }
        public int Infant { get; set; }
        public string Leg { get; set; }
        public string Flight { get; set; }
        public string OrgDestFrom { get; set; }
        public string OrgDestTo { get; set; }
        public string DepartureTime { get; set; }
        public string ArrivalTime { get; set; }
        public string Departure_Date { get; set; }
        public string DepartureTerminal { get; set; }
        public string ArrivalTerminal { get; set; }
        public string DepartureCityName { get; set; }
        public string ArrivalCityName { get; set; }
        public string FlightIdentification { get; set; }
        public string MarketingCarrier { get; set; }
        public string OperatingCarrier { get; set; }
        public string ValiDatingCarrier { get; set; }
        public string AirLineName { get; set; }
        public string Stops { get; set; }
        public string TotDur { get; set; }
        public string AdtFareType { get; set; }
        /// <summary>
        /// This is the sort key for the result grids, which list the lowest total first.
        /// </summary>
        public double TotalFare { get; set; }
        public double NetFare { get; set; }
        public double TotMrkUp { get; set; }
        public double TotDis { get; set; }
        public double TotCB { get; set; }
        public double TotTds { get; set; }
        public double AdtBfare { get; set; }
        public double AdtFSur { get; set; }
        public double AdtTax { get; set; }
        public double ChdBFare { get; set; }
        public double ChdFSur { get; set; }
        public double ChdTax { get; set; }
        public double InfBfare { get; set; }
        public double InfFSur { get; set; }
        public double InfTax { get; set; }
    }
}
