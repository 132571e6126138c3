/*
 * Event data for ManualInputDialogFragment.Dismissed, carrying the typed text, or an empty string
 * on cancel.
 */
using System;

namespace Teldanor.ViewerTracker.droid
{
	public class DialogEventArgs : EventArgs
	{
		public string Text { get; set; }
	}
}
