/*
 * Runs a full-screen activity that shows nearby ship targets on a radar and as labels across the
 * screen, filtered to a range the user types. Target batches arrive through TargetsDataReceiver
 * events. Each batch is sorted by distance, capped at 20 and filtered by the km range, then handed
 * as one list to both DrawSurfaceView and DataHolder. Gyroscope events and location updates feed
 * the view and force redraws. Lifecycle callbacks register and remove the sensor, location and
 * receiver handlers in pairs, and a tap on a label comes back through ShowDetails to open the
 * details activity.
 */
namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
	using System;
	using System.Collections.Generic;
	using Android;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Graphics;
	using Android.Hardware;
	using Android.Locations;
	using Android.OS;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using Android.Views.InputMethods;
	using Android.Widget;
	using ParseViewerData;
	using ParseViewerData.ShipDetails;
	using Object = Java.Lang.Object;
	using Timer = System.Timers.Timer;
	using Android.Support.V4.Content;
	using Resource = Teldanor.ViewerTracker.droid.Resource;

	[Activity(Label = "Compass", MainLauncher = false)] public class Compass : Activity, ISensorEventListener, ILocationListener, TextView.IOnEditorActionListener
	{
		private TargetsDataReceiver vwDataReceiver;
		private SensorManager mSensorManager;
		private Sensor mSensor;
		private Sensor mSensorGravity;
		private Sensor mSensorMagneticField;
		private DrawSurfaceView mDrawView;
		private LocationManager locMgr;
		private ImageButton ibtnList;
		private EditText kmPicker;
		private TextView lblKm;
		private LinearLayout kmWrapper;
		private Timer targetTimer;
		private double cLat;
		private double cLon;
		private ProgressBar progressBar;
		private RelativeLayout loadingPanel;
		/// <summary>
		/// One-shot flags: each stops its toast from repeating until the opposite case re-arms it,
		/// so a lasting condition shows only one message.
		/// </summary>
		private bool firstWrongAdress = true;
		private bool firstOver20Targets = true;
		private bool firstInRange = true;
		private List<ShipDetails.AisShipDetail> props = new List<ShipDetails.AisShipDetail>();
		private static string TAG = "Compass";
		private static bool DEBUG = false;
		/// <summary>
		/// Current range in km as text; read from preferences in OnCreate, replaced when the editor
		/// reports Done, and parsed again for each received batch.
		/// </summary>
		private String km = "0";
		/// <summary>
		/// Requested together in OnCreate; the result handler checks only the first grant, which is
		/// coarse location.
		/// </summary>
		private readonly String[] PermissionsLocation =
{
Manifest.Permission.AccessCoarseLocation,
Manifest.Permission.AccessFineLocation,
Manifest.Permission.Camera
};
		private const int RequestLocationId = 0;

		protected override void OnCreate(Bundle icicle)
		{
			base.OnCreate(icicle);
			this.Window.AddFlags(WindowManagerFlags.Fullscreen);
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
			this.RequestWindowFeature(WindowFeatures.NoTitle);
			this.mSensorManager = (SensorManager) this.GetSystemService(SensorService);
			this.mSensor = this.mSensorManager.GetDefaultSensor(SensorType.Gyroscope);
			this.SetContentView(Resource.Layout.Compass);
			this.progressBar = this.FindViewById<ProgressBar>(Resource.Id.progressBar);
			this.loadingPanel = this.FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
			// Saved position and range come from this private preferences file; the defaults apply
			// only when a key is missing, and location updates later overwrite cLat and cLon.
			ISharedPreferences preferences = Application.Context.GetSharedPreferences("CoordinatesPreferences2", FileCreationMode.Private);
			this.cLat = preferences.GetFloat("Lat", 51.38963f);
			this.cLon = preferences.GetFloat("Lon", 4.591419f);
			this.km = preferences.GetString("Km", "0,1");
			this.kmWrapper = this.FindViewById<LinearLayout>(Resource.Id.kmWrapper);
			this.kmWrapper.Click += this.KmWrapper_Click;
			this.lblKm = this.FindViewById<TextView>(Resource.Id.lblKm);
			this.lblKm.Text = this.km + " KM";
			this.kmPicker = this.FindViewById<EditText>(Resource.Id.kmPicker);
			this.kmPicker.Text = this.km;
			this.kmPicker.SetOnEditorActionListener(this);
			this.ibtnList = this.FindViewById<ImageButton>(Resource.Id.ibtnList);
			this.ibtnList.Click += this.IbtnList_Click;
			// The view's layout constructor casts its context to Compass, so this layout needs
			// this activity as its host.
			this.mDrawView = (DrawSurfaceView) this.FindViewById(Resource.Id.drawSurfaceView);
			this.vwDataReceiver = new TargetsDataReceiver();

			if(this.Intent.Extras != null)
			{
				this.vwDataReceiver.ViewerAddress = this.Intent.Extras.GetString("ViewerAddress");
			}

			this.vwDataReceiver.DataReceived += this.VwDataReceiver_DataReceived;
			this.vwDataReceiver.TimeOutHandler += this.VwDataReceiver_TimeOutHandler;
			// Location updates start only once the result arrives in OnRequestPermissionsResult,
			// not here.
			RequestPermissions(PermissionsLocation, RequestLocationId);
		}

		public override void OnRequestPermissionsResult(int requestCode, String[] permissions, Permission[] grantResults)
		{
			if(requestCode == RequestLocationId)
			{
				try
				{
					// Only the first result, coarse location, decides; an empty results array
					// throws here and lands in the catch, which shows the same toast.
					if(grantResults[0] == Permission.Granted)
					{
						locMgr = (LocationManager) GetSystemService(Context.LocationService);
						LocationProvider locProvider = locMgr.GetProvider(locMgr.GetBestProvider(LocationUtils.createFineCriteria(), true));
						// Zero minimum time and distance asks for every update, and each one goes
						// to OnLocationChanged.
						locMgr.RequestLocationUpdates(locProvider.Name, 0, 0, this);
					}
					else
					{
						this.RunOnUiThread(() => Toast.MakeText(this,this.Resources.GetString(Resource.String.gps_error_1), ToastLength.Short).Show());
						// Leaves the activity when permission is refused.
						OnBackPressed();
					}
				}
				catch(Exception)
				{
					// no enabled location provider
					this.RunOnUiThread(() => Toast.MakeText(this, this.Resources.GetString(Resource.String.gps_error_1), ToastLength.Short).Show());
				}
			}
		}

		/// <summary>
		/// On timeout the view and DataHolder share one empty list, so nothing is drawn or listed,
		/// and the loading panel is hidden.
		/// </summary>
		private void VwDataReceiver_TimeOutHandler(object sender, EventArgs e)
		{
			var newInRange = new List<ShipDetails.AisShipDetail>();
			this.mDrawView.setPoints(newInRange);
			DataHolder.getInstance().setData(newInRange);
			this.RunOnUiThread(() => this.loadingPanel.Visibility = ViewStates.Gone);
			this.RunOnUiThread(() => Toast.MakeText(this, this.Resources.GetString(Resource.String.offiline_server_error), ToastLength.Short).Show());
		}

		/// <summary>
		/// Builds the visible set from the TargetsData sender: nearest first, at most 20, then only
		/// those within the km range.
		/// </summary>
		private void VwDataReceiver_DataReceived(object sender, EventArgs e)
		{
			List<ShipDetails.AisShipDetail> inRange = new List<ShipDetails.AisShipDetail>();
			TargetsData data = sender as TargetsData;

			// The wrong-address toast shows once and is re-armed only when a batch with targets
			// arrives.
			if(data.Status == Status.WrongAddress && this.firstWrongAdress)
			{
				this.RunOnUiThread(() => Toast.MakeText(this, this.Resources.GetString(Resource.String.offiline_server_error), ToastLength.Long).Show());
				this.firstWrongAdress = false;
			}

			if(data.Targets.Count > 0)
			{
				this.firstWrongAdress = true;
				this.firstInRange = true;
				int counter = data.Targets.Count;

				// Example: 25 targets gives counter 20 and one toast; a later batch of 20 or fewer
				// re-arms the toast.
				if(data.Targets.Count > 20)
				{
					counter = 20;
					if(this.firstOver20Targets)
					{
						this.firstOver20Targets = false;
						this.RunOnUiThread(
						   () => Toast.MakeText(this, this.Resources.GetString(Resource.String.to_many_targets_found), ToastLength.Long).Show());
					}
				}
				else
				{
					this.firstOver20Targets = true;
				}

				// Sorts the received list in place by ascending distance, so the first counter
				// entries are the nearest and inRange stays nearest-first.
				data.Targets.Sort((x, y) => x.straightDistanceFromLocation.CompareTo(y.straightDistanceFromLocation));

				for(int i = 0; i < counter; i++)
				{
					// Copies every field into a new detail, casting the three enum fields, so the
					// lists handed on hold new objects rather than the received ones.
					var target = new ShipDetails.AisShipDetail
					{
						AisVersion = data.Targets[i].AisVersion,
						AvgSpeed = data.Targets[i].AvgSpeed,
						BaseStationMMSI = data.Targets[i].BaseStationMMSI,
						Beam = data.Targets[i].Beam,
						BlueSign = data.Targets[i].BlueSign,
						CallSign = data.Targets[i].CallSign,
						COG = data.Targets[i].COG,
						Comment = data.Targets[i].Comment,
						CommunicationState = data.Targets[i].CommunicationState,
						CountryCode = data.Targets[i].CountryCode,
						Crew = data.Targets[i].Crew,
						Destination = data.Targets[i].Destination,
						DeviceType = (ShipDetails.DeviceType)data.Targets[i].DeviceType,
						Dimensions = data.Targets[i].Dimensions,
						DTE = data.Targets[i].DTE,
						ETA = data.Targets[i].ETA,
						HazardousCargo = data.Targets[i].HazardousCargo,
						ImoNumber = data.Targets[i].ImoNumber,
						IsUpStream = data.Targets[i].IsUpStream,
						LastSeen = data.Targets[i].LastSeen,
						Latitude = data.Targets[i].Latitude,
						Length = data.Targets[i].Length,
						Loaded = data.Targets[i].Loaded,
						Longitude = data.Targets[i].Longitude,
						M24_Type = data.Targets[i].M24_Type,
						M5_Draught = data.Targets[i].M5_Draught,
						M5_Type = data.Targets[i].M5_Type,
						M655_Passengers = data.Targets[i].M655_Passengers,
						M655_ShipboardPersonnel = data.Targets[i].M655_ShipboardPersonnel,
						M655_TimeSent = data.Targets[i].M655_TimeSent,
						M810_Draught = data.Targets[i].M810_Draught,
						M810_TimeSent = data.Targets[i].M810_TimeSent,
						M810_Type = data.Targets[i].M810_Type,
						MaxSpeed = data.Targets[i].MaxSpeed,
						MMSI = data.Targets[i].MMSI,
						Name = data.Targets[i].Name,
						NavigationalStatus = (ShipDetails.NavigationalStatus)data.Targets[i].NavigationalStatus,
						PositionAccuracy = data.Targets[i].PositionAccuracy,
						POSREF_A = data.Targets[i].POSREF_A,
						POSREF_B = data.Targets[i].POSREF_B,
						POSREF_C = data.Targets[i].POSREF_C,
						POSREF_D = data.Targets[i].POSREF_D,
						QualityCourse = data.Targets[i].QualityCourse,
						QualityHeading = data.Targets[i].QualityHeading,
						QualitySpeed = data.Targets[i].QualitySpeed,
						Raim = data.Targets[i].Raim,
						RegionalBits = data.Targets[i].RegionalBits,
						RKM = data.Targets[i].RKM,
						ROT = data.Targets[i].ROT,
						SOG = data.Targets[i].SOG,
						straightDistanceFromLocation = data.Targets[i].straightDistanceFromLocation,
						TimeSent = data.Targets[i].TimeSent,
						Transponder = (ShipDetails.TransponderType)data.Targets[i].Transponder,
						TrueHeading = data.Targets[i].TrueHeading,
						UEVIN = data.Targets[i].UEVIN,
						UTCSecond = data.Targets[i].UTCSecond,
						WaterwayCode = data.Targets[i].WaterwayCode,
						X = data.Targets[i].X,
						Y = data.Targets[i].Y
					};

					// Parsed again for each target from the current km text; a failed parse leaves
					// 0, so only targets at distance 0 or less pass.
					double.TryParse(this.km, out double kmFromLocation);

					// Example: with km "2", a target at 1.4 is kept and one at 2.6 dropped;
					// because the list is sorted, every later one fails too, though the loop still
					// runs to counter.
					if(target.straightDistanceFromLocation <= kmFromLocation)
					{
						inRange.Add(target);
					}
				}
			}
			else
			{
				// The no-targets toast shows once until a batch with targets re-arms it.
				if(this.firstInRange)
				{
					this.firstInRange = false;
					this.RunOnUiThread(() => Toast.MakeText(this, this.Resources.GetString(Resource.String.no_target_in_range), ToastLength.Long).Show());
				}
			}

			// Both get the same list instance, and the index that ShowDetails receives refers to
			// this order.
			this.mDrawView.setPoints(inRange);
			DataHolder.getInstance().setData(inRange);

			this.RunOnUiThread(() => this.loadingPanel.Visibility = ViewStates.Gone);
		}

		/// <summary>
		/// Swaps the label for the editable field and, when focus is granted, opens the soft
		/// keyboard with the cursor at the end of the text.
		/// </summary>
		private void KmWrapper_Click(object sender, EventArgs e)
		{
			this.lblKm.Visibility = ViewStates.Gone;
			this.kmPicker.Visibility = ViewStates.Visible;
			if(this.kmPicker.RequestFocus())
			{
				((InputMethodManager) this.GetSystemService(InputMethodService)).ShowSoftInput(this.kmPicker, ShowFlags.Implicit);
				this.kmPicker.SetSelection(this.kmPicker.Text.Length);
			}
		}

		private void IbtnList_Click(object sender, EventArgs e)
		{
			this.StartActivity(typeof(TargetsList));
		}

		protected override void OnResume()
		{
			if(DEBUG)
			{
				Log.Debug(TAG, "onResume");
			}

			base.OnResume();

			// Gyroscope events at game rate drive redraws; the listener is removed in OnStop.
			this.mSensorManager.RegisterListener(this, this.mSensor, SensorDelay.Game);
		}

		protected override void OnStop()
		{
			if(DEBUG)
			{
				Log.Debug(TAG, "onStop");
			}

			// Undoes what OnRestart redoes; the null-conditional covers locMgr never being set
			// when permission was refused or provider lookup threw.
			this.mSensorManager.UnregisterListener(this);
			this.locMgr?.RemoveUpdates(this);
			this.vwDataReceiver.DataReceived -= this.VwDataReceiver_DataReceived;
			this.vwDataReceiver.TimeOutHandler -= this.VwDataReceiver_TimeOutHandler;
			base.OnStop();
		}

		protected override void OnRestart()
		{
			base.OnRestart();
			string provider = this.locMgr?.GetBestProvider(LocationUtils.createFineCriteria(), true);
			if(provider != null)
			{
				this.locMgr.RequestLocationUpdates(provider, 0, 0, this);
			}
			// Re-subscribes the handlers removed in OnStop, keeping a single subscription of each.
			this.vwDataReceiver.DataReceived += this.VwDataReceiver_DataReceived;
			this.vwDataReceiver.TimeOutHandler += this.VwDataReceiver_TimeOutHandler;
		}

		protected override void OnDestroy()
		{
			// The receiver is stopped only here; between OnStop and OnRestart its events find no
			// handlers attached.
			this.vwDataReceiver.Stop();
			base.OnDestroy();
		}

		// This method is required to implement
		public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
		{ }

		/// <summary>
		/// Takes only the first value of each event as the view's offset, which OnDraw subtracts
		/// from every bearing, then forces a redraw.
		/// </summary>
		public void OnSensorChanged(SensorEvent e)
		{
			if(DEBUG)
			{
				Log.Debug(TAG,
					"sensorChanged (" + e.Values[0] + ", " + e.Values[1] + ", " + e.Values[2] + ")");
			}

			if(this.mDrawView != null)
			{
				this.mDrawView.setOffset(e.Values[0]);
				Log.Debug("Test", e.Sensor.GetType().ToString());
				this.mDrawView.Invalidate();
			}
		}

		/// <summary>
		/// Moves the view's own position, from which distances and bearings are drawn, and keeps
		/// the same position in cLat and cLon.
		/// </summary>
		public void OnLocationChanged(Location location)
		{
			Log.Debug(TAG, "Location Changed");
			this.mDrawView.setMyLocation(location.Latitude, location.Longitude);
			this.cLat = location.Latitude;
			this.cLon = location.Longitude;
			this.mDrawView.Invalidate();
		}

		public void OnProviderDisabled(string provider)
		{ }

		public void OnProviderEnabled(string provider)
		{ }

		public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
		{ }

		/// <summary>
		/// pointId is the index in the drawn list, found by DrawSurfaceView.GetClosestPoint.
		/// </summary>
		public void ShowDetails(int pointId)
		{
			Intent intent = new Intent(this, typeof(TargetsDetails));
			intent.PutExtra("pointId", pointId);
			this.StartActivity(intent);
		}

		public string CreateGUID()
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Handles Done only. Example: entering 7.5 clamps to 5 with a toast, stores "5" as km,
		/// shows the loading panel and clears the view and DataHolder until the next batch or
		/// timeout hides the panel. Unparseable text returns true, consuming the action so the
		/// field stays open; a parsed value or any other action returns false.
		/// </summary>
		public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
		{
			if(actionId == ImeAction.Done)
			{
				if(double.TryParse(this.kmPicker.Text, out double kmNew))
				{
					if(kmNew > 5)
					{
						kmNew = 5;
						Toast.MakeText(this, this.Resources.GetString(Resource.String.targets_max_range), ToastLength.Short).Show();
					}

					this.lblKm.Visibility = ViewStates.Visible;
					this.kmPicker.Visibility = ViewStates.Gone;
					this.lblKm.Text = kmNew + " KM";
					this.km = kmNew.ToString();
					this.loadingPanel.Visibility = ViewStates.Visible;
					this.mDrawView.setPoints(new List<ShipDetails.AisShipDetail>());
					DataHolder.getInstance().setData(new List<ShipDetails.AisShipDetail>());
				}
				else
				{
					return true;
				}

				return false;
			}

			return false;
		}
	}
}
