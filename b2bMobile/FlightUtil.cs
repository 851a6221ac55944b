/*
 * Runs a flight availability search through the web service and defines a holder for three row
 * TextViews.
 */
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
    /// <summary>
    /// The query is '/'-separated and needs at least 12 parts. Parts 5 to 7 (zero-based) must parse
    /// as 16-bit integers, and an empty string is passed between parts 10 and 11. The service's
    /// JSON reply becomes a list of lists of results.
    /// </summary>
    public List<List<b2bMobile.Flight.FlightSearchResults>> returnFlightResult(string _strSearchQuery)
    {

        List<List<b2bMobile.Flight.FlightSearchResults>> objFLR = new List<List<b2bMobile.Flight.FlightSearchResults>>();

        try
        {
            string[] strArray = _strSearchQuery.Split('/');

            string strsq = b2bMobile.Misc.serviceObject().Availibility(strArray[0], strArray[1], strArray[2], strArray[3], strArray[4], Convert.ToInt16(strArray[5]), Convert.ToInt16(strArray[6]), Convert.ToInt16(strArray[7]), strArray[8], strArray[9], strArray[10], "", strArray[11]);

            objFLR = JsonConvert.DeserializeObject<List<List<b2bMobile.Flight.FlightSearchResults>>>(strsq);

        }
        catch (Exception)
        {
        }
        // Any failure in splitting, converting, calling or parsing is swallowed, leaving the empty
        // list.
        return objFLR;
    }

}
/// <summary>
/// Derives from Java.Lang.Object, the type Android view tags accept.
/// </summary>
public class ViewHolder : Java.Lang.Object
{
    //implement identity pattern based on your view structure
    public TextView txtFlight { get; set; }
    public TextView txtDeprt { get; set; }
    public TextView txtArr { get; set; }
}
