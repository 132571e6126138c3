/*
 * Shows a live camera preview on a SurfaceView that registers itself as its own surface holder
 * callback. It opens the camera when the surface is created, picks a preview size and starts the
 * preview when the surface changes, and stops and releases the camera when the surface is
 * destroyed. Other code can reach the open camera, take pictures through it and read a cached
 * screen size.
 */
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Nio;
using System.Collections.Generic;
using Camera = Android.Hardware.Camera;

namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
   public class CameraSurfaceView : SurfaceView, ISurfaceHolderCallback
     {
        private static string TAG = "CameraSurfaceView";
     
        /// <summary>
        /// The holder of this view, captured in the constructors; SurfaceCreated binds the preview
        /// to this field rather than to the callback's parameter.
        /// </summary>
        private ISurfaceHolder holder;
        /// <summary>
        /// Null while no surface exists or after opening failed; SurfaceChanged and
        /// SurfaceDestroyed return early in that case.
        /// </summary>
        private Camera camera;
        private Point screenSize;
     
        public CameraSurfaceView(Context context) :base (context) {
            holder = this.Holder;
            holder.AddCallback(this);
        }
     
        public CameraSurfaceView(Context context, IAttributeSet set):base (context, set) 
        {
            holder = this.Holder;
            holder.AddCallback(this);
            holder.SetType(SurfaceType.PushBuffers);
        }
     
        public void SurfaceCreated(ISurfaceHolder holder) 
        {
            try {
            	if (camera != null) {
            		camera.Release();
            	}
            	camera = Camera.Open();
            	Android.Content.Res.Orientation orientation = this.Resources.Configuration.Orientation;
            	camera.SetPreviewDisplay(this.holder);
            } catch (IOException e) {
            	Log.Error(TAG, e.ToString());
            	camera.Release();
            	camera = null;
            }
        }
     
        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Android.Graphics.Format format, int width, int height)
        {
            Log.Debug("Test", "SurfaceChanged");
            if (camera == null) {
            	return;
            }
			// キャプチャのサイズを640x480に指定
			Camera.Parameters parameter = camera.GetParameters();
			IList<Camera.Size> sizes = parameter.SupportedPreviewSizes;
			Camera.Size mSize = null;
			foreach (Camera.Size size in sizes) {
				if (size.Width == 640 && size.Height == 480) {
					mSize = size;
					break;
				}
			}
			if (mSize == null) {
				// With no exact 640 by 480 match, the middle entry of the supported list is used;
				// for example, with five sizes the index is 5 / 2 = 2.
				mSize = sizes[sizes.Count / 2];
			}
            parameter.SetPreviewSize(mSize.Width, mSize.Height);
            
			camera.SetParameters(parameter);
			camera.StartPreview();
            
        }
     
        public void SurfaceDestroyed(ISurfaceHolder holder) 
        {
            if (camera == null) {
            	return;
            }
            // Clears any preview callback before stopping, then nulls the field so that a later
            // SurfaceCreated opens a fresh camera.
            camera.SetPreviewCallback(null);
           	camera.StopPreview();
           	camera.Release();
            camera = null;
        }
     
        public Camera getCamera() {
        	return camera;
        }
    
        /// <summary>
        /// Takes a picture with no shutter callback and passes the raw and JPEG data to the given
        /// callbacks; it needs an open camera.
        /// </summary>
        public void setScreenshot(Camera.IPictureCallback rawPictureCallback, Camera.IPictureCallback jpegPictureCallback) {
    		camera.TakePicture(null, rawPictureCallback, jpegPictureCallback);
    	}
     
        public Point getScreenSize() {
        	 if (screenSize == null) {
        		Display display = Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay;
	        	screenSize = new Point();
	        	// Below API level 13 the display has no GetSize, so the older Width and Height
	        	// properties are read instead.
	        	if (Build.VERSION.SdkInt < BuildVersionCodes.HoneycombMr2) {
	        		screenSize.X = display.Width;
	        		screenSize.Y = display.Height;        		
	        	} else {
	        		display.GetSize(screenSize);
	        	}
        	}
            return screenSize;
        }

    }
}
