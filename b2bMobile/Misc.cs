/*
 * Shared helpers: a network check, a handler that maps options-menu item ids to navigation or
 * actions, and a factory for the web service proxy. The menu handler is static and takes the
 * calling context, so an activity can forward its menu selections to it.
 */
using System;
using Android.Net;
using Android.Content;
using Android.Views;
using Android.Preferences;

namespace b2bMobile
{
    public class Misc
    {
        /// <summary>
        /// Returns true only when an active network exists and reports connected. A missing
        /// network, or any exception such as a failed cast, yields false.
        /// </summary>
        public bool IsConnected(Android.Content.Context context)
        {
            try
            {
                var connectivityManager = (ConnectivityManager)context.GetSystemService("connectivity");
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                return (activeConnection != null) && activeConnection.IsConnected;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// The ids are tested in sequence and the first match wins; an id matching none of them
        /// does nothing.
        /// </summary>
        public static void OnOptionsItemSelected(IMenuItem item, Context context)
        {
            int id = item.ItemId;
            if (id == Resource.Id.MenuUpload)
            {
                var StartIntent = new Intent(context, typeof(b2bMobile.Agent.Upload));
                context.StartActivity(StartIntent);

            }
            else if (id == Resource.Id.MenuBalance)
            {
                var StartIntent = new Intent(context, typeof(b2bMobile.Agent.CreditLimit));
                context.StartActivity(StartIntent);

            }
            else if (id == Resource.Id.MenuProfile)
            {
                var StartIntent = new Intent(context, typeof(b2bMobile.Agent.Profile));
                context.StartActivity(StartIntent);

            }
            else if (id == Resource.Id.menudashboard)
            {
                var StartIntent = new Intent(context, typeof(Dashboard));
                context.StartActivity(StartIntent);

            }

            else if (id == Resource.Id.menucontactus)
            {
                Android.Net.Uri number = Android.Net.Uri.Parse("tel:01100000000");
                // ActionCall dials directly rather than opening the dialer, and it needs the
                // call-phone permission.
                Intent callIntent = new Intent(Android.Content.Intent.ActionCall, number);
                context.StartActivity(callIntent);


            }
            else if (id == Resource.Id.txtpwd_Email)
            {
                var intent = new Intent(Android.Content.Intent.ActionSend);
                intent.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { "info@travelhub.example" });
                // The message/rfc822 type narrows the chooser to apps that handle email.
                intent.SetType("message/rfc822");
                context.StartActivity(intent);
            }

            else if (id == Resource.Id.MenuLogout)
            {

                ISharedPreferences SP = PreferenceManager.GetDefaultSharedPreferences(context);
                ISharedPreferencesEditor editor = SP.Edit();
                // Clear plus Commit removes every stored value, including the login fields,
                // synchronously before Login is started.
                editor.Clear();
                editor.Commit();

                var StartIntent = new Intent(context, typeof(Login));
                // ClearTop finishes any activities above an existing Login in the task, so back
                // does not return to the signed-in screens.
                StartIntent.SetFlags(ActivityFlags.ClearTop);
                StartIntent.PutExtra("EXIT", true);
                context.StartActivity(StartIntent);
            }

        }

        public static LNBREF.Service1 serviceObject()
        {
            LNBREF.Service1 serviceUrl = new LNBREF.Service1();
            serviceUrl.Url = "https://b2b.travelhub.example/mobileapi/service1.asmx";
            return serviceUrl;
        }
    }
}
