/*
 * Drives the agent screens of the app end to end. Each test feeds typed, tapped, selected and menu
 * commands to the device and then checks the printed transcript. The Text property holds the whole
 * run, so messages shown partway through are searched there, while Last holds only the screen
 * after the final command. RunCutOff cases let a sign-in or nothing run first and then take the
 * server away, so the failure paths are checked without a live network. The last test calls the
 * flight counter helpers directly.
 */
using System;
using Xunit;
using static b2bMobile.Tests.Device;

namespace b2bMobile.Tests
{
    /// <summary>
    /// Joins the collection that shares one server fixture, and xUnit runs the tests of one
    /// collection one after another, so runs never overlap on that server.
    /// </summary>
    [Collection("app")]
    public class AgentJobTests
    {
        readonly ServerFixture server;
        public AgentJobTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void ForgotPasswordChecksFieldsAndAsksTheServer()
        {
            // Four submits in turn: an empty form, a bad email, valid details, then the same id
            // and email with another mobile number; each dialog is dismissed before the next
            // typing.
            var run = Run(server, "tap btnforgotpwd", "tap btnpwd_Submit", "tap Button_Dismiss",
                "type txtpwd_Agentid AG1001", "type txtpwd_MobileNo 9810000001", "type txtpwd_Email not-an-email", "tap btnpwd_Submit", "tap Button_Dismiss",
                "type txtpwd_Email rohan@springholidays.example", "tap btnpwd_Submit", "tap Button_Dismiss",
                "type txtpwd_Agentid AG1001", "type txtpwd_MobileNo 9999999999", "type txtpwd_Email rohan@springholidays.example", "tap btnpwd_Submit");
            Assert.Contains("tvmsg: \"Please enter agentid.\"", run.Text);
            Assert.Contains("tvmsg: \"Please email Id seems to be incorrect.\"", run.Text);
            Assert.Contains("tvmsg: \"Your password has been sent to your email id rohan@springholidays.example.\"", run.Text);
            // The last request, with the changed mobile number, ends on the failure message, and
            // the agent id field is empty on that final screen.
            Assert.Contains("tvmsg: \"Password unable to send your email id . Please contact to administrator.   \"", run.Last);
            Assert.Contains("EditText txtpwd_Agentid: \"\"", run.Last);
            // Nothing runs before the cut, so the server is already down when the valid form is
            // submitted, and the same failure message must appear.
            var offline = RunCutOff(new string[0], "tap btnforgotpwd", "type txtpwd_Agentid AG1001", "type txtpwd_MobileNo 9810000001", "type txtpwd_Email rohan@springholidays.example", "tap btnpwd_Submit");
            Assert.Contains("tvmsg: \"Password unable to send your email id . Please contact to administrator.   \"", offline.Last);
        }

        /// <summary>
        /// The first tap opens the form from the sign-in screen and the last tap submits it; only
        /// the email, the mobile and the password confirmation vary between callers.
        /// </summary>
        static string[] Registration(string email, string mobile, string confirm)
        {
            return new[] { "tap btnagentRegister", "select ddlAgenReg_SalesPerson 1", "type txtAgntReg_FirstName Kavya", "type txtAgntReg_LastName Iyer", "type txtAgntReg_Address 4 MG Road",
                "type txtAgntReg_Country India", "type txtAgntReg_State Karnataka", "type txtAgntReg_City Bengaluru", "type txtpwd_MobileNo " + mobile, "type txtpwd_Email " + email,
                "type txtAgntReg_AgencyName Kavya Tours", "type txtAgntReg_PanNo ABCPI1234Q", "type txtpwd_Password secret1", "type txtpwd_ConfirmPassword " + confirm, "tap btnagentRegister" };
        }

        [Fact]
        public void RegistrationCreatesAnInactiveAgentOnce()
        {
            // A random six-character suffix gives an email the server has not seen yet, so the
            // first attempt is not met by the already-registered reply.
            var email = "kavya" + Guid.NewGuid().ToString("N").Substring(0, 6) + "@example.com";
            // The mobile is 97 followed by the tick count modulo 100000000: ticks ending 12345678
            // give 9712345678, and a smaller remainder gives a shorter number.
            var first = Run(server, Registration(email, "97" + DateTime.Now.Ticks % 100000000, "secret1"));
            Assert.Matches("TextView txtAgntThank_Title: \"Your user Id is AG\\d+.You are still inactive.\"", first.Last);
            // The repeat keeps the email but uses a different fixed mobile, and it must still be
            // refused.
            var again = Run(server, Registration(email, "9700000000", "secret1"));
            Assert.Contains("tvmsg: \"You Have Alreday Registered with TravelHub\"", again.Last);
        }

        [Fact]
        public void RegistrationStopsAtTheFirstMissingOrWrongField()
        {
            // The first tap opens the form and the second submits it empty. After the first name
            // is filled in, the next submit names the last name, so only the first failing field
            // is reported.
            var run = Run(server, "tap btnagentRegister", "tap btnagentRegister", "tap Button_Dismiss", "type txtAgntReg_FirstName Kavya", "tap btnagentRegister");
            Assert.Contains("tvmsg: \"Please enter first name.\"", run.Text);
            Assert.Contains("tvmsg: \"Please enter last name.\"", run.Last);
            var bad = Run(server, Registration("kavya.example.com", "9700000001", "secret1"));
            Assert.Contains("tvmsg: \"Please email Id seems to be incorrect.\"", bad.Last);
            // The confirmation differs from the password only in letter case, and the mismatch
            // message is still expected.
            var unequal = Run(server, Registration("k@example.com", "9700000001", "SECRET1"));
            Assert.Contains("tvmsg: \"Password and confirmation password are not matching. \"", unequal.Last);
            // With the server down from the start, a fully valid form leads to the result screen
            // with the failure title rather than to a dialog.
            var offline = RunCutOff(new string[0], Registration("k@example.com", "9700000001", "secret1"));
            Assert.Contains("TextView txtAgntThank_Title: \"Your registration has been Unsucessfull.Please try again.\"", offline.Last);
        }

        [Fact]
        public void DashboardButtonsAndMenu()
        {
            // Bus stays on the dashboard, report opens the reports screen and back returns from
            // it. The contact and email menu items fire call and send intents, and after logout
            // the profile screen is started directly.
            var run = Run(server, SignedIn("tap btnBus", "tap btnHotel", "tap btnReport", "back", "menu menucontactus", "menu txtpwd_Email", "menu MenuProfile", "menu menudashboard", "menu MenuLogout", "start b2bMobile.Agent.Profile"));
            // The screen heading printed right after the bus tap is still the dashboard.
            Assert.Contains("$ tap btnBus\n== b2bMobile.Dashboard", run.Text);
            Assert.Contains("toast: Comming Soon!", run.Text);
            Assert.Contains("== b2bMobile.AppReports", run.Text);
            Assert.Contains("intent: android.intent.action.CALL tel:01100000000", run.Text);
            Assert.Contains("intent: android.intent.action.SEND type=message/rfc822 android.intent.extra.EMAIL=info@travelhub.example", run.Text);
            Assert.Contains("$ menu menudashboard\n== b2bMobile.Dashboard", run.Text);
            Assert.Contains("$ menu MenuLogout\n== b2bMobile.Login", run.Text);
            // Once signed out, the directly started profile must not show the signed-in agency
            // name.
            Assert.DoesNotContain("profAgnName: \"Spring", run.Last);
        }

        [Fact]
        public void ProfileShowsTheSignedInAgent()
        {
            var run = Run(server, SignedIn("menu MenuProfile"));
            Assert.Contains("TextView profAgnName: \"Spring Holidays\"", run.Last);
            Assert.Contains("TextView profName: \"Rohan Mehta\"", run.Last);
            Assert.Contains("TextView profMob: \"9810000001\"", run.Last);
            Assert.Contains("TextView profPan: \"ABCPM1234K\"", run.Last);
            Assert.Contains("TextView profEmail: \"rohan@springholidays.example\"", run.Last);
            // Only the credit format is checked: digits, an optional decimal part and the /-
            // suffix.
            Assert.Matches("TextView profCredit: \"\\d+(\\.\\d+)?/-\"", run.Last);
            // The second agent has no PAN on record, so that field prints empty.
            var noPan = Run(server, SignedInAs("AG1002", "north@123", "menu MenuProfile"));
            Assert.Contains("TextView profPan: \"\"", noPan.Last);
            Assert.Contains("TextView profEmail: \"anita@northerntrails.example\"", noPan.Last);
            Assert.Matches("TextView profCredit: \"\\d+(\\.\\d+)?/-\"", noPan.Last);
            // Signing in runs while the server is up; the profile request after the cut fails and
            // a retry toast is shown.
            var offline = RunCutOff(SignIn, "menu MenuProfile");
            Assert.Contains("toast: Please try again.....", offline.Last);
        }

        [Fact]
        public void CountersKeepTheirBounds()
        {
            // commonSub never goes below 1 and otherwise subtracts one: 1 stays 1 and 3 gives 2.
            Assert.Equal("1", Flight.clsCommon.commonSub("1"));
            Assert.Equal("2", Flight.clsCommon.commonSub("3"));
            // commonChildAdd caps at its second argument: 7 with limit 7 stays 7, while 1 gives 2.
            Assert.Equal("7", Flight.clsCommon.commonChildAdd("7", 7));
            Assert.Equal("2", Flight.clsCommon.commonChildAdd("1", 7));
            // commonChildSub stops at 0, while commonAdd shows no limit here: 3 gives 4.
            Assert.Equal("0", Flight.clsCommon.commonChildSub("0"));
            Assert.Equal("4", Flight.clsCommon.commonAdd("3"));
            // The date text is read day first, then month, then year.
            Assert.Equal(new DateTime(2026, 12, 20), Flight.clsCommon.convertDate("20-12-2026"));
            // The index is zero-based, so 1 picks the part after the first separator.
            Assert.Equal("BOM", Flight.clsCommon.commonSplit("DEL/BOM", '/', 1));
        }
    }
}
