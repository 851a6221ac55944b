/*
 * Standalone activity that shows the domestic deal sheet without tabs. It runs the same steps as
 * DealSheet's DomesticDeal fragment: a spinner, a background call to AgentDealSheetDom,
 * deserialization of the JSON into DealSheetPro items, then a "DOM" DealSheetAdapter bound to
 * GridView1 on the UI thread.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIVETO;
using Newtonsoft.Json;
using System.Threading;

namespace b2bMobile.Flight
{
    [Activity(Label = "DomesticDealSheet")]
    public class DomesticDealSheet : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ActivityDealSheet);

            var progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
            new Thread(new ThreadStart(delegate
            {
                LNBREF.Service1 objService = new LNBREF.Service1();
                objService.Url = "http://b2b.pelletro.example/lnbmobile/service1.asmx";
                // The first argument here is a fixed literal, not the "Type" preference that
                // DealSheet sends.
                string json = objService.AgentDealSheetDom("Type16", "Domestic");
                List<DealSheetPro> ObjDeal = JsonConvert.DeserializeObject<List<DealSheetPro>>(json);

                RunOnUiThread(() =>
                {
                    GridView listview = FindViewById<GridView>(Resource.Id.GridView1);
                    // this is the activity itself, so the adapter inflates its rows with the
                    // activity as context.
                    listview.Adapter = new DealSheetAdapter(this, ObjDeal, "DOM");
                });
                progressDialog.Dismiss();
            })).Start();
        }
    }
}
