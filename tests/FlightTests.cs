/*
 * End-to-end xUnit tests of the app's flight features: search, results, return trips, fare
 * summary, booking and reports. Each test builds a list of text steps, usually through SignedIn,
 * SignedInAs or the local Search helper. It passes them to Run, or to RunCutOff with the last step
 * given separately, and then checks the returned Text and Last strings for expected screen
 * content. The assertions rely on Text holding every step's output, with each step marked by a "$
 * " line. Many tests cut Text between two such markers so that a check applies to one stage only.
 */
using System;
using System.Linq;
using Xunit;
using static b2bMobile.Tests.Device;

namespace b2bMobile.Tests
{
    /// <summary>
    /// Every test class in the "app" collection shares one ServerFixture instance, and xUnit runs
    /// those classes one after another rather than in parallel. Server state such as bookings and
    /// balances can therefore carry over between tests.
    /// </summary>
    [Collection("app")]
    public class FlightTests
    {
        /// <summary>
        /// This is the shared fixture that xUnit injects through the constructor. Every Run call
        /// receives it.
        /// </summary>
        readonly ServerFixture server;
        public FlightTests(ServerFixture server) { this.server = server; }
        /// <summary>
        /// Both dates are computed once when the class loads, ten and fourteen days after today.
        /// They are kept as yyyy-MM-dd text so they can be appended to "pick CustomCalendar" steps.
        /// </summary>
        static readonly string Day = DateTime.Today.AddDays(10).ToString("yyyy-MM-dd");
        static readonly string Back = DateTime.Today.AddDays(14).ToString("yyyy-MM-dd");

        /// <summary>
        /// Opens the flight screen, sets the departure date to Day, then appends the caller's steps
        /// and signs in first. For example, Search("tap btnSearch") yields four steps before
        /// SignedIn wraps them.
        /// </summary>
        static string[] Search(params string[] more)
        {
            return SignedIn(new[] { "tap btnFlight", "tap TableRow01D", "pick CustomCalendar " + Day }.Concat(more).ToArray());
        }

        [Fact]
        public void SearchPicksCitiesAndDates()
        {
            // The destination is typed into the city picker and the first suggestion is taken. The
            // departure and return dates are then picked, so one run covers both calendar fields.
            var run = Run(server, SignedIn("tap btnFlight", "tap TableLayout02", "type etcircle goa", "item circle 0", "tap TableRow01D", "pick CustomCalendar " + Day, "tap TableRow01A", "pick CustomCalendar " + Back));
            Assert.Contains("[0] TextView: \"Goa(GOI),IN\"", run.Text);
            Assert.Contains("TextView txtTo: \"GOI\"", run.Last);
            Assert.Contains("TextView tvToCity: \"GOA\"", run.Last);
            // The calendar field shows only the day of the month. The expected text is
            // DateTime.Parse(Day).Day, so a Day falling on the 25th expects "25".
            Assert.Contains("TextView txtCal: \"" + DateTime.Parse(Day).Day + "\"", run.Last);
            Assert.Contains("TextView txtarrdate: \"" + DateTime.Parse(Back).Day + "\"", run.Last);
        }

        [Fact]
        public void SearchChecksTripTypeAndDates()
        {
            // The step taps checkgdsrtf while the trip is one-way, and the expected dialog asks
            // for a round trip instead.
            var rtf = Run(server, Search("tap tvOneway", "tap checkgdsrtf", "tap btnSearch"));
            Assert.Contains("dialog: \"Message\" \"Please select round trip\" [OK]", rtf.Last);
            var dates = Run(server, SignedIn("tap btnFlight", "tap TableRow01D", "pick CustomCalendar " + Back, "tap TableRow01A", "pick CustomCalendar " + Day, "tap TableRow01D", "pick CustomCalendar " + Back));
            Assert.Contains("TextView txtarrdate: \"" + DateTime.Parse(Back).AddDays(1).Day + "\"", dates.Last);
            var closed = Run(server, SignedIn("tap btnFlight", "tap TableLayout02", "tap tvACClose", "back"));
            Assert.Contains("== b2bMobile.Dashboard", closed.Last);
            // Two taps on infantplus leave the count at 1, so the default party is expected to
            // allow only one infant.
            var infants = Run(server, SignedIn("tap btnFlight", "tap infantplus", "tap infantplus"));
            Assert.Contains("TextView tvInfantCount: \"1\"", infants.Last);
            // Picking the second airline in the airline filter narrows the one-way search to a
            // single result.
            var airline = Run(server, Search("tap tvOneway", "tap txtId565Airline", "item circleAirline 1", "tap btnSearch"));
            Assert.Contains("\"Search Result\" \"1 Results\"", airline.Last);
            Assert.Contains("TextView textView4: \"6E-2134\"", airline.Last);
        }

        [Fact]
        public void OneWayResultsSortFilterAndSelect()
        {
            var run = Run(server, Search("tap tvOneway", "tap btnSearch", "item gvFlightResult 2", "slide rangeSlideView 4500 5000", "tap tblbtnSelect"));
            // The text is cut at the search step so that checks on result order ignore anything
            // shown earlier.
            var results = run.Text.Substring(run.Text.IndexOf("$ tap btnSearch"));
            Assert.Contains("\"Search Result\" \"3 Results\"", results);
            // The IndexOf positions must rise in this order, which checks that the three results
            // are listed sorted.
            Assert.True(results.IndexOf("\"6E-2134\"") < results.IndexOf("\"SG-8169\"") && results.IndexOf("\"SG-8169\"") < results.IndexOf("\"AI-865\""));
            // This step taps the third row, index 2, and the detail view is expected to show that
            // row's flight.
            var tapped = run.Text.Substring(run.Text.IndexOf("$ item gvFlightResult 2"));
            Assert.Contains("TextView txtflightNo: \"Air India\\nAI-865\"", tapped);
            // This is the text between the slide step and the select step, which is the list after
            // the 4500–5000 price filter.
            var filtered = run.Text.Substring(run.Text.IndexOf("$ slide"), run.Text.IndexOf("$ tap tblbtnSelect") - run.Text.IndexOf("$ slide"));
            Assert.Contains("\"SG-8169\"", filtered);
            Assert.DoesNotContain("\"6E-2134\"", filtered);
            // No "[1]" after the list header means only one row, index 0, survives the filter.
            Assert.DoesNotContain("[1]", filtered.Substring(filtered.IndexOf("gvFlightResult")));
            Assert.Contains("== b2bMobile.Flight.FlightActivity", run.Last);
        }

        [Fact]
        public void DomesticReturnChoosesOneEachWay()
        {
            // A round trip is searched, and the third outbound row is picked before continuing.
            // The second tab is then chosen, and a return flight is tapped before moving on to
            // passenger details.
            var run = Run(server, Search("tap TableRow01A", "pick CustomCalendar " + Back, "tap btnSearch", "item mTableFlight2 2", "tap btncontinue", "tab 1", "tap tablehead"));
            Assert.Contains("== b2bMobile.Flight.roundTripFlight", run.Text);
            // The asterisk marks the selected tab, which is expected to be the outbound leg when
            // the screen opens.
            Assert.Contains("tabs: *0:DEL-BOM 1:BOM-DEL", run.Text);
            Assert.Contains("TextView textView4f: \"Air India\\nAI-866\"", run.Text);
            Assert.Contains("== b2bMobile.PaxInfo", run.Last);
        }

        [Fact]
        public void InternationalReturnPairsBothLegs()
        {
            // Both the origin and destination cities are typed here, so the search is
            // international. The price slider then filters the paired results before one is
            // selected.
            var run = Run(server, SignedIn("tap btnFlight", "tap TableLayout02", "type etcircle dub", "item circle 0", "tap TableLayout01", "type etcircle del", "item circle 0",
                "tap TableRow01D", "pick CustomCalendar " + Day, "tap TableRow01A", "pick CustomCalendar " + Back, "tap btnSearch", "slide rangeSlideView 40000 50000", "tap tblbtnSelect"));
            var results = run.Text.Substring(run.Text.IndexOf("$ tap btnSearch"));
            Assert.Contains("TextView txtOperatorR: \"EK-510\"", results);
            var slid = run.Text.Substring(run.Text.IndexOf("$ slide"), run.Text.IndexOf("$ tap tblbtnSelect") - run.Text.IndexOf("$ slide"));
            Assert.Contains("TextView txtOperatorR: \"EK-510\"", slid);
            Assert.DoesNotContain("textView4: \"AI-995\"", slid);
            Assert.DoesNotContain("[1]", slid.Substring(slid.IndexOf("gvFlightResult")));
            Assert.Contains("TextView flightSummid: \"AI-995\"", run.Last);
            Assert.Contains("TextView flightSummid: \"AI-996\"", run.Last);
        }

        [Fact]
        public void FareSummaryShowsEachPassengerType()
        {
            // One child and one infant are added to the default party, so the summary should show
            // a row for each passenger type.
            var run = Run(server, Search("tap tvOneway", "tap childgdsplus", "tap infantplus", "tap btnSearch", "tap tblbtnSelect"));
            Assert.Contains("TableRow flightsummAdults", run.Last);
            Assert.Contains("TextView flightsummterminalFrom: \"T1\"", run.Last);
            Assert.Contains("TextView flighstsummadtmbf: \"4200\"", run.Last);
            Assert.Contains("TextView flighstsummadttax: \"1100\"", run.Last);
            // The child base fare 3150 is three quarters of the adult 4200, and the infant's 420
            // is a tenth of it.
            Assert.Contains("TextView flighstsummchdbf: \"3150\"", run.Last);
            Assert.Contains("TextView flighstsuminfbf: \"420\"", run.Last);
            Assert.Contains("TextView flighstadttotal: \"10845\"", run.Last);
        }

        [Fact]
        public void BookingIssuesTicketsAndReportsThem()
        {
            // Invalid or missing inputs are submitted one at a time, in the order the form checks
            // them: no passenger chosen, no first name, a malformed email, then no phone. Each
            // submit is followed by "back" to dismiss the message, and the booking is completed
            // before opening the flight report.
            var run = Run(server, Search("tap tvOneway", "tap btnSearch", "tap tblbtnSelect", "tap tablehead", "tap Button01", "back",
                "item gvObject 0", "tap savepax", "back", "type fname Rohan", "type lname Mehta", "tap savepax",
                "type etmailid rohan@example", "tap Button01", "back", "type etmailid rohan@example.com", "tap Button01", "back",
                "type etphone 9810000001", "tap Button01", "start b2bMobile.AppReports", "tap btnNavFlights"));
            Assert.Contains("tvmsg: \"Please select Adult1 information\"", run.Text);
            Assert.Contains("tvmsg: \"Please enter first name\"", run.Text);
            Assert.Contains("tvmsg: \"Please email Id seems to be incorrect.\"", run.Text);
            Assert.Contains("tvmsg: \"Please enter mobile no\"", run.Text);
            Assert.Contains("TextView tvpaxname: \"Mr Rohan Mehta\"", run.Text);
            Assert.Contains("TextView tvsector: \"DEL-BOM\"", run.Text);
            // The order number is read from the confirmation text so that the report row can be
            // matched to this booking.
            var order = System.Text.RegularExpressions.Regex.Match(run.Text, "Order Id: (ORD\\d+)").Groups[1].Value;
            Assert.Contains("TextView txtOrder: \"" + order + "(D)\"", run.Last);
            Assert.Contains("TextView txtExe: \"Vikram Singh\"", run.Last);
        }

        [Fact]
        public void ChildAndInfantAgesAreChecked()
        {
            // The child's date of birth is first one year ago, then five years ago. The infant's
            // is first tomorrow, then four years ago. Each date is saved, so both rejected and
            // accepted cases are recorded.
            var run = Run(server, Search("tap tvOneway", "tap childgdsplus", "tap infantplus", "tap btnSearch", "tap tblbtnSelect", "tap tablehead",
                "item gvObject 1", "type fname Tara", "type lname Mehta", "tap pickDate", "date " + DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd"), "tap savepax",
                "tap pickDate", "date " + DateTime.Today.AddYears(-5).ToString("yyyy-MM-dd"), "tap savepax",
                "item gvObject 2", "type fname Ira", "type lname Mehta", "tap pickDate", "date " + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), "tap savepax",
                "tap pickDate", "date " + DateTime.Today.AddYears(-4).ToString("yyyy-MM-dd"), "tap savepax", "back", "back"));
            Assert.Contains("TextView agemsg: \"Enter a valid DOB for Child\"", run.Text);
            // The child saved with the five-year-old date is listed as passenger index 1.
            Assert.Contains("[1] TextView ket: \"Mr, Tara, Mehta, ", run.Text);
            // This takes the first save after choosing the infant, up to the next date pick, which
            // is the output for the future date.
            var future = run.Text.Substring(run.Text.IndexOf("$ tap savepax", run.Text.IndexOf("$ item gvObject 2")));
            Assert.Contains("TextView agemsg: \"Enter a valid DOB for infant\"", future.Substring(0, future.IndexOf("$ tap pickDate")));
            // This takes the last save up to the first "back", which is the output for the
            // four-year-old date. That date is expected to be rejected too.
            var older = run.Text.Substring(run.Text.LastIndexOf("$ tap savepax"));
            Assert.Contains("TextView agemsg: \"Enter a valid DOB for infant\"", older.Substring(0, older.IndexOf("$ back")));
            Assert.Contains("== b2bMobile.Flight.FlightActivity", run.Last);
        }

        [Fact]
        public void RefusedBookingShowsTheServersMessageAndAgentWithoutTicketsGetsNone()
        {
            // The second agent has no ticketed bookings, so the flight report is expected to show
            // the no-record dialog.
            var none = Run(server, SignedInAs("AG1002", "north@123", "tap btnReport", "tap btnNavFlights"));
            Assert.Contains("dialog: \"Message\" \"No Record Found\" [OK]", none.Last);
            // Only the report step is passed separately to RunCutOff, and the expected result is
            // the app's retry toast.
            var offline = RunCutOff(SignedInAs("AG1002", "north@123", "tap btnReport"), "tap btnNavFlights");
            Assert.Contains("toast: Please try again.....", offline.Last);
            // The second agent books as a passenger. The server's refusal text about balance is
            // expected to be shown unchanged.
            var run = Run(server, SignedInAs("AG1002", "north@123", "tap btnFlight", "tap tvOneway", "tap btnSearch", "tap tblbtnSelect", "tap tablehead", "item gvObject 0",
                "type fname Anita", "type lname Rao", "tap savepax", "type etmailid anita@example.com", "type etphone 9810000002", "tap Button01"));
            Assert.Contains("TextView tvmessage: \"Booking failed: your balance is not sufficient", run.Last);
            // Here the final submit is the cut-off step. The app is then expected to warn that the
            // booking may have gone through rather than invite a retry.
            var cut = RunCutOff(Search("tap tvOneway", "tap btnSearch", "tap tblbtnSelect", "tap tablehead", "item gvObject 0", "type fname Rohan", "type lname Mehta", "tap savepax",
                "type etmailid rohan@example.com", "type etphone 9810000001"), "tap Button01");
            Assert.Contains("Your booking may be confirm.Instead of trying again, please contact our call centre", cut.Last);
        }
    }
}
