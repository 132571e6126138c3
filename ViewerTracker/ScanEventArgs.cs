/*
 * Event data carrying a single text value for scan events.
 */
using System;

namespace Teldanor.ViewerTracker.droid
{
	public class ScanEventArgs : EventArgs
	{
		public string Text { get; set; }
	}
}
