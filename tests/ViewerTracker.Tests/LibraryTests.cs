/*
 * Tests the UDP viewer locator and the coordinate and AIS value converters. Run hooks the
 * locator's three events, starts it, runs an action while it listens, waits for any event and
 * returns what each handler recorded. Test parallelization is disabled for the assembly, because
 * every locator test uses port 11500.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ParseViewerData;
using Teldanor.Mobile.Tools.ViewerLocator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ViewerTracker.Tests
{
	public class ViewerLocatorTests
	{
		const int TestPort = 11500;

		/// <summary>
		/// Waits up to the locator's Timeout plus 5 seconds for any event to set done, then sleeps
		/// 300 ms before returning the recorded values.
		/// </summary>
		static (string found, bool notFound, Exception error) Run(ViewerLocator locator, Action whileRunning)
		{
			string found = null;
			bool notFound = false;
			Exception error = null;
			var done = new ManualResetEventSlim();
			locator.OnIPFound += ip => { found = ip.ToString(); done.Set(); };
			locator.OnIPNotFound += () => { notFound = true; done.Set(); };
			locator.OnError += e => { error = e; done.Set(); };
			locator.Start();
			whileRunning();
			Assert.True(done.Wait(TimeSpan.FromSeconds(locator.Timeout + 5)));
			Thread.Sleep(300);
			return (found, notFound, error);
		}

		static void Send(string message)
		{
			using (var udp = new UdpClient())
			{
				// Each message is sent four times, 250 ms apart, so a datagram that arrives before
				// the locator listens is repeated.
				for (int i = 0; i < 4; i++)
				{
					udp.Send(Encoding.ASCII.GetBytes(message), message.Length, new IPEndPoint(IPAddress.Loopback, TestPort));
					Thread.Sleep(250);
				}
			}
		}

		[Fact]
		public void DatagramWithMagicRaisesOnIPFound()
		{
			var locator = new ViewerLocator { Port = TestPort, Timeout = 5 };
			// a datagram whose address does not parse is passed over
			var result = Run(locator, () => { Thread.Sleep(300); Send(locator.Magic + "127.0.0.x\r\n"); Send(locator.Magic + "127.0.0.1\r\n"); });
			Assert.Equal("127.0.0.1", result.found);
			Assert.False(result.notFound);
			Assert.Null(result.error);
		}

		[Fact]
		public void DatagramWithoutMagicIsIgnoredAndTimeoutRaisesOnIPNotFound()
		{
			var locator = new ViewerLocator { Port = TestPort, Timeout = 2 };
			// The prefix is 32 zeros rather than Magic, so the datagram is ignored and the 2 s
			// timeout fires.
			var result = Run(locator, () => { Thread.Sleep(300); Send("00000000000000000000000000000000127.0.0.1\r\n"); });
			Assert.Null(result.found);
			Assert.True(result.notFound);
		}

		[Fact]
		public void PortTakenRaisesOnError()
		{
			// Holding port 11500 makes the locator's bind fail, and the SocketException comes
			// through OnError, not OnIPNotFound.
			using (var taken = new UdpClient(TestPort))
			{
				var result = Run(new ViewerLocator { Port = TestPort, Timeout = 2 }, () => { });
				Assert.IsType<SocketException>(result.error);
				Assert.False(result.notFound);
			}
		}
	}

	public class ConvertersTests
	{
		[Fact]
		public void LatitudeAndLongitudeText()
		{
			// 51.389617 gives 51°; 0.389617 × 60 = 23.377, so 23'; 0.377 × 60 ≈ 22.62". Longitude
			// degrees are padded to three digits.
			Assert.Equal("51° 23' 22.62\" N", 51.389617.ToLatitudeString());
			Assert.Equal("33° 52' 04.92\" S", (-33.8680333).ToLatitudeString());
			Assert.Equal("004° 35' 29.03\" E", 4.591398.ToLongitudeString());
			Assert.Equal("122° 25' 09.84\" W", (-122.4194).ToLongitudeString());
		}

		[Fact]
		public void NotAvailableAndOutOfRangeValues()
		{
			// Each converter gives "N/A" for its not-available value and "" for any other value
			// outside its range, e.g. a heading of 511 against 359.5.
			Assert.Equal("N/A", 511.0.ToHeadingString());
			Assert.Equal("", 359.5.ToHeadingString());
			Assert.Equal("N/A", 360.0.ToCogString());
			Assert.Equal("", (-1.0).ToCogString());
			Assert.Equal("N/A", 102.3.ToSogString());
			Assert.Equal("", 150.0.ToSogString());
			Assert.Equal("N/A", 710.0.ToRotString());
			Assert.Equal("", (-720.0).ToRotString());
		}

		[Fact]
		public void ValuesInRange()
		{
			// Values in range have one decimal place and use the current culture's formatting.
			Assert.Equal(string.Format("{0:0.0} º", 359.0), 359.0.ToHeadingString());
			Assert.Equal(string.Format("{0:0.0} º", 359.9), 359.9.ToCogString());
			Assert.Equal(string.Format("{0:0.0} km/h", 12.5), 12.5.ToSogString());
			Assert.Equal(string.Format("{0:0.0} º/m", -708.0), (-708.0).ToRotString());
		}
	}
}
