/*
 * Declares ReportsAdapter as an internal class with no fields, methods or base type, so it adds no
 * behaviour.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Widget;
using Newtonsoft.Json;
using BRIVETO;
using com.alliance.calendar;

namespace b2bMobile.Flight
{
    internal class ReportsAdapter
    {
    }
}
