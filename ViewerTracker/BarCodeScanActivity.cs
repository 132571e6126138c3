/*
 * Starts a ZXing scan for QR codes as soon as the activity is created and returns the decoded text
 * to the caller as the activity result, under the extra key "scancode". A cancelled, failed or
 * empty scan just finishes the activity without setting a result, so the caller sees the default
 * cancelled result.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using ZXing.Mobile;
using System.Collections.Generic;

namespace Teldanor.ViewerTracker.droid
{
    [Activity(Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class BarCodeScanActivity : Activity
    {
        MobileBarcodeScanner scanner;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.BarCodeScan);

            //Create a new instance of our Scanner
            MobileBarcodeScanner.Initialize(Application);

            scanner = new MobileBarcodeScanner();
            scanner.AutoFocus();
            // Uses the library's built-in overlay, which shows the top and bottom texts set below.
            scanner.UseCustomOverlay = false;
            scanner.TopText = Resources.GetString(Resource.String.message_scan1_text);
            scanner.BottomText = Resources.GetString(Resource.String.message_scan2_text);

            var options = new MobileBarcodeScanningOptions();
            options.AutoRotate = true;
            options.UseFrontCameraIfAvailable = false;
            options.TryInverted = false;
            options.TryHarder = true;
            // Restricts decoding to QR codes; TryHarder trades speed for better detection.
            options.PossibleFormats = new List<ZXing.BarcodeFormat>() { ZXing.BarcodeFormat.QR_CODE };

            scanner.Scan(options).ContinueWith(t =>
            {
                // Only a completed task's result is examined; a faulted or cancelled scan simply
                // finishes the activity.
                if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                    HandleScanResult(t.Result);
                else
                    Finish();
            });
        }

        void HandleScanResult(ZXing.Result result)
        {
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                Intent resultIntent = new Intent(this, typeof(MainActivity));
                resultIntent.PutExtra("scancode", result.Text);
                SetResult(Result.Ok, resultIntent);
                Finish();
            } else
            {
                Finish();
            }
        }
    }
}
