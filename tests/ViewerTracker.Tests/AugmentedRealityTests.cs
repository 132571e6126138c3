/*
 * Checks the camera compass screen. Targets from a test viewer are drawn as labels over the camera
 * preview and filtered by a typed range. Gyroscope and GPS input move the labels, and a list and a
 * detail screen open targets. Tests read the phone's text rendering of the screen: the
 * drawSurfaceView line for what was drawn, and an indented id line for a field. OpenCompass needs
 * the viewer running and located before Camera is clicked, and StartViewer(change) lets a test
 * edit the ship list of ViewerData.xml first.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Teldanor.EcdisViewer;
using Teldanor.ViewerTracker.droid;
using Teldanor.ViewerTracker.droid.AugmentedReality;
using Xunit;

namespace ViewerTracker.Tests
{
	public class AugmentedRealityTests : PhoneTest
	{
		// the targets within the default range (1 km), nearest first, and the next one out
		static readonly string[] InRange = { "205100075", "205100001", "205100038", "205100112" };
		/// <summary>
		/// The next target beyond 1 km, which must be absent from the drawing.
		/// </summary>
		const string OutOfRange = "205100149";

		// the viewer stand-in serving its data file as changed
		void StartViewer(System.Action<XElement> change)
		{
			// Loads the data file beside the test binaries, edits its ArrayOfAisShipDetail element
			// in place and saves it to a temporary file for the Viewer.
			XElement data = XElement.Load(Path.Combine(System.AppContext.BaseDirectory, "ViewerData.xml"));
			change(data.Elements().First(e => e.Name.LocalName == "ArrayOfAisShipDetail"));
			string file = Path.GetTempFileName();
			data.Save(file);
			viewer = new Viewer(file);
			viewer.Start();
			// The file is deleted right after Start, so the Viewer has to have read it by then.
			File.Delete(file);
		}

		void OpenCompass()
		{
			// The default viewer is started only when the test has not already started one with
			// changed data.
			if (viewer == null)
				StartViewer();
			Launch();
			WaitForToast(Resource.String.ipAdressFound);
			phone.Click("Camera");
			Assert.IsType<Compass>(phone.Top);
		}

		string Drawing()
		{
			// Gives "" when nothing has been drawn yet, so Contains checks fail instead of
			// throwing.
			return phone.Screen().Split('\n').FirstOrDefault(line => line.StartsWith("drew drawSurfaceView")) ?? "";
		}

		void WaitForDrawing(string text)
		{
			WaitFor(() => Drawing().Contains(text));
		}

		string Field(string id)
		{
			// First throws if the field is absent; the two leading spaces match the screen's
			// indent for a view's children.
			return phone.Screen().Split('\n').First(line => line.StartsWith("  " + id + " "));
		}

		[Fact]
		public void CompassShowsTheCameraPreviewUnderTheDrawingAndTheNearestTargetsInRange()
		{
			// the nearest target has no name: its label still shows its distance
			StartViewer(targets => targets.Descendants().First(e => e.Value == InRange[0]).Parent.Elements().First(e => e.Name.LocalName == "Name").Remove());
			OpenCompass();
			string screen = phone.Screen();
			// The preview has to come before the drawing in the screen text, so it lies under it.
			Assert.True(screen.IndexOf("cameraSurfaceView CameraSurfaceView") < screen.IndexOf("drawSurfaceView DrawSurfaceView"));
			Assert.Contains("camera: preview on, size 640x480", screen);
			Assert.Contains(said, line => line.StartsWith("permissions asked: ACCESS_COARSE_LOCATION Granted"));
			WaitForToast(Resource.String.to_many_targets_found);
			WaitForDrawing("text \"" + InRange[0] + "\"");
			string drawing = Drawing();
			Assert.Contains("bitmap arrows3 300x300", drawing);
			Assert.All(InRange, mmsi => Assert.Contains("text \"" + mmsi + "\"", drawing));
			Assert.DoesNotContain(OutOfRange, drawing);
			// The nearest target's distance label shows even though its name was removed.
			Assert.Contains("text \"0.3 Km\"", drawing);
			phone.Back();
			Assert.IsType<MainActivity>(phone.Top);
			Assert.Null(phone.Camera);
		}

		[Fact]
		public void GyroscopeTurnsTheViewAndGpsMovesOwnPosition()
		{
			OpenCompass();
			// SCHELDEPOORT lies 10° off own ship's heading: its label stands right of the middle
			WaitForDrawing("text \"205100001\" at 324,911");
			// A 20° turn moves the label from x 324 to x 84, which is 240 pixels to the left.
			phone.Gyro(20);
			WaitForDrawing("text \"205100001\" at 84,911");
			phone.Gyro(0);
			// seen from 1.2 km north of it, it lies behind: its label is off the screen
			phone.Gps(51.405, 4.5926);
			// x 9560 lies far past the screen width, so the label is drawn but cannot be seen.
			WaitForDrawing("text \"205100001\" at 9560,911");
		}

		[Fact]
		public void RangeIsTypedAndCappedAtFiveKm()
		{
			OpenCompass();
			// The range label uses a comma as the decimal separator, while the distances in the
			// drawing use a point.
			Assert.Contains("lblKm TextView \"0,1 KM\"", phone.Screen());
			phone.Click("kmWrapper");
			Assert.Contains("kmPicker EditText \"0,1\"\n", phone.Screen());
			// 7 is typed but the label shows 5: the range is capped, a toast says so, and the
			// hidden picker keeps the raw text.
			phone.Type("kmPicker", "7");
			phone.Done("kmPicker");
			Assert.Contains("lblKm TextView \"5 KM\"", phone.Screen());
			Assert.Contains("kmPicker EditText \"7\" gone", phone.Screen());
			WaitForToast(Resource.String.targets_max_range);
			// 4.8 km away is in range, 5.5 km is not
			WaitForDrawing("text \"205100371\"");
			Assert.DoesNotContain("205100408", Drawing());
		}

		[Fact]
		public void LocationPermissionDeniedGivesToastAndGoesBack()
		{
			StartViewer();
			Launch();
			WaitForToast(Resource.String.ipAdressFound);
			phone.DenyNextPermission = true;
			phone.Click("Camera");
			WaitForToast(Resource.String.gps_error_1);
			Assert.IsType<MainActivity>(phone.Top);
		}

		[Fact]
		public void ViewerOfflineGivesToastAndEmptiesTheDrawing()
		{
			OpenCompass();
			WaitForDrawing("text \"" + InRange[0] + "\"");
			viewer.Dispose();
			// The longer wait gives the app's polling time to notice that the viewer is gone.
			WaitForToast(Resource.String.offiline_server_error, 75);
			// When no quoted text entry is left, every label has been cleared.
			WaitFor(() => !Drawing().Contains("text \""));
		}

		[Fact]
		public void NoTargetFromTheViewerGivesNoTargetInRange()
		{
			// RemoveNodes empties the ship list, so the viewer serves no targets at all.
			StartViewer(targets => targets.RemoveNodes());
			OpenCompass();
			WaitForToast(Resource.String.no_target_in_range);
		}

		[Fact]
		public void TouchingALabelOpensThatTargetsDetails()
		{
			OpenCompass();
			WaitForDrawing("text \"205100001\" at 324,911");
			// a label is where it was last drawn (new data from the viewer is placed at the next draw)
			void Touch(float dx, float dy)
			{
				WaitFor(() =>
				{
					// X stays 0 until the label has been drawn, so the touch is skipped and
					// WaitFor retries it until then.
					var target = DataHolder.getInstance().getData().First(t => t.MMSI == "205100001");
					if (target.X != 0)
						phone.Touch("drawSurfaceView", target.X + dx, target.Y + dy);
					return phone.Top is TargetsDetails;
				});
				Assert.Equal("  TargetMMSI TextView \"205100001\"", Field("TargetMMSI"));
			}
			// A touch 20 to the right of the anchor and 10 below it still lands on the label.
			Touch(20, 10);
			// a touch right on the label's anchor
			phone.Back();
			Touch(0, 0);
		}

		[Fact]
		public void TargetListShowsTheTargetsInRangeAndEachRowItsDetails()
		{
			OpenCompass();
			WaitForDrawing("text \"" + InRange[0] + "\"");
			phone.Click("ibtnList");
			Assert.IsType<TargetsList>(phone.Top);
			string screen = phone.Screen();
			// Four rows, one for each InRange target.
			Assert.Contains("target_list ListView 4 rows", screen);
			Assert.Contains("txtMMSI TextView \"205100075\"\n  txtName TextView \"MAAS 12\"\n  txtDist TextView \"0.3 Km\"", screen);
			// The list screen turns GPS off, and going back to the compass turns it on again.
			Assert.DoesNotContain("gps: on", screen);
			// Row 2, counting from 0, is InRange[2], 205100038.
			phone.Item("target_list", 2);
			Assert.IsType<TargetsDetails>(phone.Top);
			Assert.Equal("  TargetMMSI TextView \"205100038\"", Field("TargetMMSI"));
			phone.Back();
			phone.Click("btnBackToCamera");
			Assert.IsType<Compass>(phone.Top);
			// back on the camera, GPS fixes and the targets come again
			Assert.Contains("gps: on", phone.Screen());
			phone.Click("kmWrapper");
			phone.Type("kmPicker", "5");
			phone.Done("kmPicker");
			// With GPS back, raising the range to 5 draws the 4.8 km target, which shows targets
			// are fetched again.
			WaitForDrawing("text \"205100371\"");
		}

		[Fact]
		public void TargetDetailsShowEveryFieldWithItsNotAvailableRule()
		{
			OpenCompass();
			WaitForDrawing("text \"" + InRange[0] + "\"");
			phone.Click("ibtnList");
			phone.Item("target_list", 2);
			var expected = new (string id, string text)[]
			{
				("TargetMMSI", "205100038"), ("TargetName", "NOORDSTER"), ("TargetIMO", "N/A"), ("TargetENI", "N/A"),
				("TargetDimensions", "N/A"), ("TargetShipType", "N/A"), ("TargetCargoType", "N/A"), ("TargetMaxSpeed", "N/A"),
				("TargetClass", "A"), ("TargetLatitude", "51° 23' 48.13\" N"), ("TargetLongitude", "4° 35' 21.83\" E"),
				("TargetHeading", "290 °"), ("TargetSOG", "N/A"), ("TargetCOG", "293 °"), ("TargetROT", "2 °"),
				("TargetBlueSign", "N/A"), ("TargetPersonnel", "N/A"), ("TargetPassengers", "N/A"), ("TargetCrew", "N/A"),
				("TargetDestination", "N/A"), ("TargetDraught", "N/A"), ("TargetETA", "12/12/2026 07:30"),
				("TargetPollCategory", "N/A"), ("TargetAvgSpeed", "N/A")
			};
			// Each field's line has to end with its quoted text, and fields without data show N/A.
			Assert.All(expected, field => Assert.EndsWith(" \"" + field.text + "\"", Field(field.id)));

			phone.Back();
			// Row 1 is 205100001, which fills the fields that row 2 left as N/A.
			phone.Item("target_list", 1);
			expected = new (string id, string text)[]
			{
				("TargetIMO", "9321400"), ("TargetENI", "06000000"), ("TargetDimensions", "80x9 m"), ("TargetShipType", "70"),
				("TargetCargoType", "8000"), ("TargetMaxSpeed", "18 km/h"), ("TargetClass", "B"), ("TargetSOG", "5 km/h"),
				("TargetPersonnel", "3"), ("TargetCrew", "2"), ("TargetDestination", "ANTWERPEN"), ("TargetDraught", "2.5"),
				("TargetAvgSpeed", "4 km/h")
			};
			Assert.All(expected, field => Assert.EndsWith(" \"" + field.text + "\"", Field(field.id)));

			// south of the equator and west of Greenwich
			var details = (TargetsDetails)phone.Top;
			// The display methods are called directly to check the S and W suffixes for negative
			// coordinates.
			Assert.Equal("33° 51' 24.48\" S", details.displayLatitude(-33.8568));
			Assert.Equal("70° 38' 53.88\" W", details.displayLongitude(-70.6483));
		}
	}
}
