/*
 * Builds the location criteria that Compass uses to pick a provider, and implements
 * ILocationListener with callbacks that do nothing.
 */
namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
	using System;
	using Android.Content;
	using Android.Locations;
	using Android.OS;
	using Android.Runtime;

	public class LocationUtils : Java.Lang.Object, ILocationListener
	{
		public static Criteria createCoarseCriteria()
		{
			Criteria c = new Criteria();
			c.Accuracy = Accuracy.Coarse;
			c.AltitudeRequired = false;
			c.BearingRequired = false;
			c.SpeedRequired = false;
			c.CostAllowed = true;
			c.PowerRequirement = Power.High;

			return c;
		}

		/// <summary>
		/// Asks for fine accuracy, allows cost and high power, and needs no altitude, bearing or
		/// speed. Compass passes it to GetBestProvider with enabledOnly true, so only enabled
		/// providers qualify.
		/// </summary>
		public static Criteria createFineCriteria()
		{
			Criteria c = new Criteria();
			c.Accuracy = Accuracy.Fine;
			c.AltitudeRequired = false;
			c.BearingRequired = false;
			c.SpeedRequired = false;
			c.CostAllowed = true;
			c.PowerRequirement = Power.High;

			return c;
		}

		public static void init(Context ctx, LocationManager locMgr)
		{
			locMgr.GetProvider(locMgr.GetBestProvider(createCoarseCriteria(), true));
			locMgr.GetProvider(locMgr.GetBestProvider(createFineCriteria(), true));
		}

		public void OnLocationChanged(Location location)
		{ }

		public void OnProviderDisabled(string provider)
		{ }

		public void OnProviderEnabled(string provider)
		{ }

		public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
		{ }
	}
}
