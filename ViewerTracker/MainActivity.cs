/*
 * Runs the main screen, which shows chart images and ship position data received from a viewer at
 * a network address. The address comes from a saved bundle, the ViewerLocator network search, a
 * barcode scan or manual entry. The locator, scan and manual results are checked with CheckIP
 * before they are set on the ViewerDataReceiver, and RefreshChart then passes the image view's
 * size to that receiver. Incoming data arrives through DataReceived, which picks the chart for
 * CurrentView and updates the text fields, with each view change posted to the UI thread. A
 * 15-second timer and the alerts from LoadingFinished try to turn Wi-Fi on and restart the locator
 * when no Wi-Fi connection is found.
 */
using System;
using System.Timers;
using System.Net;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Android.Views.Animations;

using Teldanor.ViewerTracker.droid;
using Teldanor.ViewerTracker.droid.AugmentedReality;
using System.IO;

using ParseViewerData;

using Teldanor.Mobile.Tools.ViewerLocator;
using Android.Net.Wifi;
using Android.Net;

namespace Teldanor.ViewerTracker.droid
{
	[Activity(Label = "WebView", NoHistory = false, MainLauncher = true, Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo")]
	public class MainActivity : Android.Support.V4.App.FragmentActivity
	{
		/// <summary>
		/// Requested together at the end of OnCreate, with RequestLocationId identifying the
		/// request.
		/// </summary>
		private readonly string[] PermissionsLocation =
		{
			Android.Manifest.Permission.AccessCoarseLocation,
			Android.Manifest.Permission.AccessFineLocation,
			Android.Manifest.Permission.Camera
		};

		/// <summary>
		/// Network search for the viewer's address; StartLocator attaches its handlers.
		/// </summary>
		private ViewerLocator _locator;
		/// <summary>
		/// Shown while the locator runs; each locator callback dismisses it, and the retry alert
		/// shows it again.
		/// </summary>
		private ProgressDialog progress;

		/// <summary>
		/// Index into ViewerData.Charts: 0, 1 or 2, set by the One, Two and Three buttons and kept
		/// across recreation through the instance state.
		/// </summary>
		private int CurrentView;
		private ViewerDataReceiver vwDataReceiver;
		private ViewerData vwViewerData;
		/// <summary>
		/// Raises Elapsed on a thread-pool thread, so its handler posts UI work with RunOnUiThread.
		/// </summary>
		private System.Timers.Timer _timer;
		private const int RequestLocationId = 0;

		private ImageView one;
		private ImageView two;
		private ImageView three;
		private ImageView menu;
		private ImageView camera;
		private ImageView chartImg;

		private TextView txtLat;
		private TextView txtLon;
		private TextView txtCog;
		private TextView txtSog;

		private LinearLayout info;
		private LinearLayout directionInfo;
		private LinearLayout dashboardInfo;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.Window.AddFlags(WindowManagerFlags.Fullscreen);																	// hide satus bar
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);																	// keep screen always on
		

			RequestWindowFeature(WindowFeatures.NoTitle);

			this.SetContentView(Resource.Layout.Main);

			_locator = new ViewerLocator();

			chartImg = base.FindViewById<ImageView>(Resource.Id.chart);

			one = base.FindViewById<ImageView>(Resource.Id.One);
			two = base.FindViewById<ImageView>(Resource.Id.Two);
			three = base.FindViewById<ImageView>(Resource.Id.Three);

			menu = base.FindViewById<ImageView>(Resource.Id.Menu);
			camera = base.FindViewById<ImageView>(Resource.Id.Camera);

			txtLat = base.FindViewById<TextView>(Resource.Id.txtLat);
			txtLon = base.FindViewById<TextView>(Resource.Id.txtLon);
			txtCog = base.FindViewById<TextView>(Resource.Id.txtCOG);
			txtSog = base.FindViewById<TextView>(Resource.Id.txtSOG);

			info = base.FindViewById<LinearLayout>(Resource.Id.info);

			directionInfo = base.FindViewById<LinearLayout>(Resource.Id.directionInfo);
			dashboardInfo = base.FindViewById<LinearLayout>(Resource.Id.dashboardInfo);

			info.Visibility = Android.Views.ViewStates.Visible;

			one.Click += One_Click;
			two.Click += Two_Click;
			three.Click += Three_Click;

			menu.Click += Menu_Click;

			camera.Click += Camera_Click;

			// A saved address means the activity is being recreated and OnRestoreInstanceState
			// will put the address back, so the search is skipped.
			string ipaddress = "";

			if (bundle != null)
				ipaddress = bundle.GetString("ipaddress");

			// Wi-Fi up with no saved address starts the search; no Wi-Fi shows the action 3 alert
			// offering to enable it; Wi-Fi up with a saved address does nothing here.
			if (CheckWIFI() & ipaddress == "")
			{
				StartLocator();
			}
			else if (!CheckWIFI())
			{
				LoadingFinished(true, this.Resources.GetString(Resource.String.noWifi), 3);
			}

			// Receiver events drive the display: DataReceived redraws the chart and ship fields,
			// and TimeOutHandler shows a toast.
			vwDataReceiver = new ViewerDataReceiver();
			vwDataReceiver.DataReceived += vwDataReceiver_DataReceived;
			vwDataReceiver.TimeOutHandler += vwDataReceiver_TimeOutHandler;

			// The first layout and later size changes resend the image view's size through
			// RefreshChart.
			chartImg.LayoutChange += MainActivity_LayoutChange;

			_timer = new System.Timers.Timer();
			_timer.Interval = 15000; 	// 15 sec
			_timer.Elapsed += _timer_Elapsed;
			_timer.Enabled = true;

			base.RequestPermissions(PermissionsLocation, RequestLocationId);
		}

		private void Camera_Click(object sender, EventArgs e)
		{
			// Passes the current address so the compass activity talks to the same viewer.
			var intent = new Intent(this, typeof(Compass));
			intent.PutExtra("ViewerAddress", vwDataReceiver.ViewerAddress);
			this.StartActivity(intent);
		}

		private void Menu_Click(object sender, EventArgs e)
		{
			// Each tap builds a new popup anchored to the menu icon, and its three items map to
			// the three ways of getting an address.
			var popup = new PopupMenu(this, menu);
			popup.Inflate(Resource.Menu.MenuMain);
			popup.MenuItemClick += (s1, arg1) => {
				System.Console.WriteLine("{0} selected", arg1.Item.TitleFormatted);

				switch (arg1.Item.ItemId)
				{
					case Resource.Id.action_search:
						this.StartLocator();
						break;
					case Resource.Id.action_barcode:
						this.StartScanActivity();
						break;
					case Resource.Id.action_input:
						this.StartManualInputAdress();
						break;
				}
			};

			popup.DismissEvent += (s2, arg2) => {
				System.Console.WriteLine("menu dismissed");
			};

			popup.Show();
		}

		private void Three_Click(object sender, EventArgs e)
		{
			// Selects chart index 2; the displayed image changes only when DataReceived next
			// fires, since RefreshChart only resends the view size.
			this.CurrentView = 2;
			RefreshChart();
		}

		private void Two_Click(object sender, EventArgs e)
		{
			this.CurrentView = 1;
			RefreshChart();
		}

		private void One_Click(object sender, EventArgs e)
		{
			this.CurrentView = 0;
			RefreshChart();
		}

		private void MainActivity_LayoutChange(object sender, View.LayoutChangeEventArgs e)
		{
			RefreshChart();
		}
			

		/// <summary>
		/// Posted to the UI thread so the toast is created there, whichever thread raises the
		/// event.
		/// </summary>
		private void vwDataReceiver_TimeOutHandler(object sender, EventArgs e)
		{
			RunOnUiThread(() =>
			{
				Toast.MakeText(this, this.Resources.GetString(Resource.String.connection_lost), ToastLength.Short).Show();
			});
		}

		/// <summary>
		/// Checks connectivity every 15 seconds; when Wi-Fi is down it tries to enable it, and
		/// StartUpWIFI restarts the locator if that request succeeds.
		/// </summary>
		private void _timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (!CheckWIFI())
			{
				RunOnUiThread(() => this.StartUpWIFI());
			}
		}

		protected override void OnDestroy()
		{
			// The timer is disposed first so no further ticks try to start Wi-Fi during teardown;
			// the receiver is then stopped.
			_timer.Dispose();
			vwDataReceiver.Stop();
			base.OnDestroy();
		}

		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
		}

		/// <summary>
		/// Divides by the screen density, e.g. 300 px at density 2.0 gives 150; the cast truncates
		/// the fraction.
		/// </summary>
		private int ConvertPixelsToDp(float pixelValue)
		{
			return (int)(pixelValue / Resources.DisplayMetrics.Density);
		}

		private void vwDataReceiver_DataReceived(object sender, EventArgs e)
		{
			// The receiver passes the data object as sender, and CurrentView picks one of its
			// chart strings; for example, after tapping Two the index is 1.
			vwViewerData = sender as ViewerData;
			string chart = vwViewerData.Charts[this.CurrentView];

			LoadImage(chart);
			RefreshShipData(vwViewerData);

			RunOnUiThread(() =>
			{
				info.Visibility = Android.Views.ViewStates.Visible;
			});
		}

		/// <summary>
		/// SOG text goes to the directionInfo row and COG text to the dashboardInfo row, and a row
		/// is hidden when its converter returns an empty string.
		/// </summary>
		private void RefreshShipData(ViewerData vwViewerData)
		{
			RunOnUiThread(() =>
			{
				txtLat.Text = vwViewerData.ShipInfo.Latitude.ToLatitudeString();
				txtLon.Text = vwViewerData.ShipInfo.Longitude.ToLongitudeString();
				if (ParseViewerData.Converters.ToSogString(vwViewerData.ShipInfo.SOG) != "")
				{
					directionInfo.Visibility = Android.Views.ViewStates.Visible;
					txtSog.Text = ParseViewerData.Converters.ToSogString(vwViewerData.ShipInfo.SOG);
				}
				else
				{
					directionInfo.Visibility = Android.Views.ViewStates.Gone;
				}

				if (ParseViewerData.Converters.ToCogString(vwViewerData.ShipInfo.COG) != "")
				{
					dashboardInfo.Visibility = Android.Views.ViewStates.Visible;
					txtCog.Text = Converters.ToCogString(vwViewerData.ShipInfo.COG);
				}
				else
				{
					dashboardInfo.Visibility = Android.Views.ViewStates.Gone;
				}
			});
		}

		/// <summary>
		/// Charts are base64 text; the decoded bytes become a drawable on the UI thread, and a null
		/// chart leaves the current image in place.
		/// </summary>
		public void LoadImage(String chart)
		{
			RunOnUiThread(() =>
			{
				if (chart != null)
				{
					chartImg.SetImageDrawable(Drawable.CreateFromStream(new MemoryStream(Convert.FromBase64String(chart)), null));
				}

			});
		}

		/// <summary>
		/// Handlers are removed before they are added, so repeated calls from the menu, the timer
		/// or a Wi-Fi retry never attach them twice; removing a handler that is not attached does
		/// nothing.
		/// </summary>
		public void StartLocator()
		{
			if (_locator != null)
			{
				string progressTitle = this.Resources.GetString(Resource.String.progressTitle);
				string progressMessage = this.Resources.GetString(Resource.String.progressMessage);
				progress = this.ShowProgress(progressTitle, progressMessage);

				_locator.Timeout = 10;
				_locator.OnError -= _locator_OnError;
				_locator.OnIPFound -= _locator_OnIPFound;
				_locator.OnIPNotFound -= _locator_OnIPNotFound;
				_locator.OnError += _locator_OnError;
				_locator.OnIPFound += _locator_OnIPFound;
				_locator.OnIPNotFound += _locator_OnIPNotFound;
				_locator.Start();
			}
		}

		/// <summary>
		/// The dialog is created on the calling thread but shown on the UI thread, so this returns
		/// before the dialog is visible; the caller keeps the reference to dismiss it later.
		/// </summary>
		public ProgressDialog ShowProgress(string title, string message)
		{
			ProgressDialog pr = new ProgressDialog(this);
			RunOnUiThread(() =>
			{
				pr.SetTitle(title);
				pr.SetMessage(message);
				pr.Show();
			});
			return pr;
		}

		private void StartManualInputAdress()
		{
			RunOnUiThread(() =>
			{
				// ReorderToFront brings an existing instance forward instead of stacking another
				// one; request code 1 routes the result in OnActivityResult.
				Intent intent = new Intent(this, typeof(ManualInputAdressActivity)).AddFlags(ActivityFlags.ReorderToFront);
				this.StartActivityForResult(intent, 1);
			});
		}

		private void StartScanActivity()
		{
			RunOnUiThread(() =>
			{
				Intent intent = new Intent(this, typeof(BarCodeScanActivity)).AddFlags(ActivityFlags.ReorderToFront);
				// Request code 0 tells OnActivityResult that the result came from the scan.
				this.StartActivityForResult(intent, 0);
			});
		}

		/// <summary>
		/// The address and chart index survive recreation: OnCreate reads ipaddress to skip the
		/// search, and OnRestoreInstanceState puts both values back.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutString("ipaddress", vwDataReceiver.ViewerAddress);

			outState.PutInt("curView", CurrentView);

			base.OnSaveInstanceState(outState);
		}

		/// <summary>
		/// Runs after OnCreate, so the receiver already exists when its address is set;
		/// RefreshChart then resends the view size.
		/// </summary>
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			vwDataReceiver.ViewerAddress = savedInstanceState.GetString("ipaddress");

			this.CurrentView = savedInstanceState.GetInt("curView");

			RefreshChart();

			base.OnRestoreInstanceState(savedInstanceState);
		}

		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Request code 0 is the barcode scan, whose text arrives under scancode; a canceled
			// scan gets its own toast.
			if (requestCode == 0)
			{
				if (resultCode == Result.Ok)
				{
					// The raw text is toasted before it is checked, so invalid input is shown too.
					var msg = data.GetStringExtra("scancode");
					RunOnUiThread(() =>
					{
						Toast.MakeText(this, msg, ToastLength.Short).Show();
					});

					if (CheckIP(msg))
					{
						vwDataReceiver.ViewerAddress = msg;
						RefreshChart();
					}
					else
						RunOnUiThread(() =>
						{
							Toast.MakeText(this, this.Resources.GetString(Resource.String.ipaddressCheck), ToastLength.Short).Show();
						});
				}
				else
					RunOnUiThread(() =>
					{
						Toast.MakeText(this, this.Resources.GetString(Resource.String.barcodeCanceled), ToastLength.Short).Show();
					});

			}

			// Request code 1 is manual entry, with its text under returncode; a canceled entry
			// shows nothing.
			if ((requestCode == 1) && resultCode == Result.Ok)
			{
				var msg = data.GetStringExtra("returncode");
				RunOnUiThread(() =>
				{
					Toast.MakeText(this, msg, ToastLength.Short).Show();
				});
				if (CheckIP(msg))
				{
					vwDataReceiver.ViewerAddress = msg;
					RefreshChart();
				}
				else
					RunOnUiThread(() =>
					{
						Toast.MakeText(this, this.Resources.GetString(Resource.String.ipaddressCheck), ToastLength.Short).Show();
					});
			}
		}


		/// <summary>
		/// Sends only the image view's current width and height; before layout these can be 0, and
		/// the LayoutChange handler then follows up with the real size.
		/// </summary>
		private void RefreshChart()
		{
			if (chartImg != null)
			{
				System.Console.WriteLine("RefreshChart");
				this.vwDataReceiver.SetScreenDimension(chartImg.Width, chartImg.Height);
			}

		}

		/// <summary>
		/// A false result restarts MainActivity. A true result shows an alert whose buttons depend
		/// on action: 0 is a non-cancelable error that closes the activity, 2 offers a locator
		/// retry or dismiss, and 3 offers to enable Wi-Fi or dismiss.
		/// </summary>
		private void LoadingFinished(bool result, String message, int action)
		{
			if (!result)
			{ // if no error with the p2p lookup, off course
				this.StartActivity(typeof(MainActivity));
			}
			else
			{
				RunOnUiThread(() =>
				{
					Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
					alert.SetIcon(17301659);
					alert.SetTitle(this.Resources.GetString(Resource.String.alertTitle));
					alert.SetMessage(message);

					if (action == 0)
					{
						alert.SetCancelable(false);
						alert.SetPositiveButton(this.Resources.GetString(Resource.String.alertClose), (c, e) =>
						{
							// Activity Close
							this.Finish();
						});
						alert.Show();
					}

					else if (action == 1)
					{

					}
					else if (action == 2)
					{
						// The retry reuses the progress dialog and handlers set up by the earlier
						// StartLocator call.
						alert.SetPositiveButton(this.Resources.GetString(Resource.String.alertRetry), (c, e) =>
						{
							// Activity Locator again now
							progress.Show();
							_locator.Start();

						});
						alert.SetNegativeButton(this.Resources.GetString(Resource.String.alertDismiss), (c, e) =>
						{
							// nothing special, locator was passed
						});
						alert.Show();
					}
					else if (action == 3)
					{
						alert.SetPositiveButton(this.Resources.GetString(Resource.String.alertConfigureWIFI), (c, e) =>
						{
							// try to configure wifi
							StartUpWIFI();
						});
						alert.SetNegativeButton(this.Resources.GetString(Resource.String.alertDismiss), (c, e) =>
						{
						});
						alert.Show();
					}
				});

			}
		}

		/// <summary>
		/// Closes the progress dialog and offers a retry through the action 2 alert.
		/// </summary>
		private void _locator_OnIPNotFound()
		{
			if (progress != null)
				progress.Dismiss();

			LoadingFinished(true, this.Resources.GetString(Resource.String.noIPAdressFound), 2);
		}

		/// <summary>
		/// On a parseable address, the receiver is pointed at that address and the view size is
		/// resent.
		/// </summary>
		private void _locator_OnIPFound(IPAddress ip)
		{
			// resultat of localization
			if (progress != null)
				progress.Dismiss();

			if (CheckIP(ip.ToString()))
			{
				RunOnUiThread(() =>
				{
					Toast.MakeText(this, this.Resources.GetString(Resource.String.ipAdressFound), ToastLength.Short).Show();
				});

				vwDataReceiver.ViewerAddress = ip.ToString();
				RefreshChart();
			}
			else
				RunOnUiThread(() =>
				{
					Toast.MakeText(this, this.Resources.GetString(Resource.String.ipaddressCheck), ToastLength.Short).Show();
				});
		}

		/// <summary>
		/// Any locator error ends in the action 0 alert, which closes the activity when
		/// acknowledged.
		/// </summary>
		private void _locator_OnError(Exception error)
		{
			if (progress != null)
				progress.Dismiss();

			LoadingFinished(true, String.Format("Error : {0}", error), 0);
		}

		/// <summary>
		/// Valid when IPAddress.TryParse accepts the text, IPv4 or IPv6; the parsed value is
		/// discarded and callers keep the original string.
		/// </summary>
		public bool CheckIP(string ip)
		{
			return IPAddress.TryParse(ip, out _);
		}

		void StartUpWIFI()
		{
			if (StartWIFI())
			{
				StartLocator();
			}
		}

		/// <summary>
		/// True only when an active network exists and is connected and the Wi-Fi network reports
		/// Connected; for example, active mobile data with Wi-Fi off gives false.
		/// </summary>
		public bool CheckWIFI()
		{
			var cManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
			var networkInfo = cManager.ActiveNetworkInfo;
			if (networkInfo != null && networkInfo.IsConnected)
			{
				var wifiInfo = cManager.GetNetworkInfo(ConnectivityType.Wifi);
				if (wifiInfo.GetState() == NetworkInfo.State.Connected)
				{
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Returns whether the enable request was accepted, not whether Wi-Fi has connected;
		/// StartUpWIFI starts the locator only on true.
		/// </summary>
		private bool StartWIFI()
		{
			var wifiManager = (WifiManager)GetSystemService(Context.WifiService);

			return wifiManager.SetWifiEnabled(true);
		}
	}
}
