/*
 * Watches the payment WebView for the gateway's response page. When that page loads, it asks the
 * service for the order's payment result and opens the PGResponse screen with the transaction
 * details. The order id given at construction is the only state, and every intent carries it.
 * While the reported status is still REQUEST nothing happens, so a later load of the page runs the
 * check again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Webkit;
using Android.Widget;
using Android.Content;
using Newtonsoft.Json;
using Android.App;
namespace b2bMobile.Agent
{
    class PaymentWebViewClient : Android.Webkit.WebViewClient
    {
        Android.App.Activity context;
        string OrderId = "";
        public PaymentWebViewClient(Android.App.Activity cont, string OID)
        {
            context = cont;
            OrderId = OID;
        }
        public override void OnLoadResource(WebView view, string url)
        {
            // Only resource loads for the fixed gateway response page are intercepted; every other
            // URL goes to the base handler.
            if (url.Contains("203.0.113.10/EMVPG/EvrenixPgResponse.aspx"))
            {
                string strResponse = "";
                List<BRIVETO.PGResponseDetails> pgresp = new List<BRIVETO.PGResponseDetails>();
                try
                {
                    strResponse = Misc.serviceObject().GetPGResponseDetails(OrderId);
                    pgresp = JsonConvert.DeserializeObject<List<BRIVETO.PGResponseDetails>>(strResponse);
                }
                catch (Exception Ex)
                {
                    // If the service call or the parsing throws, pgresp stays the empty list. Only
                    // this intent, carrying just the order id, is started, and the block below is
                    // skipped.
                    Intent i = new Intent(context, typeof(PGResponse));
                    i.PutExtra("Orderid", OrderId);
                    context.StartActivity(i);
                }

                if (pgresp != null && pgresp.Count > 0)
                {
                    // The comparison ignores case, and only the first record is read.
                    if (pgresp[0].Status.ToUpper() != "REQUEST")
                    {
                        Intent i = new Intent(context, typeof(PGResponse));

                        i.PutExtra("Orderid", OrderId);
                        i.PutExtra("TxnId", pgresp[0].TXNID);
                        i.PutExtra("TxnCode", pgresp[0].TXNCODE);
                        i.PutExtra("Status", pgresp[0].Status);
                        i.PutExtra("Response", pgresp[0].PaymentStatus);
                        i.PutExtra("RAmount", pgresp[0].Amount);
                        i.PutExtra("CAmount", pgresp[0].OriginalAmount);

                        context.StartActivity(i);
                    }
                }
            }
            else
            {
                base.OnLoadResource(view, url);
            }

        }
    }
}
