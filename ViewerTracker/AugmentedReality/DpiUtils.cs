/*
 * Static helpers that scale values by the context's display metrics.
 */
namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
	using Android.Content;
	using Android.Util;

	public class DpiUtils
	{
		public static int getPxFromDpi(Context context, int dp)
		{
			return (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
		}

		/// <summary>
		/// Multiplies by density and adds 0.5 before truncating: 10 at density 1.5 gives 15.5, then
		/// 15.
		/// </summary>
		public static int getDpiFromPx(Context context, int dp)
		{
			float scale = context.Resources.DisplayMetrics.Density;
			return (int) (dp * scale + 0.5d);
		}

		public static DisplayMetrics getDisplayMetrics(Context context)
		{
			return context.Resources.DisplayMetrics;
		}
	}
}
