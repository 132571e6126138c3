/*
 * Declares the handler signature for events carrying DialogEventArgs.
 */
using Android.Views;
using Android.Widget;
using Android.Content;

namespace Teldanor.ViewerTracker.droid
{
    public delegate void DialogEventHandler(object sender, DialogEventArgs args);
}
