/*
 * Draws the target radar and on-screen labels for the Compass activity and maps taps back to
 * targets. Targets live in one static list that setPoints replaces. OnDraw plots each target on
 * the radar by haversine distance and great-circle bearing from the view's own position, minus the
 * offset from Compass, and writes each label's screen position into the target's X and Y.
 * GetClosestPoint then reads those stored positions to find the tapped label and calls
 * Compass.ShowDetails with its index.
 */
namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
	using System;
	using System.Collections.Generic;
	using Android.Content;
	using Android.Graphics;
	using Android.Locations;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using AisShipDetail = Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails.AisShipDetail;

	public class DrawSurfaceView : View
	{
		/// <summary>
		/// Static, so every instance shares the list last passed to setPoints.
		/// </summary>
		public static List<AisShipDetail> props = new List<AisShipDetail>();
		private double offset;
		private double screenWidth;
		private double screenHeight;
		private Compass compass;
		private Bitmap dBlip;
		private Bitmap dLabel;
		private Bitmap dSpot;
		private int blipCentreX;
		private int blipCentreY;
		private int labelCentreX;
		private int labelCentreY;

		private Bitmap mRadar;

		private AisShipDetail me = new AisShipDetail();

		private Paint mPaint = new Paint();

		public DrawSurfaceView(Context c, Paint paint) : base(c)
		{ }

		public DrawSurfaceView(Context context, IAttributeSet set) : base(context, set)
		{
			// The cast means this view works only when hosted by Compass; any other context throws
			// InvalidCastException.
			this.compass = (Compass)context;
			this.me.Latitude = 51.389617;
			this.me.Longitude = 4.591398;
			this.me.Name = "Me";
			this.mPaint.AntiAlias = true;
			this.mRadar = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.arrows3);
			this.dBlip = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.marker3);
			// Label size grows with density: at density 2 it is 300 by 150 px, giving centre
			// offsets of 150 and 75.
			int width = (int)(200f + 50f * this.Resources.DisplayMetrics.Density);
			this.dLabel = Bitmap.CreateScaledBitmap(
					BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.label2),
					width,
					width / 2,
					true);
			this.blipCentreX = this.dBlip.Width / 2;
			this.blipCentreY = this.dBlip.Height / 2;
			this.labelCentreX = this.dLabel.Width / 2;
			this.labelCentreY = this.dLabel.Height / 2;
		}

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
			base.OnSizeChanged(w, h, oldw, oldh);
			Log.Debug("onSizeChanged", "in here w=" + w + " h=" + h);

			// Used to place labels; both stay zero until the first layout.
			this.screenWidth = w;
			this.screenHeight = h;
		}

		protected override void OnDraw(Canvas canvas)
		{
			//draw the radar image in the bottom centre
			var radarX = (canvas.Width / 2) - (this.mRadar.Width / 2);
			var radarY = canvas.Height - this.mRadar.Height;
			canvas.DrawBitmap(this.mRadar, radarX, radarY, this.mPaint);

			var radarCentreX = (this.mRadar.Width / 2) + radarX;
			var radarCentreY = (this.mRadar.Height / 2) + radarY;
			var points = this.getPoints();

			// Runs from the last point to the first, so index 0, the nearest, is drawn last and
			// sits on top; each point has its own try, so a failure is logged and the rest still
			// draw.
			for(int i = points.Count - 1; i > -1; i--)
			{
				try
				{
					var point = points[i];
					var ptDistanceFromLoc = this.distInMetres(this.me, point);
					// Metres are used directly as pixels and capped at 0.35 of the radar width: on
					// a 400 px radar, a target 90 m away sits 90 px from the centre, and anything
					// beyond 140 m sits at 140 px.
					if(ptDistanceFromLoc > this.mRadar.Width / 2 - this.mRadar.Width * 0.15)
						ptDistanceFromLoc = this.mRadar.Width / 2 - this.mRadar.Width * 0.15;
					var pointBearing = bearing(this.me.Latitude, this.me.Longitude, point.Latitude, point.Longitude) - this.offset;

					// Wraps negatives into 0 to 360: a bearing of 10 with an offset of 30 gives
					// -20, then 340.
					if(pointBearing < 0)
						pointBearing = (pointBearing + 360) % 360;

					double x = System.Math.Sin(Java.Lang.Math.ToRadians(pointBearing)) * (ptDistanceFromLoc);
					// y is the size of cos(bearing) times distance; the sign flip below makes it
					// negative in the lower half, and because canvas y grows downward the blip is
					// drawn at radarCentreY minus y.
					double y = System.Math.Sqrt(System.Math.Pow(ptDistanceFromLoc, 2) - System.Math.Pow(x, 2));

					if(pointBearing > 90 && pointBearing < 270)
						y *= -1;

					// One screen width spans 90 degrees of bearing.
					var angleAIS = pointBearing * (this.screenWidth / 90);
					// Shifts the bitmap so its centre, rather than its top-left corner, lands on
					// the point.
					x -= this.blipCentreX;
					y += this.blipCentreY;
					canvas.DrawBitmap(this.dBlip, radarCentreX + (int)x, radarCentreY - (int)y, this.mPaint);
					x = angleAIS - this.labelCentreX;

					//the text label
					if(pointBearing <= 45)
					{
						point.X = (int)(this.screenWidth / 2 + x);
					}
					else if(pointBearing >= 315)
					{
						point.X = (int)(this.screenWidth / 2 - (this.screenWidth * 4 - x));
					}
					else
					{
						point.X = (int)(this.screenWidth * 9);
					}

					// GetClosestPoint tests taps against the X and Y written here, so hit-testing
					// uses the positions from the last draw.
					point.Y = ((int)this.screenHeight) / 2 - this.labelCentreY;
					canvas.DrawBitmap(this.dLabel, point.X - this.labelCentreX, point.Y, this.mPaint);
					this.mPaint.Color = Color.White;
					this.mPaint.TextSize = (int)(28f + 2f * this.Resources.DisplayMetrics.Density);
					canvas.DrawText(point.MMSI, point.X - this.labelCentreX + 15, point.Y + 32 + (2f * this.Resources.DisplayMetrics.Density), this.mPaint);
					this.mPaint.Color = Color.ParseColor("#B3B3B3");
					this.mPaint.TextSize = (int)(25f + 2f * this.Resources.DisplayMetrics.Density);
					canvas.DrawText(point.Name ?? "", point.X - this.labelCentreX + 15, point.Y + 64 + (2f * this.Resources.DisplayMetrics.Density), this.mPaint);
					this.mPaint.Color = Color.ParseColor("#94945A");
					this.mPaint.SetTypeface(Typeface.DefaultBold);
					canvas.DrawText(point.straightDistanceFromLocation.ToString() + " Km", point.X - this.labelCentreX + 20, point.Y + (this.dLabel.Height - 15), this.mPaint);
				}
				catch(System.Exception ex)
				{
					Log.Error("DrawSurfaceView", ex.ToString());
				}
			}
		}

		public void setOffset(float offset)
		{
			this.offset = offset;
		}

		public void setMyLocation(double latitude, double longitude)
		{
			this.me.Latitude = latitude;
			this.me.Longitude = longitude;
		}

		protected double distInMetres(AisShipDetail me, AisShipDetail target)
		{
			// Haversine distance on a sphere of radius 6371 km, returned in metres.
			double radiusEarthKilo = 6371;
			double deltaLatitude = Java.Lang.Math.ToRadians(target.Latitude - me.Latitude);
			double deltaLongitude = Java.Lang.Math.ToRadians(target.Longitude - me.Longitude);
			double sinHalfDeltaLatitude = System.Math.Sin(deltaLatitude / 2);
			double sinHalfDeltaLongitude = System.Math.Sin(deltaLongitude / 2);
			double haversine = System.Math.Pow(sinHalfDeltaLatitude, 2) + System.Math.Pow(sinHalfDeltaLongitude, 2)
											 * System.Math.Cos(Java.Lang.Math.ToRadians(me.Latitude))
											 * System.Math.Cos(Java.Lang.Math.ToRadians(target.Latitude));
			double centralAngle = 2 * System.Math.Atan2(System.Math.Sqrt(haversine), System.Math.Sqrt(1 - haversine));
			return radiusEarthKilo * centralAngle * 1000;
		}

		protected static double bearing(double lat1, double lon1, double lat2, double lon2)
		{
			double longDiff = Java.Lang.Math.ToRadians(lon2 - lon1);
			double lat1r = Java.Lang.Math.ToRadians(lat1);
			double lat2r = Java.Lang.Math.ToRadians(lat2);
			double y = System.Math.Sin(longDiff) * System.Math.Cos(lat2r);
			double x = System.Math.Cos(lat1r) * System.Math.Sin(lat2r) - System.Math.Sin(lat1r) * System.Math.Cos(lat2r)
											 * System.Math.Cos(longDiff);
			// Initial great-circle bearing, shifted by 360 and taken modulo 360 so it lies in 0 to
			// 360; a target due north gives 0.
			return (Java.Lang.Math.ToDegrees(System.Math.Atan2(y, x)) + 360) % 360;
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			// Only the down action of a gesture is tested; every other action returns false.
			bool bResult = (e.Action & MotionEventActions.Mask) == MotionEventActions.Down;

			return bResult && this.GetClosestPoint(e.GetX(), e.GetY());
		}

		public bool GetClosestPoint(float x1, float y1)
		{
			double closestDistance = 0;
			int closestIndex = -1;

			for(int i = 0; i < this.getPoints().Count; i++)
			{
				double distX = System.Math.Pow(x1 - this.getPoints()[i].X, 2);
				double distY = System.Math.Pow(y1 - this.getPoints()[i].Y, 2);
				double distance = distX + distY;

				// Picks the nearest point by squared pixel distance to the stored label positions;
				// on a tie the earlier index is kept.
				if(closestIndex == -1 || closestDistance > distance)
				{
					closestDistance = distance;
					closestIndex = i;
				}
			}

			// The nearest point must also lie within 150 px horizontally and 75 px vertically of
			// its stored position; an empty list leaves closestIndex at -1, so the method returns
			// false.
			if(closestIndex != -1
			   && x1<this.getPoints()[closestIndex].X + 150
							 && x1> this.getPoints()[closestIndex].X - 150
							 && y1<this.getPoints()[closestIndex].Y + 75
							 && y1> this.getPoints()[closestIndex].Y - 75)
			{
				this.compass.ShowDetails(closestIndex);

				return true;
			}

			return false;
		}

		public void setPoints(List<AisShipDetail> points)
		{
			// Stores the reference, not a copy; Compass passes the same list to DataHolder.
			props = points;
		}

		public List<AisShipDetail> getPoints()
		{
			return props;
		}
	}
}
