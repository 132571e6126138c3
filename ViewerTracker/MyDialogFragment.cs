/*
 * Dialog fragment that counts button presses and shows the running total, with a second button
 * that closes it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Teldanor.ViewerTracker.droid
{
	class MyDialogFragment : Android.Support.V4.App.DialogFragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The count resets each time the fragment is created, so a recreated dialog starts
			// again from zero.
			_clickCount = 0;
		}

		public MyDialogFragment()
		{
			//Empty constructor, needed by the system
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			 // attachToRoot is false because the dialog framework adds the returned view itself.
			 View view = inflater.Inflate(Resource.Layout.MyDialogScreen, container, attachToRoot: false);

			TextView dialog_text = view.FindViewById<TextView>(Resource.Id.txtDialog);

			Button dialog_button = view.FindViewById<Button>(Resource.Id.btnClick);
			dialog_button.Click += delegate {
				// For example, the third press shows "You clicked the button 3 times."
				_clickCount++;
				dialog_text.Text = "You clicked the button " + _clickCount + " times.";
			};

			Button dialog_dismiss_button = view.FindViewById<Button>(Resource.Id.btnDismiss);
			dialog_dismiss_button.Click += (sender, args) => Dismiss();

			return view;
		}
	private int _clickCount;
	}
}
