// Stand-in for the ship's Teldanor ECDIS viewer, written from the calls of ParseViewerData and ViewerLocator.
// It serves GET /Info/{w}/{h} and GET /Targets over HTTP and sends the locator datagram every second.
// Its charts are blank images of one colour each: the chart renderer is not rebuilt.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Teldanor.EcdisViewer
{
	public class Viewer : IDisposable
	{
		public const string Magic = "4C309A1EBAC046B3AC4344E5A3D2CBC8";
		static readonly byte[][] ChartColours = { new byte[] { 0xD4, 0xE6, 0xF1 }, new byte[] { 0xF5, 0xE6, 0xC8 }, new byte[] { 0x1B, 0x26, 0x31 } };

		readonly XElement data;
		readonly IPAddress address;
		readonly IPEndPoint locator;
		readonly HttpListener http = new HttpListener();
		readonly UdpClient udp = new UdpClient();
		readonly ConcurrentDictionary<(int, int, int), string> charts = new ConcurrentDictionary<(int, int, int), string>();
		Timer beacon;

		public Viewer(string dataFile = null, string address = "127.0.0.1", int httpPort = 80, string locatorAddress = "127.0.0.1", int locatorPort = 11000)
		{
			this.data = XElement.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "ViewerData.xml"));
			this.address = IPAddress.Parse(address);
			this.locator = new IPEndPoint(IPAddress.Parse(locatorAddress), locatorPort);
			this.http.Prefixes.Add("http://" + address + ":" + httpPort + "/");
		}

		public void Start()
		{
			http.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			byte[] datagram = Encoding.ASCII.GetBytes(Magic + address + "\r\n");
			beacon = new Timer(_ => udp.Send(datagram, datagram.Length, locator), null, 0, 1000);
		}

		public void Dispose()
		{
			beacon?.Dispose();
			udp.Dispose();
			http.Close();
		}

		void Serve()
		{
			while (http.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = http.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		void Answer(HttpListenerContext context)
		{
			string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			XElement answer = null;
			if (path.Length == 3 && path[0] == "Info" && int.TryParse(path[1], out int width) && int.TryParse(path[2], out int height))
				answer = Info(width, height);
			else if (path.Length == 1 && path[0] == "Targets")
				answer = Targets();
			try
			{
				context.Response.StatusCode = answer == null ? 404 : 200;
				context.Response.ContentType = "application/xml";
				byte[] body = Encoding.UTF8.GetBytes(answer?.ToString(SaveOptions.DisableFormatting) ?? "");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
				// the client went away
			}
		}

		XElement Info(int width, int height)
		{
			XElement ship = data.Element("ShipInfo");
			XElement chart = data.Element("ChartInfo");
			return new XElement("ViewerInfo",
				new XElement("ChartInfo",
					new XElement("CenterLatitude", (string)ship.Element("Latitude")),
					new XElement("CenterLongitude", (string)ship.Element("Longitude")),
					chart.Element("Scale"), chart.Element("Rotation"),
					new XElement("ChartDateTime", DateTime.Now.ToString("s", CultureInfo.InvariantCulture))),
				ship,
				new XElement("Charts", Enumerable.Range(0, 3).Select(i => new XElement("Chart", Chart(i, width, height)))));
		}

		XElement Targets()
		{
			XElement ship = data.Element("ShipInfo");
			double latitude = (double)ship.Element("Latitude");
			double longitude = (double)ship.Element("Longitude");
			XElement targets = new XElement(data.Elements().First(e => e.Name.LocalName == "ArrayOfAisShipDetail"));
			XNamespace ns = targets.Name.Namespace;
			foreach (XElement target in targets.Elements())
				target.SetElementValue(ns + "straightDistanceFromLocation",
					Math.Round(DistanceKm(latitude, longitude, (double)target.Element(ns + "Latitude"), (double)target.Element(ns + "Longitude")), 3));
			return targets;
		}

		/// <summary>Great-circle distance in km.</summary>
		public static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
		{
			double rad = Math.PI / 180;
			double a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2)
				+ Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lon2 - lon1) * rad / 2), 2);
			return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
		}

		/// <summary>A blank PNG of width × height in the chart's colour, base64; none for an empty size.</summary>
		string Chart(int index, int width, int height)
		{
			if (width <= 0 || height <= 0)
				return "";
			return charts.GetOrAdd((index, width, height), key => Convert.ToBase64String(Png(width, height, ChartColours[index])));
		}

		static byte[] Png(int width, int height, byte[] colour)
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			header.Write(BigEndian(width), 0, 4);
			header.Write(BigEndian(height), 0, 4);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			byte[] row = new byte[1 + width * 3];
			for (int x = 0; x < width; x++)
				Array.Copy(colour, 0, row, 1 + x * 3, 3);
			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.SmallestSize, true))
				for (int y = 0; y < height; y++)
					zlib.Write(row, 0, row.Length);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] content)
		{
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(content).ToArray();
			png.Write(BigEndian(content.Length), 0, 4);
			png.Write(typed, 0, typed.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian((int)~crc), 0, 4);
		}

		static byte[] BigEndian(int value)
		{
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}
	}
}
