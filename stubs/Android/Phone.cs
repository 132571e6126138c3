// Stand-in for Android (it can't run here): the host's side of the phone. It launches the app's MainLauncher activity,
// keeps the activity stack and its results, runs the lifecycle, the layout pass, rotation and the permission requests,
// holds what the screen shows (toasts, dialogs, dialog fragments, the popup menu) and the devices (Wi-Fi, GPS, gyroscope,
// camera, shared preferences), and turns the user's acts into the app's events. The UI is one lock: acts run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware;
using Android.Locations;
using Android.Net;
using Android.Net.Wifi;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ZXing.Rendering;

namespace Android.Host
{
	public class Phone
	{
		public static Phone Current { get; private set; }

		public readonly object UiLock = new object();
		public int ScreenWidth = 1080;
		public int ScreenHeight = 1920;
		public readonly float Density = 3;
		public readonly List<Activity> Stack = new List<Activity>();
		public readonly List<string> Toasts = new List<string>();
		public readonly List<Dialog> Dialogs = new List<Dialog>();
		public readonly List<DialogFragment> Fragments = new List<DialogFragment>();
		public PopupMenu Menu { get; private set; }
		public Camera Camera { get; internal set; }
		public bool Wifi { get; private set; } = true;
		public bool DenyNextPermission;
		public event Action<string> Output;

		internal readonly Application Application;
		internal readonly List<ILocationListener> LocationListeners = new List<ILocationListener>();
		internal readonly List<(ISensorEventListener listener, Sensor sensor)> SensorListeners = new List<(ISensorEventListener, Sensor)>();
		readonly Assembly app;
		internal readonly Type ResourceClass;
		readonly string folder = AppContext.BaseDirectory;
		readonly Dictionary<string, string> strings;
		readonly HashSet<string> declaredPermissions;
		readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();
		readonly List<Action> pendingPermissions = new List<Action>();
		readonly Timer sensorClock;
		float gyroscope;
		PixelData picture;
		Func<PixelData, ZXing.Result> decode;
		TaskCompletionSource<ZXing.Result> scan;

		public Phone(Assembly app)
		{
			Current = this;
			this.app = app;
			ResourceClass = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
			Application = new Application { Phone = this };
			strings = XElement.Load(Path.Combine(folder, "Resources", "values", "Strings.xml")).Elements("string")
				.ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
			XNamespace android = "http://schemas.android.com/apk/res/android";
			declaredPermissions = new HashSet<string>(XElement.Load(Path.Combine(folder, "Properties", "AndroidManifest.xml"))
				.Elements("uses-permission").Select(e => (string)e.Attribute(android + "name")));
			Android.Runtime.ResourceIdManager.UpdateIdValues();
			// a registered sensor listener gets readings continually, as SensorDelay asks
			sensorClock = new Timer(_ => Sense(), null, 200, 200);
		}

		public Activity Top
		{
			get { lock (UiLock) return Stack.LastOrDefault(); }
		}

		// ---- resources, read from the app's own files ----

		internal int Id(string kind, string name)
		{
			FieldInfo field = ResourceClass.GetNestedType(kind)?.GetField(name);
			if (field == null)
				throw new KeyNotFoundException("no resource " + kind + "." + name);
			return (int)field.GetRawConstantValue();
		}

		internal string Name(string kind, int id)
		{
			FieldInfo field = ResourceClass.GetNestedType(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id);
			if (field == null)
				throw new KeyNotFoundException("no resource " + kind + " " + id);
			return field.Name;
		}

		internal string File(string kind, int id, string extension)
		{
			return Path.Combine(folder, "Resources", kind.ToLowerInvariant(), Name(kind, id) + extension);
		}

		internal string Text(string name)
		{
			return strings[name];
		}

		internal Java.Lang.Object Service(string name)
		{
			switch (name)
			{
				case Context.ConnectivityService: return new ConnectivityManager(this);
				case Context.WifiService: return new WifiManager(this);
				case Context.LocationService: return new LocationManager(this);
				case Context.SensorService: return new SensorManager(this);
				case Context.InputMethodService: return new InputMethodManager();
				case Context.WindowService: return new WindowManager(this);
				default: return null;
			}
		}

		internal ISharedPreferences Preferences(string name)
		{
			lock (UiLock)
			{
				if (!preferences.ContainsKey(name))
					preferences[name] = new SharedPreferences();
				return preferences[name];
			}
		}

		// ---- the activity stack and the lifecycle ----

		public void Launch()
		{
			Type main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			lock (UiLock)
			{
				if (Stack.Count == 0)
					Start(null, new Intent(Application, main), -1);
				else
					Say("the app is running");
			}
		}

		/// <summary>
		/// Creates, starts and resumes the new activity before returning, unlike Android, where
		/// StartActivity returns at once and the new activity's lifecycle runs later on the main
		/// thread.
		/// </summary>
		internal void Start(Activity caller, Intent intent, int requestCode)
		{
			lock (UiLock)
			{
				Activity below = Top;
				var activity = (Activity)Activator.CreateInstance(intent.Component);
				activity.Attach(this, intent, caller, requestCode);
				Stack.Add(activity);
				below?.OnPause();
				Create(activity, null);
				if (below != null && Top != below)
					Stop(below);
			}
		}

		void Create(Activity activity, Android.OS.Bundle state)
		{
			activity.OnCreate(state);
			activity.OnStart();
			if (state != null)
				activity.OnRestoreInstanceState(state);
			activity.OnResume();
			activity.Resumed = true;
			Say("screen: " + activity.GetType().Name);
			Layout(activity.Content);
			List<Action> asked = pendingPermissions.ToList();
			pendingPermissions.Clear();
			asked.ForEach(ask => ask());
		}

		void Stop(Activity activity)
		{
			activity.OnStop();
			activity.Stopped = true;
			Surfaces(activity.Content, false);
		}

		internal void Finish(Activity activity)
		{
			lock (UiLock)
			{
				int index = Stack.IndexOf(activity);
				if (index < 0)
					return;
				Stack.RemoveAt(index);
				Dialogs.RemoveAll(d => d.Context == activity);
				if (Menu?.Context == activity)
					Menu = null;
				activity.OnPause();
				if (index == Stack.Count)
				{
					// The caller gets its result before its own OnRestart and OnStart, while
					// Android delivers onActivityResult just before the caller's onResume.
					if (activity.RequestCode >= 0)
						activity.Caller?.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
					Activity below = Top;
					if (below != null && below.Stopped)
					{
						below.OnRestart();
						below.OnStart();
						below.Stopped = false;
						Surfaces(below.Content, true);
					}
					below?.OnResume();
				}
				if (!activity.Stopped)
					Stop(activity);
				activity.OnDestroy();
				Say("screen: " + (Top?.GetType().Name ?? "none, the app has finished"));
			}
		}

		public void Rotate()
		{
			lock (UiLock)
			{
				(ScreenWidth, ScreenHeight) = (ScreenHeight, ScreenWidth);
				Say("rotated to " + ScreenWidth + "x" + ScreenHeight);
				Activity old = Top;
				if (old == null)
					return;
				// Only the Orientation flag keeps the activity alive here, while Android, from API
				// 13 on, also needs the screen size flag for the activity not to be recreated on
				// rotation.
				if ((old.GetType().GetCustomAttribute<ActivityAttribute>().ConfigurationChanges & ConfigChanges.Orientation) != 0)
				{
					old.OnConfigurationChanged(old.Resources.Configuration);
					Layout(old.Content);
					return;
				}
				var state = new Android.OS.Bundle();
				old.OnSaveInstanceState(state);
				old.OnPause();
				Stop(old);
				old.OnDestroy();
				Dialogs.RemoveAll(d => d.Context == old);
				var activity = (Activity)Activator.CreateInstance(old.GetType());
				activity.Attach(this, old.Intent, old.Caller, old.RequestCode);
				Stack[Stack.Count - 1] = activity;
				Create(activity, state);
			}
		}

		/// <summary>The layout pass: each view takes the screen's size unless its layout gives one, then it is drawn.</summary>
		internal void Layout(View root)
		{
			if (root == null)
				return;
			foreach (View view in root.Tree())
			{
				// Unlike Android's measure pass, a view with no size of its own takes the whole
				// screen, not its parent's space; a layout width of 100 with Density 3 becomes 300
				// pixels.
				int width = view.LayoutWidth > 0 ? (int)(view.LayoutWidth * Density) : ScreenWidth;
				int height = view.LayoutHeight > 0 ? (int)(view.LayoutHeight * Density) : ScreenHeight;
				if (width != view.Width || height != view.Height)
				{
					int oldWidth = view.Width, oldHeight = view.Height;
					view.Width = width;
					view.Height = height;
					view.OnSizeChanged(width, height, oldWidth, oldHeight);
				}
			}
			Surfaces(root, true);
			foreach (View view in root.Tree())
				view.Laid();
			foreach (View view in root.Tree())
				view.Draw();
		}

		static void Surfaces(View root, bool created)
		{
			foreach (SurfaceView view in root?.Tree().OfType<SurfaceView>() ?? Enumerable.Empty<SurfaceView>())
				view.Surface.Created(created);
		}

		internal void RequestPermissions(Activity activity, string[] permissions, int requestCode)
		{
			lock (UiLock)
			{
				if (!activity.Resumed)
				{
					pendingPermissions.Add(() => RequestPermissions(activity, permissions, requestCode));
					return;
				}
				bool deny = DenyNextPermission;
				DenyNextPermission = false;
				// No one is asked: a permission is granted when AndroidManifest.xml declares it
				// and denied when it does not, and every permission is denied when
				// DenyNextPermission was set, which is then cleared.
				Permission[] results = permissions.Select(p => !deny && declaredPermissions.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
				Say("permissions " + (deny ? "denied" : "asked") + ": " + string.Join(", ", permissions.Select((p, i) => p.Substring(p.LastIndexOf('.') + 1) + " " + results[i])));
				activity.OnRequestPermissionsResult(requestCode, permissions, results);
			}
		}

		// ---- what the screen shows ----

		internal void Say(string line)
		{
			Output?.Invoke(line);
		}

		internal void Toast(string text)
		{
			lock (UiLock)
			{
				Toasts.Add(text);
				Say("toast: " + text);
			}
		}

		internal void Show(Dialog dialog)
		{
			lock (UiLock)
			{
				if (!Dialogs.Contains(dialog))
					Dialogs.Add(dialog);
				Say(dialog.Describe());
			}
		}

		internal void Dismiss(Dialog dialog)
		{
			lock (UiLock)
				if (Dialogs.Remove(dialog))
					Say("dismissed: " + dialog.Describe());
		}

		internal void ShowMenu(PopupMenu menu)
		{
			lock (UiLock)
			{
				Menu = menu;
				Say(Describe(menu));
			}
		}

		string Describe(PopupMenu menu)
		{
			return "menu: " + string.Join(", ", menu.Items.Select(i => Name("Id", i.ItemId) + " \"" + i.TitleFormatted + "\""));
		}

		internal void DismissMenu(PopupMenu menu)
		{
			lock (UiLock)
				if (Menu == menu)
					Menu = null;
		}

		/// <summary>Shows a dialog fragment over the top activity, as Android's fragment manager does.</summary>
		public void Show(DialogFragment fragment)
		{
			// The fragment is created and laid out before Show returns, while Android's fragment
			// manager commits the show later on the main thread.
			lock (UiLock)
			{
				Activity activity = Top;
				fragment.Phone = this;
				fragment.OnCreate(null);
				if (!fragment.Created)
					throw new InvalidOperationException("Fragment " + fragment.GetType().Name + " did not call through to super.onCreate()");
				// the dialog takes the style set before it is made
				fragment.Dialog = new Dialog(activity) { NoFrame = fragment.Style == DialogFragment.StyleNoFrame };
				fragment.View = fragment.OnCreateView(activity.LayoutInflater, null, null);
				fragment.OnResume();
				Fragments.Add(fragment);
				Layout(fragment.View);
				Say("dialog fragment: " + fragment.GetType().Name);
			}
		}

		internal void Dismiss(DialogFragment fragment)
		{
			lock (UiLock)
				if (Fragments.Remove(fragment))
					Say("dismissed: " + fragment.GetType().Name);
		}

		public string Screen()
		{
			lock (UiLock)
			{
				var text = new StringBuilder("screen: " + (Top?.GetType().Name ?? "none") + " " + ScreenWidth + "x" + ScreenHeight + ", wifi " + (Wifi ? "on" : "off") + "\n");
				foreach (DialogFragment fragment in Fragments)
					Describe(text, fragment.View, "fragment " + fragment.GetType().Name + (fragment.Dialog.NoFrame ? " (no frame)" : "") + ": ");
				Describe(text, Top?.Content, "");
				foreach (Dialog dialog in Dialogs)
					text.Append(dialog.Describe()).Append('\n');
				if (Menu != null)
					text.Append(Describe(Menu)).Append('\n');
				if (Camera != null)
					text.Append("camera: preview " + (Camera.Previewing ? "on" : "off") + ", size " + Camera.PreviewSize + "\n");
				if (LocationListeners.Count > 0)
					text.Append("gps: on\n");
				if (scan != null)
					text.Append("scanning\n");
				foreach (View view in Top?.Content?.Tree().Where(v => v.Drawn?.Count > 0) ?? Enumerable.Empty<View>())
					text.Append("drew " + Name("Id", view.Id) + ": " + string.Join("; ", view.Drawn) + "\n");
				return text.ToString();
			}
		}

		void Describe(StringBuilder text, View root, string prefix)
		{
			foreach (View view in root?.Tree().Where(v => v.Id != 0) ?? Enumerable.Empty<View>())
			{
				text.Append("  " + prefix + Name("Id", view.Id) + " " + view.GetType().Name);
				if (view is TextView textView)
					text.Append(" \"" + textView.Text + "\"");
				if (view is ImageView image && image.Drawable != null)
					text.Append(" image " + image.Drawable);
				if (view is ListView list)
					text.Append(" " + list.Children.Count + " rows");
				if (view.Visibility != ViewStates.Visible)
					text.Append(" " + view.Visibility.ToString().ToLowerInvariant());
				text.Append('\n');
			}
		}

		// ---- the user's acts ----

		public View Find(string id)
		{
			int number = Id("Id", id);
			lock (UiLock)
			{
				foreach (DialogFragment fragment in Enumerable.Reverse(Fragments))
					if (fragment.View?.FindViewById(number) is View view)
						return view;
				return Top?.Content?.FindViewById(number) ?? throw new InvalidOperationException("no view " + id + " on the screen");
			}
		}

		public void Click(string id)
		{
			lock (UiLock)
			{
				View view = Find(id);
				if (view.Visibility != ViewStates.Visible)
					throw new InvalidOperationException(id + " is not shown");
				view.PerformClick();
			}
		}

		public void Type(string id, string text)
		{
			lock (UiLock)
				((TextView)Find(id)).Text = text;
		}

		public void Done(string id)
		{
			lock (UiLock)
				((TextView)Find(id)).EditorAction(ImeAction.Done);
		}

		public void Item(string id, int position)
		{
			lock (UiLock)
				((ListView)Find(id)).PerformItemClick(position);
		}

		public void Touch(string id, float x, float y)
		{
			lock (UiLock)
				Find(id).OnTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
		}

		public void ChooseMenuItem(string id)
		{
			lock (UiLock)
				(Menu ?? throw new InvalidOperationException("no menu is open")).Select(Id("Id", id));
		}

		public void Positive()
		{
			Answer(true);
		}

		public void Negative()
		{
			Answer(false);
		}

		void Answer(bool positive)
		{
			lock (UiLock)
			{
				// The last open alert dialog that has the button answers, whichever dialog was
				// shown most recently.
				AlertDialog alert = Dialogs.OfType<AlertDialog>().LastOrDefault(a => (positive ? a.Positive : a.Negative) != null)
					?? throw new InvalidOperationException("no dialog with that button is open");
				alert.Click(positive);
			}
		}

		public void Back()
		{
			lock (UiLock)
			{
				if (Menu != null)
					Menu.Dismiss();
				else if (scan != null)
					Scanned(null);
				else if (Dialogs.Count > 0)
				{
					if (Dialogs.Last().Cancelable)
						Dialogs.Last().Dismiss();
				}
				else if (Fragments.Count > 0)
					Fragments.Last().Dismiss();
				else
					Top?.OnBackPressed();
			}
		}

		public void SetWifi(bool on)
		{
			lock (UiLock)
			{
				Wifi = on;
				Say("wifi " + (on ? "on" : "off"));
			}
		}

		public void Gps(double latitude, double longitude)
		{
			lock (UiLock)
				foreach (ILocationListener listener in LocationListeners.ToList())
					listener.OnLocationChanged(new Location(LocationManager.GpsProvider) { Latitude = latitude, Longitude = longitude });
		}

		public void Gyro(float x)
		{
			gyroscope = x;
			Sense();
		}

		/// <summary>
		/// Sends the last Gyro value as x, with y and z always 0, to every listener, whatever
		/// sensor it registered for.
		/// </summary>
		void Sense()
		{
			lock (UiLock)
				foreach (var (listener, sensor) in SensorListeners.ToList())
					listener.OnSensorChanged(new SensorEvent(sensor, new[] { gyroscope, 0f, 0f }));
		}

		/// <summary>The camera sees a QR code of the text, drawn by ZXing.Net's writer.</summary>
		public void Qr(string text)
		{
			var writer = new ZXing.BarcodeWriterPixelData
			{
				Format = ZXing.BarcodeFormat.QR_CODE,
				Options = new ZXing.Common.EncodingOptions { Width = 400, Height = 400, Margin = 2 }
			};
			lock (UiLock)
			{
				picture = writer.Write(text);
				Say("the camera sees a QR code");
				See();
			}
		}

		internal Task<ZXing.Result> Scan(Func<PixelData, ZXing.Result> decode)
		{
			lock (UiLock)
			{
				this.decode = decode;
				scan = new TaskCompletionSource<ZXing.Result>(TaskCreationOptions.RunContinuationsAsynchronously);
				Task<ZXing.Result> task = scan.Task;
				Say("scanning");
				See();
				return task;
			}
		}

		void See()
		{
			if (scan == null || picture == null)
				return;
			ZXing.Result result = decode(picture);
			if (result != null)
			{
				picture = null;
				Scanned(result);
			}
		}

		void Scanned(ZXing.Result result)
		{
			TaskCompletionSource<ZXing.Result> done = scan;
			scan = null;
			done.SetResult(result);
		}
	}
}
