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

namespace b2bMobile.Flight
{
    [Activity(Label = "InternationalDealSheet")]
    public class InternationalDealSheet : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DealSheetlayout);
            Service1 obj = new Service1();
            obj.Url = "http://b2b.travelagent.example/mobileservice/service1.asmx";
            string response = obj.AgentDealSheetIntl("Type16", "CommissionPLB");
            List<DealSheetPro> objDeal = JsonConvert.DeserializeObject<List<DealSheetPro>>(response);
            GridView gvObject = FindViewById<GridView>(Resource.Id.gv_DealSheet);
            gvObject.Adapter = new DealSheetAdapter(this, objDeal, "INTL");
        }
    }
}
