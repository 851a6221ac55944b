/*
 * End-to-end xUnit tests of the money features: mobile, bill, DTH and broadband recharges, the
 * recharge report, deposit uploads and their report, card payments through a gateway, and deal
 * sheets. Each test sends a step list through SignedIn or SignedInAs to Run, or to RunCutOff for a
 * final step expected to fail. The tests then search the returned Text and Last for messages and
 * report rows. The class shares the "app" collection's ServerFixture. One test changes its
 * GatewayPays flag and restores it before finishing.
 */
using Xunit;
using static b2bMobile.Tests.Device;

namespace b2bMobile.Tests
{
    [Collection("app")]
    public class MoneyTests
    {
        readonly ServerFixture server;
        public MoneyTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void MobileRechargeAndBillAreCheckedConfirmedAndReported()
        {
            // Each bad input is followed by Done and then a dismiss: an empty number, an 11-digit
            // number, a 6-digit number and a zero amount. The bill tab then checks for a missing
            // circle. Its confirm dialog is cancelled once and accepted once, and a plain recharge
            // is confirmed before the report opens.
            var run = Run(server, SignedIn("tap btnRecharge", "item gridviewRecharge 1", "tap btnDone", "tap Button_Dismiss", "type etMsNo 98100000123", "type etMsNo 981000",
                "tap btnDone", "tap Button_Dismiss", "type etMsNo 9810000012", "type etAmount 0", "tap btnDone", "tap Button_Dismiss", "tap btnBill", "type etAmount 150", "tap btnDone",
                "tap Button_Dismiss", "select etcircle 5", "tap btnDone", "button Cancel", "tap btnDone", "button OK", "tap Button_Dismiss", "tap btnRecharge", "tap btnDone", "button OK",
                "start b2bMobile.UtilityRechargeReport"));
            Assert.Contains("tvmsg: \"Please enter Mobile No.\"", run.Text);
            Assert.Contains("EditText etMsNo: \"9810000012\" error \"please enter valid mobile no.\"", run.Text);
            Assert.Contains("tvmsg: \"Please enter valid 10 digit Mobile No.\"", run.Text);
            Assert.Contains("tvmsg: \"Please enter valid Amount.\"", run.Text);
            Assert.Contains("tvmsg: \"Please select circle.\"", run.Text);
            // The confirm dialog lists the number and amount on separate lines, with OK before
            // Cancel.
            Assert.Contains("dialog: \"Please Confirm.\" \"Mobile No.: 9810000012\\nAmount: 150\" [OK] [Cancel]", run.Text);
            Assert.Contains("Bill payment successful.\\nOrder Id: RC", run.Text);
            Assert.Contains("Operator: Airtel\\nCircle: Delhi", run.Text);
            Assert.Contains("tvmsg: \"Recharge successful.\\nOrder Id: RC", run.Text);
            Assert.Contains("TextView tvMsNoDTHNo: \"Airtel\"", run.Last);
            Assert.Contains("TextView tvOrderid: \"9810000012\"", run.Last);
            Assert.Contains("TextView tvAmount: \"150\"", run.Last);
        }

        [Fact]
        public void RechargeReportSaysNoRecordOnlyWhenThereIsNone()
        {
            // On the first report visit this agent has no recharges. The test backs out, makes one
            // recharge, and reopens the report, so the no-record dialog should appear only the
            // first time.
            var run = Run(server, SignedInAs("AG1002", "north@123", "tap btnReport", "tap btnUtilityReport",
                "button OK", "back", "back", "back", "tap btnRecharge", "item gridviewRecharge 1", "type etMsNo 9123456780", "type etAmount 99", "tap btnDone", "button OK",
                "tap Button_Dismiss", "back", "back", "tap btnReport", "tap btnUtilityReport"));
            // The report screen must open straight after the tap, with no other output between
            // them.
            Assert.Contains("$ tap btnUtilityReport\n== b2bMobile.UtilityRechargeReport", run.Text);
            Assert.Contains("dialog: \"Message\" \"No Record Found\" [OK]", run.Text);
            Assert.Contains("TextView tvOrderid: \"9123456780\"", run.Last);
            // Last covers only the second visit, which now has a row and so must show no dialog.
            Assert.DoesNotContain("dialog:", run.Last);
            var offline = RunCutOff(SignedIn("tap btnReport"), "tap btnUtilityReport");
            Assert.Contains("toast: Please try again.....", offline.Last);
        }

        [Fact]
        public void DthAndBroadbandSendTheirServiceAndOperatorCode()
        {
            // One recharge is made on the DTH tab and one on the BroadBand tab. Each confirm text
            // is expected to name the operator, and the DTH one also names the circle.
            var run = Run(server, SignedIn("tap btnRecharge", "tab 1", "item gridviewRecharge 4", "type etMsNo 1234567", "type etAmount 300", "tap btnDone", "button OK",
                "tap Button_Dismiss", "tab 2", "item gridviewRecharge 0", "type etMsNo 55501", "type etAmount 500", "tap btnDone", "button OK"));
            Assert.Contains("tabs: 0:Recharge *1:DTH 2:BroadBand", run.Text);
            // From the DTH tab onward the bill button must not appear.
            Assert.DoesNotContain("btnBill", run.Text.Substring(run.Text.IndexOf("$ tab 1")));
            Assert.Contains("Operator: TATASKY  TV DTH\\nCircle: ALL\\nNumber: 1234567", run.Text);
            Assert.Contains("Operator: TATAPHOTON\\nNumber: 55501\\nAmount: Rs. 500", run.Last);
        }

        [Fact]
        public void UploadChecksEachModeAndIsReported()
        {
            // Upload is pressed after each missing field, in the order the form checks them: mode,
            // city, then office. A cash deposit is then submitted, followed by a cheque deposit
            // with a chosen bank and cheque date. Finally the upload report is opened.
            var run = Run(server, SignedIn("menu MenuUpload", "type AmountTxt 2500", "tap UploadBtn", "tap Button_Dismiss", "select DepositeTypeSpinner 1", "tap UploadBtn",
                "tap Button_Dismiss", "type DepositeCity Delhi", "tap UploadBtn", "tap Button_Dismiss", "select OfficeSpinner 1", "type ConcernPerson Amit", "type RemarkTxt cash",
                "tap radioadjustment", "tap UploadBtn", "tap Button_Dismiss", "select DepositeTypeSpinner 2", "type AmountTxt 700", "tap UploadBtn", "tap Button_Dismiss", "select BankSpinner 2",
                "type ChequeNoTxt 445566", "type BankName Canara", "type BankAreaCode 110", "type RemarkTxt cheque", "tap btnchq", "date 2026-12-01", "tap UploadBtn", "tap Button_Dismiss",
                "back", "tap btnReport", "tap btnUploadAmountReport"));
            Assert.Contains("tvmsg: \"Please select payment mode\"", run.Text);
            Assert.Contains("tvmsg: \"Please enter deposite city.\"", run.Text);
            Assert.Contains("tvmsg: \"Please select office.\"", run.Text);
            Assert.Contains("Spinner BankSpinner: \"ICICI Bank\"", run.Text);
            Assert.Contains("tvmsg: \"Please select bank name.\"", run.Text);
            Assert.Contains("tvmsg: \"Payment upload submitted sucessfully\"", run.Text);
            Assert.Contains("TextView uploadMode: \"Cash\"", run.Last);
            Assert.Contains("TextView amountValue: \"RS 2500\"", run.Last);
            Assert.Contains("TextView status: \"ADPending\"", run.Last);
            Assert.Contains("TextView amountValue: \"RS 700\"", run.Last);
            // A zero amount is sent so the server refuses the upload. The mode is then switched to
            // cheque and back to cash. The cash fields, city and deposit date, are expected to
            // keep their values.
            var refused = Run(server, SignedIn("menu MenuUpload", "type AmountTxt 0", "select DepositeTypeSpinner 1", "type DepositeCity Delhi", "tap pickDate", "date 2026-11-20",
                "select OfficeSpinner 1", "type ConcernPerson Amit", "type RemarkTxt cash", "tap UploadBtn", "tap Button_Dismiss",
                "select DepositeTypeSpinner 2", "tap btnchq", "date 2026-12-01", "select DepositeTypeSpinner 1"));
            Assert.Contains("tvmsg: \"Payment upload is unsucessfull . Please try again.\"", refused.Text);
            // The picked cheque date is shown day first, with slashes.
            Assert.Contains("EditText ChequeDateTxt: \"01/12/2026\"", refused.Text);
            Assert.Contains("EditText DepositeCity: \"Delhi\"", refused.Last);
            Assert.Contains("EditText DepositeDate: \"20/11/2026\"", refused.Last);
        }

        [Fact]
        public void UploadChoiceIsHiddenForOtherDistributorsWhoHaveNoUploads()
        {
            var run = Run(server, SignedInAs("AG1002", "north@123", "menu MenuUpload", "back", "tap btnReport", "tap btnUploadAmountReport"));
            Assert.DoesNotContain("radioGroup", run.Text);
            Assert.Contains("dialog: \"Message\" \"No Record Found\" [OK]", run.Last);
        }

        /// <summary>
        /// These are the shared card-payment steps. The first Done comes before the name and amount
        /// are filled in, so the first-name check fires. Submit and Done are then followed by OK on
        /// the confirm dialog.
        /// </summary>
        static readonly string[] Card = { "menu MenuUpload", "tap radioButton1", "tap cpDone", "tap Button_Dismiss", "type cpfname Rohan", "type cplname Mehta", "type cpAmount 1000", "tap cpSubmit", "tap cpDone", "button OK" };

        [Fact]
        public void CardPaymentIsDeclinedByTheGateway()
        {
            var run = Run(server, SignedIn(Card));
            Assert.Contains("tvmsg: \"Please enter first name.\"", run.Text);
            Assert.Contains("TextView cpPGCharges: \"PLEASE NOTE: Additional Payment Fee of Rs. 15 and service tax Rs. 2.7 will be charged.\"", run.Text);
            Assert.Contains("\"Upload amount on your PelleTro account will be Rs. 982.3\" [OK] [Cancel]", run.Text);
            Assert.Contains("== b2bMobile.Agent.PGResponse", run.Last);
            Assert.Contains("TextView cpStatus: \"FAILED\"", run.Last);
            Assert.Contains("TextView cpMessage: \"Payment upload unsuccessfull.", run.Last);
            // When the final Done is cut off, the entered amount must still be in the field beside
            // the error.
            var offline = RunCutOff(SignedIn("menu MenuUpload", "tap radioButton1", "type cpfname Rohan", "type cplname Mehta", "type cpAmount 1000"), "tap cpDone");
            Assert.Contains("tvmsg: \"We are unable to process your payment at the moment. Please try again.\"", offline.Last);
            Assert.Contains("EditText cpAmount: \"1000\"", offline.Last);
        }

        [Fact]
        public void CardPaymentUploadsWhenTheGatewayPays()
        {
            // GatewayPays lives on the shared server. The finally block sets it back to false even
            // if an assertion fails, because the decline test expects the default.
            server.Server.GatewayPays = true;
            try
            {
                var run = Run(server, SignedIn(Card));
                Assert.Contains("TextView cpStatus: \"SUCCESS\"", run.Last);
                Assert.Contains("TextView cpMessage: \"Payment uploaded successfully.", run.Last);
            }
            finally { server.Server.GatewayPays = false; }
        }

        [Fact]
        public void DealSheetsListTheAgentsDeals()
        {
            // The domestic and international deal sheets are opened both from tabs and by direct
            // start. The test then backs out to the reports screen, where the bus report is
            // expected to show a coming-soon toast.
            var run = Run(server, SignedIn("tap btnDealSheet", "tab 1", "start b2bMobile.Flight.DomesticDealSheet", "start b2bMobile.Flight.InternationalDealSheet", "back", "back", "back", "tap btnReport", "tap btnNavBus"));
            Assert.Contains("tabs: *0:Domestic 1:International", run.Text);
            Assert.Contains("TextView txtdealsheet_CashBack: \"100\"", run.Text);
            Assert.Contains("TextView txtdealsheet_Plb: \"2\"", run.Text);
            // The text is cut at the direct start of the domestic sheet so that the airline and
            // PLB checks come from that screen alone.
            var own = run.Text.Substring(run.Text.IndexOf("$ start b2bMobile.Flight.DomesticDealSheet"));
            Assert.Contains("TextView txtdealsheet_Airline: \"SG\"", own);
            Assert.Contains("TextView txtdealsheet_PlbYQ: \"1\"", own);
            Assert.Contains("toast: Comming Soon!", run.Last);
        }
    }
}
