// Stand-in for Xamarin's Java.Lang, Java.IO and Java.Nio bindings (Android can't run here): the members the app calls.
namespace Java.Lang
{
	public class Object : System.IDisposable
	{
		internal object Value;

		public static implicit operator Object(int value)
		{
			return new Object { Value = value };
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public static class Math
	{
		public static double ToRadians(double degrees)
		{
			return degrees * System.Math.PI / 180;
		}

		public static double ToDegrees(double radians)
		{
			return radians * 180 / System.Math.PI;
		}
	}
}

namespace Java.IO
{
	public class IOException : System.Exception
	{
	}
}

namespace Java.Nio
{
	public class ByteBuffer : Java.Lang.Object
	{
	}
}
