// Stand-in for ZXing.Mobile (it drives the phone's camera, which can't run here): the scanner waits for the picture that
// the phone's camera sees and hands it to the real ZXing.Net reader with the options given; backing out gives null.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Host;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanner
	{
		static Phone phone;

		public static void Initialize(Android.App.Application app)
		{
			phone = app.Phone;
		}

		public bool UseCustomOverlay { get; set; }
		public string TopText { get; set; }
		public string BottomText { get; set; }

		public void AutoFocus()
		{
		}

		public Task<Result> Scan(MobileBarcodeScanningOptions options)
		{
			var reader = new BarcodeReaderGeneric { AutoRotate = options.AutoRotate };
			reader.Options.TryHarder = options.TryHarder;
			reader.Options.TryInverted = options.TryInverted;
			reader.Options.PossibleFormats = options.PossibleFormats;
			return (phone ?? Phone.Current).Scan(picture => reader.Decode(new RGBLuminanceSource(picture.Pixels, picture.Width, picture.Height, RGBLuminanceSource.BitmapFormat.BGRA32)));
		}
	}

	public class MobileBarcodeScanningOptions
	{
		public bool AutoRotate { get; set; }
		public bool UseFrontCameraIfAvailable { get; set; }
		public bool TryInverted { get; set; }
		public bool TryHarder { get; set; }
		public List<BarcodeFormat> PossibleFormats { get; set; }
	}

	public class Resource
	{
		public class Id
		{
			public static int contentFrame;
		}

		public class Layout
		{
			public static int zxingscanneractivitylayout;
			public static int zxingscannerfragmentlayout;
		}
	}
}
