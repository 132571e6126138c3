/*
 * Tests scanning a QR code for the viewer address, reached from the menu through Scan. Text that
 * is not an IP address is toasted and refused, and backing out of the scanner cancels. A scanned
 * address connects and loads the chart.
 */
using System.Linq;
using Teldanor.ViewerTracker.droid;
using Xunit;

namespace ViewerTracker.Tests
{
	public class QrScanTests : PhoneTest
	{
		void Scan()
		{
			phone.Click("Menu");
			phone.ChooseMenuItem("action_barcode");
			Assert.IsType<BarCodeScanActivity>(phone.Top);
			Assert.Contains("scanning", phone.Screen());
		}

		[Fact]
		public void QrCodeOfTheAddressConnectsOtherTextIsRefusedAndBackingOutCancels()
		{
			StartViewer();
			Launch(wifi: false);
			phone.Negative();

			Scan();
			phone.Qr("ECDIS viewer");
			WaitForToast(Resource.String.ipaddressCheck);
			Assert.IsType<MainActivity>(phone.Top);
			Assert.Equal("ECDIS viewer", phone.Toasts[0]);

			Scan();
			phone.Back();
			WaitForToast(Resource.String.barcodeCanceled);
			Assert.IsType<MainActivity>(phone.Top);

			Scan();
			phone.Qr("127.0.0.1");
			WaitFor(() => phone.Toasts.Last() == "127.0.0.1");
			WaitFor(() => Shows("chart ImageView image 1080x1920"));
		}
	}
}
