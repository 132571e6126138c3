// Stand-in for the ship's Teldanor ECDIS viewer: the console program that runs it.
// Arguments (all optional): data file, viewer address, HTTP port, locator address, locator port; loopback by default.
using System;
using Teldanor.EcdisViewer;

string Arg(int index, string fallback) => args.Length > index && args[index] != "-" ? args[index] : fallback;

using var viewer = new Viewer(Arg(0, null), Arg(1, "127.0.0.1"), int.Parse(Arg(2, "80")), Arg(3, "127.0.0.1"), int.Parse(Arg(4, "11000")));
viewer.Start();
Console.WriteLine("ECDIS viewer stand-in on http://{0}:{1}/, locator datagrams to {2}:{3}; Enter stops it.", Arg(1, "127.0.0.1"), Arg(2, "80"), Arg(3, "127.0.0.1"), Arg(4, "11000"));
if (Console.ReadLine() == null)
	System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
