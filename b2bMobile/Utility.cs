/*
 * Runs the utility recharge screen: three action-bar tabs each show a list of provider names, and
 * tapping a name swaps in a UtilityForm fragment whose arguments carry "Service" and "Provider".
 * The form validates the number, amount and circle and asks for confirmation. It then calls
 * Misc.serviceObject().InsertBill or InsertDth on a background thread and shows the result text in
 * a CustomDialogFragment. The selected tab index is saved under "tab" and reselected on
 * re-creation. Inside the form, the fields type and Circle are set by the Recharge/Bill buttons
 * and the circle spinner, and read when Done is pressed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Preferences;
using Android.Util;
using System.Net;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.IO;
using System.Text;
using Android.Text;



namespace b2bMobile
{

	[Activity(Label = "Utility", MainLauncher = false, Theme="@style/CustomTheme" , ScreenOrientation = ScreenOrientation.Portrait)]		
	public class Utility : Activity
	{
		/// <summary>
		/// Holds what RequestWindowFeature returned for the action-bar request made in OnCreate.
		/// </summary>
		bool customTitlesupported;

		protected override void OnCreate (Bundle bundle)
		{

			base.OnCreate (bundle);
			// Window features must be requested before SetContentView adds content, so this call
			// has to stay ahead of it.
			customTitlesupported = RequestWindowFeature (WindowFeatures.ActionBar);

			SetContentView (Resource.Layout.UtilityLayout);
			ActionBar.SetBackgroundDrawable (new ColorDrawable (Color.ParseColor ("#b21e55")));

			ActionBar actionBar = this.ActionBar;
			// Tabs only appear once the action bar is in Tabs navigation mode, so this is set
			// before AddTab runs.
			actionBar.NavigationMode = ActionBarNavigationMode.Tabs;

			// The order of these calls fixes the tab indices 0, 1 and 2 that OnSaveInstanceState
			// stores and OnCreate restores.
			AddTab ("Recharge", Resource.Drawable.recharge, new RechargeTabFragment ());
			AddTab ("DTH", Resource.Drawable.dth, new DTHTabFragment ());
			AddTab ("BroadBand", Resource.Drawable.broadband, new BroadBandTabFragment ());

			ActionBar.SetStackedBackgroundDrawable (new ColorDrawable (Color.ParseColor ("#DDDDDD")));

			if (bundle != null) 
			{
				// set the selected navigation tab, or you'll end up with two instances 
				// of the same tab fragment on top of each other eventually
				this.ActionBar.SelectTab (this.ActionBar.GetTabAt (bundle.GetInt ("tab")));
			}
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Layout.menu, menu);
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			base.OnOptionsItemSelected (item);
			Misc.OnOptionsItemSelected (item, this);
			return true;
		}
		protected override void OnSaveInstanceState (Bundle outState)
		{
			// Stores the current tab position, e.g. 1 while the DTH tab is showing, so OnCreate
			// can pass it to GetTabAt after re-creation.
			outState.PutInt ("tab", ActionBar.SelectedNavigationIndex);
			base.OnSaveInstanceState (outState);
		}
		/// <summary>
		/// Each tab keeps the single fragment instance passed in here; both handlers capture it, so
		/// reselecting a tab re-adds that same instance instead of creating a new one.
		/// </summary>
		void AddTab (string tabText, int iconResourceId, Fragment view)
		{
			var tab = this.ActionBar.NewTab ();
			tab.SetCustomView (Resource.Layout.CustomTab);
			tab.CustomView.FindViewById<ImageView>(Resource.Id.imgCustomIcon).SetImageResource (iconResourceId);
			tab.CustomView.FindViewById<TextView>(Resource.Id.txtCustomText).Text= tabText;
			tab.TabSelected += (sender, e) => {
				// The container may hold a UtilityForm pushed from a list rather than this tab's
				// own list, so whatever is there is removed before the list is added.
				var fragment =FragmentManager.FindFragmentById(Resource.Id.fragmentContainer);
				if(fragment!=null)
				{
					e.FragmentTransaction.Remove(fragment);
				}
				e.FragmentTransaction.Add(Resource.Id.fragmentContainer,view);
				// Pops the top back-stack entry, which a list tap pushes when it opens a form.
				FragmentManager.PopBackStack();
			};
			tab.TabUnselected += (sender, e) => 
			{
				// Removes this tab's own list fragment.
				e.FragmentTransaction.Remove (view);//Remove fragment form here
				FragmentManager.PopBackStack();
			};
			this.ActionBar.AddTab (tab);
		}
		/// <summary>
		/// Lists mobile providers; a tap opens UtilityForm with Service "Mobile" and the tapped
		/// name as Provider.
		/// </summary>
		class RechargeTabFragment : Fragment
		{
			public string[] rechargeData = new string []{ "Aircel","Airtel","AirtelMoney","BSNL","Docomo","Idea","TataIndicom","Loop","MTNL","MTS","RelianceGSM","RelianceCDMA","Uninor","Videocon","Virgin","Vodafone"  };
			public override View OnCreateView (LayoutInflater inflater, ViewGroup container,Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				// All three tab fragments share the DTH layout and hide its tvLast text.
				var view=inflater.Inflate(Resource.Layout.DTH,container,false);
				TextView tvLast = view.FindViewById<TextView>(Resource.Id.tvLast);
				tvLast.Visibility = ViewStates.Gone;
				ArrayAdapter <String> rechargeDataAdapter = new ArrayAdapter <String> (inflater.Context, Resource.Layout.MyTextView, rechargeData); 
				ListView gridviewRecharge = view.FindViewById<ListView> (Resource.Id.gridviewRecharge);
				gridviewRecharge.Adapter= rechargeDataAdapter; 
				gridviewRecharge.ItemClick+= delegate(object sender, AdapterView.ItemClickEventArgs args) 
				{
							Fragment  form1= new UtilityForm();
						var  item = gridviewRecharge.GetItemAtPosition (args.Position);
						var transaction =this.FragmentManager.BeginTransaction();
							// The back-stack entry is named after the provider, so Back returns
							// from the form to this list.
							transaction.AddToBackStack (item.ToString ());
							form1.Arguments =new Bundle();
							form1.Arguments.PutString("Service","Mobile"); 
							form1.Arguments.PutString("Provider",item.ToString() ); 
							// Replace swaps the list for the form inside the activity's shared
							// fragmentContainer.
							transaction.Replace(Resource.Id.fragmentContainer,form1 );
							transaction.Commit();
				};
				return view;
			}
		}
		/// <summary>
		/// Lists DTH providers and opens UtilityForm with Service "DTH" in the same way as the
		/// mobile list.
		/// </summary>
		class DTHTabFragment : Fragment
		{
			public string[] rechargeData = new string []{"Airtel Digital TV","Big TV","Dish TV","Sun Direct","Tata Sky","Videocon d2h"};
			public override View OnCreateView (LayoutInflater inflater, ViewGroup container,Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				var view=inflater.Inflate(Resource.Layout.DTH,container,false);
				TextView tvLast = view.FindViewById<TextView>(Resource.Id.tvLast);
				tvLast.Visibility = ViewStates.Gone;
				ArrayAdapter <String> rechargeDataAdapter = new ArrayAdapter <String> (inflater.Context, Resource.Layout.MyTextView, rechargeData); 
				ListView gridviewRecharge = view.FindViewById<ListView> (Resource.Id.gridviewRecharge);
				gridviewRecharge.Adapter= rechargeDataAdapter; 
				gridviewRecharge.ItemClick+= delegate(object sender, AdapterView.ItemClickEventArgs args) 
				{
						Fragment form3= new UtilityForm();
						var item = gridviewRecharge.GetItemAtPosition (args.Position);
						var transaction =this.FragmentManager.BeginTransaction();
						// This entry is named with the tapped row view's string form rather than
						// with the item text.
						transaction.AddToBackStack (args.View.ToString ());
						form3.Arguments =new Bundle();
						form3.Arguments.PutString("Service","DTH"); 
						form3.Arguments.PutString("Provider",item.ToString()); 
						transaction.Replace(Resource.Id.fragmentContainer,form3 );
						transaction.Commit();
				};
				return view;
			}
		}
		/// <summary>
		/// Lists broadband providers and opens UtilityForm with Service "BroadBand".
		/// </summary>
		class BroadBandTabFragment : Fragment
		{
			public  string[] rechargeData = new string []{"Tataphoton","MTS","RelianceConnect","Ticona"};
			public override View OnCreateView (LayoutInflater inflater, ViewGroup container,Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				var view=inflater.Inflate(Resource.Layout.DTH,container,false);
				TextView tvLast = view.FindViewById<TextView>(Resource.Id.tvLast);
				tvLast.Visibility = ViewStates.Gone;
				ArrayAdapter <String> rechargeDataAdapter = new ArrayAdapter <String> (inflater.Context, Resource.Layout.MyTextView, rechargeData); 
				ListView gridviewRecharge = view.FindViewById<ListView> (Resource.Id.gridviewRecharge);
				gridviewRecharge.Adapter= rechargeDataAdapter; 
				gridviewRecharge.ItemClick+= delegate(object sender, AdapterView.ItemClickEventArgs args) 
				{
						var  item = gridviewRecharge.GetItemAtPosition (args.Position);
						Fragment form= new UtilityForm();
						var transaction =this.FragmentManager.BeginTransaction();
						transaction.AddToBackStack (args.View.ToString ());
						form.Arguments =new Bundle();
						form.Arguments.PutString("Service","BroadBand"); 
						form.Arguments.PutString("Provider",item.ToString()); 
						transaction.Replace(Resource.Id.fragmentContainer, form);
						transaction.Commit();
				};
				return view;
			}
		} 

		/// <summary>
		/// Shows the text passed under the "msg" argument together with a dismiss button. Arguments
		/// must be set before Show, because OnCreateView reads it without a null check.
		/// </summary>
		public class CustomDialogFragment : DialogFragment
		{
			public Button Button_Dismiss;

			public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				var view = inflater.Inflate (Resource.Layout.CustomDialog, container, true);
				TextView msgview = view.FindViewById<TextView>(Resource.Id.tvmsg);
				msgview.Text = Arguments.GetString("msg");
				Button_Dismiss = view.FindViewById<Button> (Resource.Id.Button_Dismiss);
				Button_Dismiss.Click += Button_Dismiss_Click;
				return view;
			}

			/// <summary>
			/// Sizes the dialog window to wrap its content and makes the window background
			/// transparent, so only the inflated layout is drawn.
			/// </summary>
			public override void OnResume()
			{
				Dialog.Window.SetLayout 
				(ViewGroup.LayoutParams.WrapContent,ViewGroup.LayoutParams.WrapContent);
				Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				SetStyle(DialogFragmentStyle.Normal, Android.Resource.Style.Theme);
				base.OnResume ();
			}
			void Button_Dismiss_Click (object sender, EventArgs e)
			{
				Dismiss ();
			}

			/// <summary>
			/// Unhooks the click handler attached in OnCreateView when the fragment is disposed.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				base.Dispose (disposing);

				if (disposing)
				{
					Button_Dismiss.Click -= Button_Dismiss_Click;
				}
			}
		}

		public interface NoticeDialogListener
		{
			void onDialogPositiveClick(DialogFragment dialog);
		}
		//Form
		class UtilityForm : Fragment
		{
			public string[] rechargeData = new string []{"Andhra Pradesh","Assam","Bihar","Chennai","Delhi","Gujrat",
			"Haryana","Himachal Pradesh","Kernataka","Kerela","Kolkatta","Madhya Pradesh","Maharashtra","Mumbai",
				"NorthEast","Orissa","Punjab","Rajasthan","Tamilnadu","Uttar Pradesh(East)","Uttar Pradesh(West)","Uttaranchal","West Bengal","Jammu and Kashmir"};
			/// <summary>
			/// Circle holds the text of the selected spinner entry. type is "Recharge" or "Bill",
			/// and only the Mobile service can switch it. The Done handler and the worker thread
			/// both read these fields.
			/// </summary>
			string Circle="";
			string type = "Recharge";    
			public override View OnCreateView (LayoutInflater inflater, ViewGroup container,Bundle savedInstanceState)
			{	
				// Declared here so that the OK-button lambda and the worker-thread lambda share
				// the same dialog instance.
				ProgressDialog progressDialog;
				base.OnCreateView(inflater, container, savedInstanceState);
				var view=inflater.Inflate(Resource.Layout.UtilityFormPageLayout,container,false);
				//Id's Declaration
				Button btnRecharge=view.FindViewById<Button>(Resource.Id.btnRecharge);
				Button btnBill=view.FindViewById<Button>(Resource.Id.btnBill);
				TableRow tbrw=view.FindViewById<TableRow>(Resource.Id.tableRow2);
				TextView tvProvider=view.FindViewById<TextView>(Resource.Id.tvOpreator);
				tvProvider.Text = Arguments.GetString("Provider");
				Button btnDone=view.FindViewById<Button>(Resource.Id.btnDone);
				EditText etMsNo=view.FindViewById<EditText>(Resource.Id.etMsNo);
				EditText etAmount=view.FindViewById<EditText>(Resource.Id.etAmount);
				Spinner etcircle=view.FindViewById<Spinner>(Resource.Id.etcircle);
				etcircle.ItemSelected+=ItemSelectedHandler;
				ArrayAdapter adapter = ArrayAdapter.CreateFromResource(inflater.Context,Resource.Array.Circle_Information,Android.Resource.Layout.SimpleSpinnerItem);
				adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
				etcircle.Adapter = adapter;
					// The circle spinner only matters for bills, and type starts as "Recharge", so
					// the spinner starts hidden.
					etcircle.Visibility = ViewStates.Gone;
					Button btn=view.FindViewById<Button>(Resource.Id.btnBill);
					btn.Activated = false;
				if(Arguments.GetString("Service")=="Mobile")
				{
						etMsNo.Hint = "Mobile No.";
				}
				else
				{
						etMsNo.Hint = "Service No.";
				}
				// For Mobile, an 11th character cuts the text back to 10, e.g. "98765432101"
				// becomes "9876543210". Assigning Text re-enters this handler with 10 characters,
				// which takes the else branch; SetError runs after that, so its icon stays.
				etMsNo.AfterTextChanged+=delegate(object s, AfterTextChangedEventArgs e) 
				{
						EditText edit = (EditText)s;
						if (edit.Text.Length > 10 && Arguments.GetString("Service")=="Mobile" )
						{
								etMsNo.Text =etMsNo.Text.Remove(10);
								etMsNo.SetSelection(etMsNo.Text.Length);
								Drawable errorIcon = Resources.GetDrawable(Resource.Drawable.cross);
								etMsNo.SetError("please enter valid mobile no.",errorIcon);
						}
						else
						{
							etMsNo.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
						}
				};
				// Only Mobile offers the Recharge/Bill toggle. For other services the row is
				// hidden and type stays "Recharge".
				if(Arguments.GetString("Service")=="Mobile")
				{
					//Selection changed
					btnBill.SetBackgroundResource(Resource.Drawable.button_borderbottomright);
					btnBill.SetTextColor(Color.Black);
					btnRecharge.SetBackgroundResource(Resource.Drawable.buttonselected);
					btnRecharge.SetTextColor(Color.White);
					btnRecharge.Click+=delegate
					{
						btnBill.SetBackgroundResource(Resource.Drawable.button_borderbottomright);
						btnBill.SetTextColor(Color.Black);
						btnRecharge.SetBackgroundResource(Resource.Drawable.buttonselected);
						btnRecharge.SetTextColor(Color.White);
						type ="Recharge";
						etcircle.Visibility = ViewStates.Gone;
					};
					btnBill.Click+=delegate
					{
						btnBill.SetBackgroundResource(Resource.Drawable.buttonselected);
						btnBill.SetTextColor(Color.White);
						btnRecharge.SetBackgroundResource(Resource.Drawable.button_borderbottomright);
						btnRecharge.SetTextColor(Color.Black);
						type = "Bill";
						etcircle.Visibility = ViewStates.Visible;
					};
				}
				else
				{
					tbrw.Visibility = ViewStates.Gone;
				}
				// The checks run in order and the first one that fails sets str. For example, a
				// Mobile number of 9 digits with an amount filled in yields the 10-digit message.
				// Bill mode also rejects a Circle still equal to the literal "Choose a circle".
				btnDone.Click +=delegate
				{ 
						string str;
						str = "";
						if(etMsNo.Text.Length == 0 && Arguments.GetString("Service")=="Mobile")
						{
								str = "Please enter Mobile No.";
						}
					else if (etMsNo.Text.Length == 0 && Arguments.GetString("Service")!="Mobile") 
					{
								str = "Please enter Service No.";
					}
						else if(etMsNo.Text.Length != 10 && Arguments.GetString("Service")=="Mobile")
						{
								str = "Please enter valid 10 digit Mobile No.";
						}
						else if(etAmount.Text.Length == 0)
						{
								str = "Please enter Amount.";
						}
						else if(Convert.ToInt32(etAmount.Text)==0)
						{
								str = "Please enter valid Amount.";
						}
						else if(type =="Bill" && Circle == "Choose a circle")
						{
								str = "Please select circle.";
						}
						try
						{
								if (str == "")
								{	
									// The provider name shown in the list is turned into the
									// operator code sent to the service; see GetOperatorCode.
									string Operator = GetOperatorCode(Arguments.GetString("Provider"),Arguments.GetString("Service")); 
									string State = ""; 
								// AgentId comes from the default shared preferences and is "" when
								// it has never been stored.
								ISharedPreferences pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(inflater.Context); 
								string AgentId=pref.GetString("AgentId","");
								string Service= Arguments.GetString("Service"); 
								string Amount = etAmount.Text;
								string SmsTo ="" ;
								string ProductNo = etMsNo.Text;
								string RechargeType = "TopUp";
								string RequestXml = "";
								string ResponseXml = "";                                   
								Android.App.AlertDialog.Builder builder1 = new Android.App.AlertDialog.Builder(inflater.Context);
								Android.App.AlertDialog alertdialog = builder1.Create();
								alertdialog.SetTitle("Please Confirm.");
								alertdialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
								// Builds the confirmation text, e.g. "Mobile No.: 9876543210", a
								// newline, then "Amount: 100".
								string msg = etMsNo.Hint+": "+etMsNo.Text+Environment.NewLine+"Amount: "+Amount;
								alertdialog.SetMessage(msg);
								alertdialog.SetButton2("OK", (s, ev) => 
								{ 
									progressDialog = ProgressDialog.Show (inflater.Context, "", "Processing Please wait...", true);
									progressDialog.SetProgressStyle (ProgressDialogStyle.Spinner);
									progressDialog.Indeterminate = true;
									// The service call runs on a new thread while the spinner
									// dialog shows. The captured locals are adjusted here first:
									// DTH sets State to "ALL", and BroadBand sends Service as
									// "DataCard".
									var thread = new System.Threading.Thread( () => {
										if(Arguments.GetString("Service")=="DTH")
										{
											State = "ALL";
										}
										else if(Arguments.GetString("Service")=="BroadBand")
										{
											Service =  "DataCard";
										}
										string res = "";
										try
										{
											// Bill mode overrides Service, RechargeType and State,
											// using the chosen circle as State, and passes "0","0"
											// as the first two arguments.
											if(type =="Bill")
											{
												Service = "Bill";
												State=Circle;
												RechargeType = "Bill";
												res =Misc.serviceObject().InsertBill("0","0",Operator,State,AgentId,Service,Amount,SmsTo,ProductNo,RechargeType,RequestXml,ResponseXml);
											}
											else
											{
												res= (Misc.serviceObject().InsertDth(Operator,State,AgentId,Service,Amount,SmsTo,ProductNo,RechargeType,RequestXml,ResponseXml)).ToString();
											}
										}
										catch(WebException)
										{	
											res="Unable to recharge please try again.";
										}
										catch(Exception)
										{
											res= "Unable to recharge please try again."; 
										}
										if(res =="")
										{
											res ="Transaction Failed!.....";
										}
											progressDialog.Dismiss();
											// Turns the service's <br/> markers into newlines for
											// the dialog's TextView.
											res = res.Replace("<br/>", Environment.NewLine);
										var transaction1 = FragmentManager.BeginTransaction();
										var dialog = new CustomDialogFragment();
										dialog.Arguments = new Bundle();
										dialog.Arguments.PutString("msg",res);
										transaction1.Commit();
										dialog.Show(FragmentManager,"dialog");
									});      
									thread.Start();
								});
								// Cancel only closes the confirmation; nothing is sent.
								alertdialog.SetButton("Cancel", (s, ev) => { alertdialog.Dismiss();});
								alertdialog.Show();
							}
							else
							{
								// A failed check shows its message in the same dialog that
								// displays service results.
								var transaction =FragmentManager.BeginTransaction();
								var dialog = new CustomDialogFragment();
								dialog.Arguments = new Bundle();
								dialog.Arguments.PutString("msg",str);
								transaction.Commit();
								dialog.Show(FragmentManager,"dialog");
							}
						}
						catch
						{}
				};   
				return view;
			}
      
			/// <summary>
			/// Copies the text of the selected spinner entry into Circle, which the Done handler
			/// and the bill path read.
			/// </summary>
			private void ItemSelectedHandler (object sender,AdapterView.ItemSelectedEventArgs e)
			{
				var spinner = (Spinner)sender;
				Circle = Convert.ToString(spinner.GetItemAtPosition(e.Position));
			}
			/// <summary>
			/// Maps a list name to an operator code, comparing the service name case-insensitively.
			/// Mobile names pass through trimmed, except one name that is respelled. DTH names go
			/// through a fixed table, broadband names are upper-cased and trimmed, e.g. " abc "
			/// becomes "ABC". An unknown DTH name or an unknown service returns "".
			/// </summary>
			public string GetOperatorCode(string operatorName,string service)
			{
				string op="";
				if(service.ToLower() == "mobile")
				{
					if(operatorName.Trim() == "Videocon")
					{
							op = "Vediocon";
					}
					else
					{
						op = operatorName.Trim();
					}
				}
				else if (service.ToLower() == "dth")
				{
					switch (operatorName.Trim())
					{
						case "Airtel Digital TV":
						op = "AIRTELDTH";
						break;
						case "Big TV":
						op = "BIG TV DTH";
						break;
						case "Dish TV":
						op = "DISH TV DTH";
						break;
						case "Sun Direct":
						op = "SUN TV DTH";
						break;
						case "Tata Sky":
						op = "TATASKY  TV DTH";
						break;
						case "Videocon d2h":
						op = "VIDEOCOND2H";
						break;
					}
				}
				else if (service.ToLower() == "broadband")
				{
					op = operatorName.ToUpper().Trim();
				}
				return op;
			}
		 
			/// <summary>
			/// Posts data as a UTF-8 form-encoded body, with ContentLength set to the byte count
			/// before the request stream opens, and returns the whole response body as a string. It
			/// writes the HTTP status description to the console; GetResponse throws a WebException
			/// for error statuses.
			/// </summary>
			public string GetRecharge(string url, string data)
			{
				string status="";

				WebRequest req = WebRequest.Create(url); 
				req.Method = "POST";  
				string postData = data; 
				byte[] send = Encoding.UTF8.GetBytes(postData); 
				req.ContentType = "application/x-www-form-urlencoded"; 
				req.ContentLength = send.Length; 
				using (Stream sout = req.GetRequestStream()) 
					sout.Write(send,0, send.Length); 
				using (WebResponse res = req.GetResponse()) 
				{
					Console.WriteLine(((HttpWebResponse)res).StatusDescription); 

					//Get response stream 
					using (var sin = new StreamReader(res.GetResponseStream())) 
						status = sin.ReadToEnd(); 
				}
				return status;
			}
		} 
	}
}
