/*
 * Lets the user type the viewer's address and returns it to MainActivity. OK sends the text under
 * returncode with Result.Ok, Cancel sends an empty returncode with Result.Canceled, and both close
 * the screen.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Content.PM;

namespace Teldanor.ViewerTracker.droid
{
	[Activity(Icon = "@drawable/icon")]
	public class ManualInputAdressActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Create your application here
			this.SetContentView(Resource.Layout.activity_manualadress);
			var text = FindViewById<TextView>(Resource.Id.txtIPAdress);
			var buttondismiss = FindViewById<Button>(Resource.Id.btnDismiss);
			var buttoncancel = FindViewById<Button>(Resource.Id.btnCancel);

			// MainActivity handles this result under request code 1 and checks the text with
			// CheckIP before using it.
			buttondismiss.Click += delegate
			{
				Intent returnIntent = new Intent(this, typeof(MainActivity));
				returnIntent.PutExtra("returncode", text.Text);

				this.SetResult(Result.Ok, returnIntent);
				this.Finish();
			};

			// MainActivity ignores canceled results from this screen.
			buttoncancel.Click += delegate
			{
				Intent returnIntent = new Intent(this, typeof(MainActivity));
				returnIntent.PutExtra("returncode", "");
				this.SetResult(Result.Canceled, returnIntent);
				this.Finish();
			};
		}
	}
}
