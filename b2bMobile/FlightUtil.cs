using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using b2bMobile.LNBREF;
using Newtonsoft.Json;

public class FlightResult
{
    public List<List<b2bMobile.Flight.FlightSearchResults>> returnFlightResult(string _strSearchQuery)
    {

        List<List<b2bMobile.Flight.FlightSearchResults>> objFLR = new List<List<b2bMobile.Flight.FlightSearchResults>>();

        try
        {
            string[] strArray = _strSearchQuery.Split('/');

            string strsq = b2bMobile.Misc.serviceObject().Availibility(strArray[0].ToString(), strArray[1].ToString(), strArray[2].ToString(), strArray[3].ToString(), strArray[4].ToString(), Convert.ToInt16(strArray[5].ToString()), Convert.ToInt16(strArray[6].ToString()), Convert.ToInt16(strArray[7].ToString()), strArray[8].ToString(), strArray[9].ToString(), strArray[10].ToString(), "", strArray[11].ToString());

            objFLR = JsonConvert.DeserializeObject<List<List<b2bMobile.Flight.FlightSearchResults>>>(strsq);

        }
        catch (Exception)
        {
        }
        return objFLR;
    }

}
public class ViewHolder : Java.Lang.Object
{
    //implement identity pattern based on your view structure
    public TextView txtFlight { get; set; }
    public TextView txtDeprt { get; set; }
    public TextView txtArr { get; set; }
}
