/*
 * Tests the main screen. It covers locating the viewer over Wi‑Fi and showing its chart and
 * own-ship data, and switching among three chart views. It also covers typing the address by hand
 * and recovering from locator errors, rotation, a lost connection and lost Wi‑Fi. LaunchAndFind
 * starts the viewer, launches with Wi‑Fi on, and waits for the found toast and the portrait chart.
 * The screen text reports a colour for each image, and that colour tells the charts apart.
 */
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Teldanor.ViewerTracker.droid;
using Xunit;

namespace ViewerTracker.Tests
{
	public class MainScreenTests : PhoneTest
	{
		/// <summary>
		/// The colours reported for the three charts, which buttons One, Two and Three select in
		/// that order.
		/// </summary>
		const string Chart0 = "#D4E6F1", Chart1 = "#F5E6C8", Chart2 = "#1B2631";

		void LaunchAndFind()
		{
			StartViewer();
			Launch();
			WaitForToast(Resource.String.ipAdressFound);
			WaitFor(() => Shows("chart ImageView image 1080x1920"));
		}

		[Fact]
		public void StartWithWifiLocatesTheViewerAndShowsChartAndOwnShip()
		{
			LaunchAndFind();
			Assert.Contains(said, line => line.StartsWith("progress: \"" + Text(Resource.String.progressTitle)));
			Assert.Empty(phone.Dialogs);
			string screen = phone.Screen();
			Assert.Contains("chart ImageView image 1080x1920 " + Chart0, screen);
			Assert.Contains("txtLat TextView \"51° 23' 22.62\" N\"", screen);
			Assert.Contains("txtLon TextView \"004° 35' 29.03\" E\"", screen);
			Assert.Contains("txtSOG TextView \"" + ParseViewerData.Converters.ToSogString(12.4) + "\"", screen);
			Assert.Contains("txtCOG TextView \"" + ParseViewerData.Converters.ToCogString(36.5) + "\"", screen);
			Assert.DoesNotContain("directionInfo LinearLayout gone", screen);
		}

		[Fact]
		public void NoViewerGivesNoIPAdressFoundAlertWhoseRetryLocatesAgain()
		{
			Launch();
			// No viewer is running, so the search fails; the 15 s wait covers the locator's
			// timeout.
			WaitFor(() => Shows(Text(Resource.String.noIPAdressFound)), 15);
			Assert.Contains("[" + Text(Resource.String.alertRetry) + "] [" + Text(Resource.String.alertDismiss) + "]", phone.Screen());
			StartViewer();
			Thread.Sleep(1000); // the first search's thread ends
			phone.Positive();
			WaitForToast(Resource.String.ipAdressFound);
		}

		[Fact]
		public void LocatorErrorGivesAlertWhoseCloseFinishesTheApp()
		{
			// Taking port 11000 makes the app's locator fail, and its alert shows the exception's
			// type.
			using (new UdpClient(11000))
			{
				Launch();
				WaitFor(() => Shows("\"Error : System.Net.Sockets.SocketException"));
				Assert.Contains("[" + Text(Resource.String.alertClose) + "]\n", phone.Screen());
				// Back leaves the error alert open; only its Close button finishes the app and
				// leaves no top activity.
				phone.Back();
				Assert.NotEmpty(phone.Dialogs);
				phone.Positive();
				Assert.Null(phone.Top);
			}
		}

		[Fact]
		public void ChartViewsOneTwoThreeShowChartsZeroOneTwo()
		{
			LaunchAndFind();
			phone.Click("Two");
			Assert.True(Shows("chart ImageView image 1080x1920 " + Chart1));
			phone.Click("Three");
			Assert.True(Shows("chart ImageView image 1080x1920 " + Chart2));
			phone.Click("One");
			Assert.True(Shows("chart ImageView image 1080x1920 " + Chart0));
		}

		[Fact]
		public void MenuSearchLocatesAgain()
		{
			LaunchAndFind();
			Thread.Sleep(1000); // the first search's thread ends
			phone.Click("Menu");
			Assert.NotNull(phone.Menu);
			phone.ChooseMenuItem("action_search");
			Assert.Null(phone.Menu);
			// A second found toast shows that the menu search ran again.
			WaitFor(() => Toasted(Resource.String.ipAdressFound) == 2);
		}

		[Fact]
		public void TypedAddressConnectsOnlyWhenItIsAnIPAddressAndCancelChangesNothing()
		{
			StartViewer();
			Launch(wifi: false);
			// Negative dismisses the no-Wi‑Fi alert.
			phone.Negative();
			phone.Click("Menu");
			phone.ChooseMenuItem("action_input");
			Assert.IsType<ManualInputAdressActivity>(phone.Top);
			phone.Type("txtIPAdress", "viewer");
			phone.Click("btnDismiss");
			Assert.IsType<MainActivity>(phone.Top);
			// "viewer" is toasted and then refused with the IP check message, and no chart is
			// loaded.
			Assert.Equal(new[] { "viewer", Text(Resource.String.ipaddressCheck) }, phone.Toasts);
			Assert.False(Shows("chart ImageView image"));

			phone.Click("Menu");
			phone.ChooseMenuItem("action_input");
			phone.Type("txtIPAdress", "127.0.0.1");
			phone.Click("btnCancel");
			Assert.IsType<MainActivity>(phone.Top);
			// Cancel adds no toast, so the count stays at 2.
			Assert.Equal(2, phone.Toasts.Count);

			phone.Click("Menu");
			phone.ChooseMenuItem("action_input");
			phone.Type("txtIPAdress", "127.0.0.1");
			phone.Click("btnDismiss");
			Assert.Equal("127.0.0.1", phone.Toasts.Last());
			Assert.True(Shows("chart ImageView image 1080x1920 " + Chart0));
		}

		[Fact]
		public void ViewerStoppingGivesConnectionLost()
		{
			LaunchAndFind();
			// Rotation replaces the activity, and the replaced one has to stop polling.
			phone.Rotate();
			viewer.Dispose();
			WaitForToast(Resource.String.connection_lost, 75);
			// the activity that rotation destroyed polls no more
			Thread.Sleep(5000);
			// A single toast shows that only the current activity reported the lost connection.
			Assert.Equal(1, Toasted(Resource.String.connection_lost));
		}

		[Fact]
		public void RotationKeepsAddressAndChartView()
		{
			LaunchAndFind();
			phone.Click("Three");
			MainActivity before = (MainActivity)phone.Top;
			phone.Rotate();
			Assert.NotSame(before, phone.Top);
			// The chart size follows the rotated screen at 1920x1080, and the chosen third chart
			// is kept.
			Assert.True(Shows("chart ImageView image 1920x1080 " + Chart2));
			// One found toast means the address was kept without a new search.
			Assert.Equal(1, Toasted(Resource.String.ipAdressFound));
		}

		[Fact]
		public void WifiLostIsTurnedOnAndTheViewerLocatedAgain()
		{
			LaunchAndFind();
			phone.SetWifi(false);
			// The app turns Wi‑Fi back on within 17 s and then locates the viewer a second time.
			WaitFor(() => phone.Wifi, 17);
			WaitFor(() => Toasted(Resource.String.ipAdressFound) == 2);
			// the closed app's watchdog is stopped
			phone.Back();
			Assert.Null(phone.Top);
			phone.SetWifi(false);
			// The 16 s wait outlasts the one above, so Wi‑Fi staying off shows nothing of the
			// closed app turned it on.
			Thread.Sleep(16000);
			Assert.False(phone.Wifi);
		}
	}
}
