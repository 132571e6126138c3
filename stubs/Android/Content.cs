// Stand-in for Android's Android.Content, Android.OS, Android.Runtime, Android.Util and the Android namespace
// (Android can't run here): contexts, intents, bundles, resources, with the members the app calls.
using System;
using System.Collections.Generic;
using Android.Host;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string Camera = "android.permission.CAMERA";
		}
	}

	public sealed class Resource
	{
		public sealed class Style
		{
			public const int Theme = 16973829;
		}
	}
}

namespace Android.Content
{
	using Android.Content.Res;
	using Android.OS;

	public class Context : Java.Lang.Object
	{
		public const string ConnectivityService = "connectivity";
		public const string WifiService = "wifi";
		public const string LocationService = "location";
		public const string SensorService = "sensor";
		public const string InputMethodService = "input_method";
		public const string WindowService = "window";
		internal Phone Phone;

		public Resources Resources
		{
			get { return new Resources(Phone); }
		}

		public Java.Lang.Object GetSystemService(string name)
		{
			return Phone.Service(name);
		}

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			// The mode is ignored, and each name maps to one in-memory object for each phone, so
			// nothing is written to storage, unlike Android, which keeps preferences in a file.
			return Phone.Preferences(name);
		}
	}

	public class Intent : Java.Lang.Object
	{
		internal readonly Type Component;
		internal ActivityFlags Flags;

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		public Bundle Extras { get; private set; }

		public Intent PutExtra(string name, string value)
		{
			(Extras = Extras ?? new Bundle()).PutString(name, value);
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			(Extras = Extras ?? new Bundle()).PutInt(name, value);
			return this;
		}

		public string GetStringExtra(string name)
		{
			return Extras?.GetString(name);
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			return Extras != null && Extras.ContainsKey(name) ? Extras.GetInt(name) : defaultValue;
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}
	}

	[Flags]
	public enum ActivityFlags
	{
		ReorderToFront = 131072
	}

	public enum FileCreationMode
	{
		Private = 0
	}

	public interface ISharedPreferences
	{
		float GetFloat(string key, float defValue);
		string GetString(string key, string defValue);
	}

	internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public float GetFloat(string key, float defValue)
		{
			// Nothing in this stub writes values, so each getter returns the default it is given,
			// while Android's returns what an editor committed.
			return values.TryGetValue(key, out object value) ? (float)value : defValue;
		}

		public string GetString(string key, string defValue)
		{
			return values.TryGetValue(key, out object value) ? (string)value : defValue;
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}
}

namespace Android.Content.PM
{
	public enum Permission
	{
		Granted = 0,
		Denied = -1
	}

	[Flags]
	public enum ConfigChanges
	{
		KeyboardHidden = 32,
		Orientation = 128
	}
}

namespace Android.Content.Res
{
	using Android.Util;

	public class Resources : Java.Lang.Object
	{
		internal readonly Phone Phone;

		internal Resources(Phone phone)
		{
			Phone = phone;
		}

		public string GetString(int id)
		{
			return Phone.Text(Phone.Name("String", id));
		}

		public DisplayMetrics DisplayMetrics
		{
			get { return new DisplayMetrics { Density = Phone.Density }; }
		}

		public Configuration Configuration
		{
			get { return new Configuration { Orientation = Phone.ScreenHeight >= Phone.ScreenWidth ? Orientation.Portrait : Orientation.Landscape }; }
		}
	}

	public class Configuration : Java.Lang.Object
	{
		public Orientation Orientation { get; set; }
	}

	public enum Orientation
	{
		Portrait = 1,
		Landscape = 2
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		public void PutString(string key, string value)
		{
			values[key] = value;
		}

		public string GetString(string key)
		{
			return values.TryGetValue(key, out object value) ? value as string : null;
		}

		public void PutInt(string key, int value)
		{
			values[key] = value;
		}

		public int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}
	}

	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt
			{
				// Fixed at M (23) in this stub, so the app's version checks always take the API 23
				// path.
				get { return BuildVersionCodes.M; }
			}
		}
	}

	public enum BuildVersionCodes
	{
		HoneycombMr2 = 13,
		M = 23
	}
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	public static class Extensions
	{
		/// <summary>The Java object seen through another of its types (here the managed object already is one).</summary>
		public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
		{
			return (TResult)(object)instance;
		}
	}

	public static class ResourceIdManager
	{
		static bool updated;

		/// <summary>Hands the app's resource ids to its libraries, through the app's Resource.UpdateIdValues.</summary>
		public static void UpdateIdValues()
		{
			if (updated || Phone.Current == null)
				return;
			updated = true;
			Phone.Current.ResourceClass.GetMethod("UpdateIdValues")?.Invoke(null, null);
		}
	}
}

namespace Android.Util
{
	public interface IAttributeSet
	{
	}

	public static class Log
	{
		public static int Debug(string tag, string msg)
		{
			System.Diagnostics.Debug.WriteLine(tag + ": " + msg);
			// Returns 0 in this stub, while Android's Log returns the number of bytes written.
			return 0;
		}

		public static int Error(string tag, string msg)
		{
			System.Console.Error.WriteLine(tag + ": " + msg);
			return 0;
		}
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; }
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1
	}

	public static class TypedValue
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
		}
	}
}
