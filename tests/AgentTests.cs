using Xunit;
using static b2bMobile.Tests.Device;

namespace b2bMobile.Tests
{
    /// <summary>
    /// Tests in this collection share one running server and, being one xUnit collection, run one
    /// after another.
    /// </summary>
    [Collection("app")]
    public class AgentTests
    {
        readonly ServerFixture server;
        public AgentTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void StartOpensLoginAndItsScreens()
        {
            // The app opens on the login screen. "start" opens an activity directly, so screens
            // not reached by taps are checked in the same run.
            var run = Run(server, "tap txtcallus", "tap btnforgotpwd", "back", "tap btnagentRegister", "start b2bMobile.MainActivity", "tap myButton", "tap myButton", "start b2bMobile.ConfirmationMessage");
            Assert.Equal(0, run.ExitCode);
            Assert.StartsWith("== b2bMobile.Login \"TravelHubB2B\"", run.Text);
            Assert.Contains("$ tap txtcallus\n== b2bMobile.Login", run.Text);
            Assert.Contains("$ tap btnforgotpwd\n== b2bMobile.ForgotPassword", run.Text);
            Assert.Contains("$ back\n== b2bMobile.Login", run.Text);
            Assert.Contains("Spinner ddlAgntReg_title: \"Mr\"", run.Text);
            Assert.Contains("Spinner ddlAgenReg_SalesPerson: \"Select Sales Ref\"", run.Text);
            Assert.Contains("Button myButton: \"2 clicks!\"", run.Text);
            Assert.Contains("TextView message: \"Your user Id is USR0001.You are still inactive.\"", run.Last);
        }

        [Fact]
        public void SignInReachesDashboardWithAgencyName()
        {
            var run = Run(server, SignIn);
            Assert.Contains("== b2bMobile.Dashboard", run.Last);
            Assert.Contains("TextView welcomeNote: \"Spring Holidays\"", run.Last);
        }

        [Fact]
        public void SignInRefusesUnknownIdAndWrongPassword()
        {
            var run = Run(server, "type txtAgntLogin_Username AG9999", "type txtAgntLogin_Password demo@123", "tap btnAgntLogin_login", "tap Button_Dismiss",
                "type txtAgntLogin_Username AG1001", "type txtAgntLogin_Password wrong", "tap btnAgntLogin_login");
            Assert.Contains("TextView tvmsg: \"Your userid seems to be incorrect\"", run.Text);
            Assert.Contains("$ tap Button_Dismiss\n== b2bMobile.Login", run.Text);
            // Only the 400 characters after the dismiss are searched. Substring throws if the
            // output ends sooner.
            Assert.DoesNotContain("dialog:", run.Text.Substring(run.Text.IndexOf("$ tap Button_Dismiss"), 400));
            Assert.Contains("TextView tvmsg: \"Your password seems to be incorrect\"", run.Last);
            // With nothing before the cut, the server is down for the whole sign-in, so it fails
            // on the network.
            var offline = RunCutOff(new string[0], SignIn);
            Assert.Contains("== b2bMobile.Login", offline.Last);
            Assert.Contains("TextView tvmsg: \"Please Check Internet connectivity and try again.\"", offline.Last);
        }

        [Fact]
        public void BalanceShowsCreditLimitAndCloses()
        {
            // Only the currency prefix is pinned, so the amount may change with the data.
            var run = Run(server, SignedIn("menu MenuBalance", "tap crLmCancel"));
            Assert.Contains("TextView CrLimit: \"INR ", run.Text);
            Assert.Contains("== b2bMobile.Dashboard", run.Last);
        }
    }
}
