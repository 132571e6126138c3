using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Teldanor.ViewerTracker.droid
{
	// Class to create a Dialog type window from the Activity
	class ManualInputDialogFragment : Android.Support.V4.App.DialogFragment
	{
		// Button
		Button Button_Dismiss;
		/// <summary>
		/// textView is read when OK is pressed; the buttons are wired in OnCreateView.
		/// </summary>
		Button Button_Cancel;

		TextView textView;

		// Dialog listener event
		public event DialogEventHandler Dismissed;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			//=== The style is taken when the dialog is created: set it before ===
			SetStyle(Android.Support.V4.App.DialogFragment.StyleNoFrame, Android.Resource.Style.Theme);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			// This must run before the dialog gets its content, which happens after OnCreateView
			// returns the view.
			Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

			View view = inflater.Inflate(Resource.Layout.activity_manualadress, container, true);

			//Button
			Button_Dismiss = view.FindViewById<Button>(Resource.Id.btnDismiss);
			Button_Dismiss.Click += Button_Dismiss_Click;

			Button_Cancel = view.FindViewById<Button>(Resource.Id.btnCancel);
			Button_Cancel.Click += Button_Cancel_Click;

			textView = view.FindViewById<TextView>(Resource.Id.txtIPAdress);

			return view;
		}
		public override void OnResume()
		{

			//=== Set the layout size of the dialog window ===
			Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			//=== Background of this fragment should be transparent ===
			Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

			base.OnResume();
		}

		private void Button_Dismiss_Click(object sender, EventArgs e)
		{
			// Dialog: Input is OK
			if (this.Dismissed != null)
				Dismissed(this, new DialogEventArgs { Text = textView.Text });

			this.Dismiss();
		}

		private void Button_Cancel_Click(object sender, EventArgs e)
		{
			// Dialog: Input is Cancelled
			if (this.Dismissed != null)
				Dismissed(this, new DialogEventArgs { Text = "" });

			this.Dismiss();
		}

		/// <summary>
		/// This assumes OnCreateView has run, since the button fields are only set there.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				//Remove button events
				Button_Dismiss.Click -= Button_Dismiss_Click;
				Button_Cancel.Click -= Button_Cancel_Click;
			}
		}
	}
}
