/*
 * Declares the handler signature for events carrying ScanEventArgs.
 */
using Android.Views;
using Android.Widget;

namespace Teldanor.ViewerTracker.droid
{
    public delegate void ScanEventHandler(object sender, ScanEventArgs args);
}
