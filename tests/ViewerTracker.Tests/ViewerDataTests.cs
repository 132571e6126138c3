/*
 * Tests the library that fetches viewer data over HTTP. It covers the one-shot GetViewerData and
 * GetTargetsData calls, and the ViewerDataReceiver and TargetsDataReceiver that poll on a timer
 * and raise events. Chart images come back as base64 PNGs, whose size PngSize reads. One test
 * counts requests to a TCP listener that accepts connections and never answers, to see how polls
 * behave while they hang.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ParseViewerData;
using Teldanor.EcdisViewer;
using Xunit;

namespace ViewerTracker.Tests
{
	public class ViewerDataTests
	{
		public static (int width, int height) PngSize(string base64)
		{
			// In a PNG, the 8-byte signature and the IHDR length and type come first, so the width
			// is at bytes 16–19 and the height at bytes 20–23, both big-endian.
			byte[] png = Convert.FromBase64String(base64);
			return ((png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19], (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);
		}

		[Fact]
		public void GetViewerDataGivesChartInfoShipInfoAndThreeChartsOfTheSize()
		{
			using (var viewer = new Viewer())
			{
				viewer.Start();
				// The address has no scheme, and each of the three charts has to come back at the
				// requested 320x200.
				var data = new ParseViewerData.ParseViewerData { ViewerAddress = "127.0.0.1" }.GetViewerData(320, 200);
				Assert.Equal(Status.Succes, data.Status);
				Assert.Equal(51.389617, data.ChartInfo.CenterLatitude);
				Assert.Equal(25000, data.ChartInfo.Scale);
				Assert.Equal("TELDANOR", data.ShipInfo.Name);
				Assert.Equal(12.4, data.ShipInfo.SOG);
				Assert.Equal(3, data.Charts.Length);
				Assert.All(data.Charts, chart => Assert.Equal((320, 200), PngSize(chart)));
			}
		}

		[Fact]
		public void GetTargetsDataGivesTargetsWithDistances()
		{
			using (var viewer = new Viewer())
			{
				viewer.Start();
				var data = new ParseViewerData.ParseViewerData { ViewerAddress = "http://127.0.0.1" }.GetTargetsData();
				Assert.Equal(Status.Succes, data.Status);
				Assert.True(data.Targets.Count > 20);
				// Exactly four targets lie within 1 km.
				Assert.Equal(4, data.Targets.Count(t => t.straightDistanceFromLocation <= 1));
				var first = data.Targets[0];
				Assert.Equal("205100001", first.MMSI);
				// Compared to two decimal places.
				Assert.Equal(0.5, first.straightDistanceFromLocation, 2);
				Assert.Equal(global::ParseViewerData.ShipDetails.TransponderType.ClassB, first.Transponder);
				Assert.Equal("https://127.0.0.1", new ParseViewerData.ParseViewerData { ViewerAddress = "https://127.0.0.1" }.ViewerAddress);
			}
		}

		[Fact]
		public void ViewerDataReceiverRaisesDataReceived()
		{
			using (var viewer = new Viewer())
			{
				viewer.Start();
				ViewerData received = null;
				var receiver = new ViewerDataReceiver { ViewerAddress = "127.0.0.1" };
				receiver.DataReceived += (sender, e) => received = sender as ViewerData;
				// The assertions after this call show that SetScreenDimension fetches and raises
				// DataReceived before it returns.
				receiver.SetScreenDimension(64, 48);
				Assert.NotNull(received);
				Assert.Equal((64, 48), PngSize(received.Charts[2]));
				Assert.Equal("205123450", received.ShipInfo.MMSI);
			}
		}

		[Fact]
		public void APollThatOutlastsTheIntervalIsNotOverlappedByTheNext()
		{
			// a viewer that takes each request and does not answer
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var requests = new List<TcpClient>();
			Task.Run(() =>
			{
				try
				{
					while (true)
					{
						TcpClient request = listener.AcceptTcpClient();
						lock (requests)
							requests.Add(request);
					}
				}
				catch (SocketException)
				{
				}
			});
			// The listener was bound to port 0, so the system chose a free port, which is read
			// back here.
			string address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			var charts = new ViewerDataReceiver { ViewerAddress = address };
			var targets = new TargetsDataReceiver { ViewerAddress = address };
			// the first polls (at 3 s) still wait when the timer ticks again at 6 s
			Thread.Sleep(7500);
			charts.Stop();
			targets.Stop();
			listener.Stop();
			lock (requests)
			{
				// One request per receiver shows that neither started a second poll while its
				// first one was hanging.
				Assert.Equal(2, requests.Count);
				requests.ForEach(request => request.Dispose());
			}
		}

		[Fact]
		public void NothingListeningGivesTimeOutAndWrongAddress()
		{
			bool timedOut = false;
			// Nothing listens on port 1, so the receiver raises TimeOutHandler during
			// SetScreenDimension, and a direct GetViewerData call reports WrongAddress.
			var receiver = new ViewerDataReceiver { ViewerAddress = "127.0.0.1:1" };
			receiver.TimeOutHandler += (sender, e) => timedOut = true;
			receiver.SetScreenDimension(64, 48);
			Assert.True(timedOut);
			Assert.Equal(Status.WrongAddress, new ParseViewerData.ParseViewerData { ViewerAddress = "127.0.0.1:1" }.GetViewerData(64, 48).Status);
		}
	}
}
