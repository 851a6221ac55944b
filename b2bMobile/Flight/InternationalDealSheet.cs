/*
 * Shows a progress dialog, then fetches international deal-sheet data on a background thread so
 * the SOAP call does not block the UI thread. The JSON reply is turned into a list of DealSheetPro
 * and bound to the gv_DealSheet grid through DealSheetAdapter with the "INTL" tag.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIVETO;
using Newtonsoft.Json;
using b2bMobile.LNBREF;
using System.Threading;

namespace b2bMobile.Flight
{
    [Activity(Label = "InternationalDealSheet")]
    public class InternationalDealSheet : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DealSheetlayout);
            var progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            new Thread(new ThreadStart(delegate
            {
                Service1 obj = new Service1();
                obj.Url = "http://b2b.travelagent.example/mobileservice/service1.asmx";
                string response = obj.AgentDealSheetIntl("Type16", "CommissionPLB");
                List<DealSheetPro> objDeal = JsonConvert.DeserializeObject<List<DealSheetPro>>(response);
                // Grid lookup and adapter assignment are posted back with RunOnUiThread because
                // Android views may only be touched from the UI thread.
                RunOnUiThread(() =>
                {
                    GridView gvObject = FindViewById<GridView>(Resource.Id.gv_DealSheet);
                    gvObject.Adapter = new DealSheetAdapter(this, objDeal, "INTL");
                });
                progressDialog.Dismiss();
            })).Start();
        }
    }
}
