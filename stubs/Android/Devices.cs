// Stand-in for Android's devices (Android can't run here): the camera, the sensors, the location manager, the network
// and Wi-Fi managers, with the members the app calls. Their state is the phone's (Android.Host.Phone).
using System;
using System.Collections.Generic;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Hardware
{
	public class Camera : Java.Lang.Object
	{
		readonly Phone phone;
		internal Size PreviewSize;
		internal bool Previewing;

		Camera(Phone phone)
		{
			this.phone = phone;
		}

		public static Camera Open()
		{
			Phone phone = Phone.Current;
			lock (phone.UiLock)
			{
				if (phone.Camera != null)
					throw new InvalidOperationException("Fail to connect to camera service");
				phone.Camera = new Camera(phone);
				phone.Say("camera opened");
				return phone.Camera;
			}
		}

		/// <summary>
		/// The holder is ignored in this stub, so no preview is drawn anywhere.
		/// </summary>
		public void SetPreviewDisplay(ISurfaceHolder holder)
		{
		}

		public Parameters GetParameters()
		{
			return new Parameters { PreviewSize = PreviewSize };
		}

		public void SetParameters(Parameters parameters)
		{
			PreviewSize = parameters.PreviewSize;
		}

		public void StartPreview()
		{
			Previewing = true;
			phone.Say("camera preview on, size " + PreviewSize);
		}

		public void StopPreview()
		{
			Previewing = false;
			phone.Say("camera preview off");
		}

		/// <summary>
		/// The callback is dropped, so OnPreviewFrame is never called, unlike Android, which calls
		/// it with each preview frame.
		/// </summary>
		public void SetPreviewCallback(IPreviewCallback cb)
		{
		}

		public void Release()
		{
			lock (phone.UiLock)
				if (phone.Camera == this)
					phone.Camera = null;
			phone.Say("camera released");
		}

		public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg)
		{
			shutter?.OnShutter();
			// The callbacks get null image data in this stub, while Android passes the JPEG bytes
			// to the jpeg callback.
			raw?.OnPictureTaken(null, this);
			jpeg?.OnPictureTaken(null, this);
		}

		public class Parameters : Java.Lang.Object
		{
			internal Size PreviewSize;

			public IList<Size> SupportedPreviewSizes { get; } = new List<Size> { new Size(320, 240), new Size(640, 480), new Size(1280, 720) };

			public void SetPreviewSize(int width, int height)
			{
				PreviewSize = new Size(width, height);
			}
		}

		public class Size : Java.Lang.Object
		{
			internal Size(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; }
			public int Height { get; }

			public override string ToString()
			{
				return Width + "x" + Height;
			}
		}

		public interface IPictureCallback
		{
			void OnPictureTaken(byte[] data, Camera camera);
		}

		public interface IShutterCallback
		{
			void OnShutter();
		}

		public interface IPreviewCallback
		{
			void OnPreviewFrame(byte[] data, Camera camera);
		}
	}

	public class SensorManager : Java.Lang.Object
	{
		readonly Phone phone;

		internal SensorManager(Phone phone)
		{
			this.phone = phone;
		}

		public Sensor GetDefaultSensor(SensorType type)
		{
			// Always gives a sensor in this stub, while Android returns null when the device has
			// no sensor of that type.
			return new Sensor(type);
		}

		/// <summary>
		/// The rate asked for is ignored: the phone's timer delivers a reading every 200 ms, and
		/// Gyro sends one at once.
		/// </summary>
		public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rateUs)
		{
			lock (phone.UiLock)
				phone.SensorListeners.Add((listener, sensor));
			return true;
		}

		public void UnregisterListener(ISensorEventListener listener)
		{
			lock (phone.UiLock)
				phone.SensorListeners.RemoveAll(l => l.listener == listener);
		}
	}

	public class Sensor : Java.Lang.Object
	{
		internal Sensor(SensorType type)
		{
		}
	}

	public class SensorEvent : Java.Lang.Object
	{
		internal SensorEvent(Sensor sensor, IList<float> values)
		{
			Sensor = sensor;
			Values = values;
		}

		public Sensor Sensor { get; }
		public IList<float> Values { get; }
	}

	public interface ISensorEventListener
	{
		void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
		void OnSensorChanged(SensorEvent e);
	}

	public enum SensorType
	{
		Gyroscope = 4
	}

	public enum SensorDelay
	{
		Game = 1
	}

	public enum SensorStatus
	{
		AccuracyHigh = 3
	}
}

namespace Android.Locations
{
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		readonly Phone phone;

		internal LocationManager(Phone phone)
		{
			this.phone = phone;
		}

		public string GetBestProvider(Criteria criteria, bool enabledOnly)
		{
			// Always gives "gps", whatever the criteria are and whether or not the provider is
			// enabled.
			return GpsProvider;
		}

		public LocationProvider GetProvider(string name)
		{
			return new LocationProvider(name);
		}

		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
		{
			lock (phone.UiLock)
				phone.LocationListeners.Add(listener);
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			lock (phone.UiLock)
				phone.LocationListeners.Remove(listener);
		}
	}

	public class LocationProvider : Java.Lang.Object
	{
		internal LocationProvider(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
		}

		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public interface ILocationListener
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}

	public class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
		public bool AltitudeRequired { get; set; }
		public bool BearingRequired { get; set; }
		public bool SpeedRequired { get; set; }
		public bool CostAllowed { get; set; }
		public Power PowerRequirement { get; set; }
	}

	public enum Accuracy
	{
		Fine = 1,
		Coarse = 2
	}

	public enum Power
	{
		High = 3
	}

	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}
}

namespace Android.Net
{
	public class ConnectivityManager : Java.Lang.Object
	{
		readonly Phone phone;

		internal ConnectivityManager(Phone phone)
		{
			this.phone = phone;
		}

		public NetworkInfo ActiveNetworkInfo
		{
			get { return phone.Wifi ? new NetworkInfo(true) : null; }
		}

		public NetworkInfo GetNetworkInfo(ConnectivityType networkType)
		{
			return new NetworkInfo(phone.Wifi);
		}
	}

	public class NetworkInfo : Java.Lang.Object
	{
		internal NetworkInfo(bool connected)
		{
			IsConnected = connected;
		}

		public bool IsConnected { get; }

		public State GetState()
		{
			return IsConnected ? State.Connected : State.Disconnected;
		}

		public enum State
		{
			Connected,
			Disconnected
		}
	}

	public enum ConnectivityType
	{
		Wifi = 1
	}
}

namespace Android.Net.Wifi
{
	public class WifiManager : Java.Lang.Object
	{
		readonly Phone phone;

		internal WifiManager(Phone phone)
		{
			this.phone = phone;
		}

		public bool SetWifiEnabled(bool enabled)
		{
			phone.SetWifi(enabled);
			return true;
		}
	}
}
