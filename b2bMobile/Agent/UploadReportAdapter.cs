/*
 * Declares an empty class with only a parameterless constructor; it holds no state and adds no
 * behaviour.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;


using System.Web;
using BRIVETO;
using Android.Preferences;

namespace b2bMobile.Agent
{
    class UploadReportAdapter
    {
        public UploadReportAdapter()
        {
        }
    }
}
