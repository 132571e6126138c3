using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Android.Host;
using Teldanor.EcdisViewer;
using Teldanor.ViewerTracker.droid;
using Xunit;

namespace ViewerTracker.Tests
{
	/// <summary>A test that drives the app through the Android stand-in's host, as the phone does.</summary>
	public abstract class PhoneTest : IDisposable
	{
		static PhoneTest()
		{
			// the app's pollers block pool threads on HTTP; the tests' phones leave theirs running
			ThreadPool.SetMinThreads(64, 64);
		}

		protected Phone phone;
		protected Viewer viewer;
		protected readonly List<string> said = new List<string>();

		protected void StartViewer()
		{
			viewer = new Viewer();
			viewer.Start();
		}

		protected void Launch(bool wifi = true)
		{
			phone = new Phone(typeof(MainActivity).Assembly);
			// Output is guarded by said's lock; read said under the same lock.
			phone.Output += line => { lock (said) said.Add(line); };
			phone.SetWifi(wifi);
			phone.Launch();
		}

		protected string Text(int id)
		{
			return phone.Top.Resources.GetString(id);
		}

		protected void WaitFor(Func<bool> condition, double seconds = 10)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end)
			{
				// The condition runs under the phone's UI lock and is retried every 100 ms until
				// the deadline.
				lock (phone.UiLock)
					if (condition())
						return;
				Thread.Sleep(100);
			}
			Assert.Fail("timed out; " + phone.Screen());
		}

		protected void WaitForToast(int id, double seconds = 10)
		{
			string text = Text(id);
			WaitFor(() => phone.Toasts.Contains(text), seconds);
		}

		protected int Toasted(int id)
		{
			lock (phone.UiLock)
				return phone.Toasts.Count(t => t == Text(id));
		}

		protected bool Shows(string text)
		{
			return phone.Screen().Contains(text);
		}

		public void Dispose()
		{
			viewer?.Dispose();
			if (phone == null)
				return;
			// the user backs out of the app, and what it leaves running does not act on the next test's phone
			for (int i = 0; i < 10 && phone.Top != null; i++)
				phone.Back();
			// A test that launched without wifi would otherwise leave it off.
			phone.SetWifi(true);
			// a locator thread that found the viewer holds its port until its handlers return: the next test's locator waits
			for (int free = 0, tries = 0; free < 2 && tries < 100; tries++)
			{
				try
				{
					using (new UdpClient(11000))
						free++;
				}
				catch (SocketException)
				{
					free = 0;
				}
				Thread.Sleep(150);
			}
		}
	}
}
