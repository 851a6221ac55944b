/*
 * Shows the current agent's utility recharge report. OnCreate reads AgentId from the default
 * shared preferences and fetches a JSON report on a background thread through
 * Misc.serviceObject().GetUtilityReport. On the UI thread it deserializes the report into a list
 * of BRIVETO.UtilityReport and binds it to a grid through UtilityReportAdapter. An empty list
 * brings up a message whose OK opens AppReports, and any failure while parsing or binding shows a
 * retry toast.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Collections.Generic;
using Android.Preferences;
using BRIVETO;
using Newtonsoft.Json;

namespace b2bMobile
{

	[Activity(Label = "UtilityRechargeReport",MainLauncher = false,Theme="@style/CustomTheme"  , ScreenOrientation = ScreenOrientation.Portrait)]			
	public class UtilityRechargeReport : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			RequestWindowFeature (WindowFeatures.ActionBar);
			// Set our view from the "main" layout resource
			Window.SetBackgroundDrawable (new ColorDrawable (Color.ParseColor ("#ffffff")));
			SetContentView (Resource.Layout.UtilityRechargeReport);
			ActionBar.SetBackgroundDrawable (new ColorDrawable (Color.ParseColor ("#b21e55")));
			ISharedPreferences pref=Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this); 
			string agentid = pref.GetString("AgentId","");
			ProgressDialog progressDialog = ProgressDialog.Show(this, "", "Please wait...", true);
			new System.Threading.Thread(new System.Threading.ThreadStart(delegate
			{
				string ResJSON = "";
				try
				{
					ResJSON = Misc.serviceObject().GetUtilityReport(agentid);
				}
				catch(Exception)
				{
					// no report: the screen below says so
				}
				// Views may only be touched on the UI thread, so parsing and binding are posted
				// back here from the worker thread.
				RunOnUiThread(() =>
				{
					try
					{
						// ResJSON stays "" when the fetch threw. Any exception from deserializing,
						// from binding or from reading Count ends in the toast below.
						System.Collections.Generic.List<BRIVETO.UtilityReport> UReport = (JsonConvert.DeserializeObject(ResJSON,typeof(System.Collections.Generic.List<BRIVETO.UtilityReport>) )) as List<BRIVETO.UtilityReport>;
						GridView gridview = FindViewById<GridView>(Resource.Id.gridview_utilityReport);
						gridview.Adapter = new UtilityReportAdapter(this,UReport); 
						if(UReport.Count == 0)
						{
							Android.App.AlertDialog.Builder builder1 = new Android.App.AlertDialog.Builder(this);
							Android.App.AlertDialog alertdialog = builder1.Create();
							alertdialog.SetTitle("Message");
							alertdialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
							alertdialog.SetMessage("No Record Found");
							// OK leaves the empty report by starting the AppReports activity.
							alertdialog.SetButton("OK", (s, ev) => 
							{ 
								Intent intent = new Intent(this,typeof(AppReports));
								this.StartActivity(intent);
							});
							alertdialog.Show();
						}
					}
					catch(Exception)
					{
						Toast.MakeText(this, "Please try again.....", ToastLength.Long).Show();
					}
				});
				progressDialog.Dismiss();
			})).Start();
		}
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Layout.menu, menu); 
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			base.OnOptionsItemSelected(item);
			Misc.OnOptionsItemSelected(item, this);
			return true;
		}
	}
	/// <summary>
	/// Maps each report entry to a report_layout row, using the list position as the item ID.
	/// </summary>
	public class UtilityReportAdapter : BaseAdapter<BRIVETO.UtilityReport> 
	{
		Context context;
		private Activity _CurrentContext;
		List<BRIVETO.UtilityReport> OBJDEAL;
		BRIVETO.UtilityReport objF = new BRIVETO.UtilityReport();
		string DType = "";

		public UtilityReportAdapter(Activity currentContext, List<BRIVETO.UtilityReport> DealInfo)
		{
			this._CurrentContext = currentContext;
			this.OBJDEAL = DealInfo;
		}

		public override long GetItemId(int position)
		{
			return position;
		}
		public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
		{
			BRIVETO.UtilityReport item = OBJDEAL [position];

			// A recycled row is reused as is; all four fields are overwritten for every position,
			// so it never keeps text from an earlier entry.
			if (convertView == null)
			{ 
				convertView = _CurrentContext.LayoutInflater.Inflate(Resource.Layout.report_layout, null);
			}

			TextView orderid = (TextView)convertView.FindViewById(Resource.Id.tvOperator);
			TextView oprtr = (TextView)convertView.FindViewById(Resource.Id.tvMsNoDTHNo);
			TextView amt = (TextView)convertView.FindViewById(Resource.Id.tvAmount);
			TextView prdctNo = (TextView)convertView.FindViewById(Resource.Id.tvOrderid);

			orderid.Text = item.ORDERID;
			oprtr.Text = item.OPREATOR;
			amt.Text = item.AMOUNT.ToString();
			prdctNo.Text =item.PRODUCTNO;

			return convertView;
		}

		public override int Count
		{
			get
			{
				if (OBJDEAL != null)
				{
					return OBJDEAL.Count;
				}
				else
					return -1;
			}
		}

		/// <summary>
		/// Indexes straight into the list, and returns null only when no list was supplied.
		/// </summary>
		public override BRIVETO.UtilityReport this[int position]
		{
			get
			{
				if (OBJDEAL != null)
				{
					return OBJDEAL[position];
				}
				else
					return null;
			}
		}
	}
}
