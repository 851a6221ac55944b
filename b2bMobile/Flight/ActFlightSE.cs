/*
 * Declares the flight search activity with only a CustomCalendar field. It overrides no lifecycle
 * methods, so it sets no content of its own.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using BRIVETO;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content;
using Android.Net;
using Android.Runtime;
using System.Xml.Serialization;
using Android.Views;
using com.alliance.calendar;
namespace b2bMobile.Flight
{
    [Activity(Label = "Search Flight", Theme = "@style/Theme.Example")]
    public class ActFlightSE : Activity
    {
        CustomCalendar CalendarControl;
    }
}
