using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Security.Cryptography;

namespace b2bMobile
{
    [Activity(Label = "ConfirmationMessage", MainLauncher = false, Theme = "@style/CustomTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ConfirmationMessage : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
// Create your application here
            RequestWindowFeature(WindowFeatures.OverlayActionBar);
            // The overlay action bar is requested before this call because Android refuses window
            // features once content is set.
            SetContentView(Resource.Layout.ConfirmationMessage);
            TextView message = FindViewById<TextView>(Resource.Id.message);
            // The text is fixed; nothing is read from the intent or the saved settings.
            message.Text = "Your user Id is USR0001.You are still inactive.";
        }
    }
}
