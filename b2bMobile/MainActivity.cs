/*
 * Non-launcher sample screen whose button shows how many times it was tapped; because count++ is a
 * post-increment, the first tap reads "1 clicks!", then "2 clicks!".
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
namespace b2bMobile
{
    [Activity(Label = "b2bMobile", MainLauncher = false, Icon = "@drawable/icon")]
    public class MainActivity : Activity
    {

        int count = 1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);
            Button button = FindViewById<Button>(Resource.Id.myButton);

            button.Click += (sender, e) => { button.Text = string.Format("{0} clicks!", count++); };


        }

    }
}
