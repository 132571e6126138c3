/*
 * Drives the app on a simulated phone to check a launch without Wi‑Fi and the two dialog
 * fragments. The first test answers the no‑Wi‑Fi alert and expects Wi‑Fi on and the viewer
 * located. The others open each fragment with phone.Show and check what its buttons do.
 */
using Teldanor.ViewerTracker.droid;
using Xunit;

namespace ViewerTracker.Tests
{
	public class AppTests : PhoneTest
	{
		[Fact]
		public void LaunchWithoutWifiShowsMainScreenAndNoWifiAlertWhoseConfigureWifiLocates()
		{
			// The viewer runs before launch so that, once Wi‑Fi comes on, the search finds it and
			// the found toast can appear.
			StartViewer();
			Launch(wifi: false);
			Assert.IsType<MainActivity>(phone.Top);
			Assert.Contains("chart ImageView", phone.Screen());
			Assert.Contains("dialog: \"" + Text(Resource.String.alertTitle) + "\" \"" + Text(Resource.String.noWifi) + "\" ["
				+ Text(Resource.String.alertConfigureWIFI) + "] [" + Text(Resource.String.alertDismiss) + "]", phone.Screen());
			// Positive is the Configure Wi‑Fi button: it turns Wi‑Fi on, which starts the search
			// for the viewer.
			phone.Positive();
			Assert.True(phone.Wifi);
			WaitForToast(Resource.String.ipAdressFound);
		}

		[Fact]
		public void ManualInputDialogFragmentGivesTheTextOnOkAndNothingOnCancel()
		{
			Launch(wifi: false);
			string text = null;
			var fragment = new ManualInputDialogFragment();
			fragment.Dismissed += (sender, e) => text = e.Text;
			phone.Show(fragment);
			Assert.Contains("fragment ManualInputDialogFragment (no frame): txtIPAdress", phone.Screen());
			phone.Type("txtIPAdress", "127.0.0.1");
			phone.Click("btnDismiss");
			Assert.Equal("127.0.0.1", text);
			Assert.Empty(phone.Fragments);

			fragment = new ManualInputDialogFragment();
			fragment.Dismissed += (sender, e) => text = e.Text;
			phone.Show(fragment);
			phone.Type("txtIPAdress", "127.0.0.2");
			phone.Click("btnCancel");
			Assert.Equal("", text);
			Assert.Empty(phone.Fragments);
		}

		[Fact]
		public void MyDialogFragmentCountsClicks()
		{
			Launch(wifi: false);
			phone.Show(new MyDialogFragment());
			phone.Click("btnClick");
			phone.Click("btnClick");
			Assert.Contains("txtDialog TextView \"You clicked the button 2 times.\"", phone.Screen());
			phone.Click("btnDismiss");
			Assert.Empty(phone.Fragments);
		}
	}
}
