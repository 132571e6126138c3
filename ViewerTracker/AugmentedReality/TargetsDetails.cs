/*
 * Shows the details of one AIS target in a full-screen view. OnCreate reads the "pointId" int
 * extra from the launching intent and uses it as an index into the list from
 * DataHolder.getInstance().getData(). It then copies the fields of that AisShipDetail into
 * TextViews, writing "N/A" where a field fails its check. The display helpers turn raw doubles
 * into text: coordinates as degrees, minutes and seconds with a hemisphere letter, angles with a
 * degree sign, and speeds rounded to two decimals with km/h.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails;

namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
    [Activity(Label = "TargetsDetails")]
    public class TargetsDetails : Activity
    {
        /// <summary>
        /// Index of the shown target in the shared list; -1 means no "pointId" extra arrived, and
        /// then every view keeps its layout text.
        /// </summary>
        private int pointNr = -1;
        TextView targetMMSI;
        TextView targetName;
        TextView targetCallSign;
        TextView targetImo;
        TextView targetEni;
        TextView targetDimensions;
        TextView targetM5Type;
        TextView targetM810Type;
        TextView targetMaxSpeed;
        TextView targetClass;
        TextView targetLatitude;
        TextView targetLongitude;
        TextView targetHeading;
        TextView targetSog;
        TextView targetCog;
        TextView targetRot;
        TextView targetBlueSign;
        TextView targetPersonnel;
        TextView targetPassengers;
        TextView targetCrew;
        TextView targetDestination;
        TextView targetDraught;
        TextView targetEta;
        TextView targetHazardousCargo;
        TextView targetAVGSpeed;

        AisShipDetail pointDetails;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Create your application here
            base.OnCreate(savedInstanceState);
            // RequestWindowFeature must come before SetContentView, because Android rejects window
            // features once content is set.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.tgt_details);

            // These lookups rely on SetContentView having loaded tgt_details; an id missing from
            // that layout yields null.
            targetMMSI = FindViewById<TextView>(Resource.Id.TargetMMSI);
            targetName = FindViewById<TextView>(Resource.Id.TargetName);
            targetImo = FindViewById<TextView>(Resource.Id.TargetIMO);
            targetEni = FindViewById<TextView>(Resource.Id.TargetENI);
            targetDimensions = FindViewById<TextView>(Resource.Id.TargetDimensions);
            targetM5Type = FindViewById<TextView>(Resource.Id.TargetShipType);
            targetM810Type = FindViewById<TextView>(Resource.Id.TargetCargoType);
            targetMaxSpeed = FindViewById<TextView>(Resource.Id.TargetMaxSpeed);
            targetClass = FindViewById<TextView>(Resource.Id.TargetClass);
            targetLatitude = FindViewById<TextView>(Resource.Id.TargetLatitude);
            targetLongitude = FindViewById<TextView>(Resource.Id.TargetLongitude);
            targetHeading = FindViewById<TextView>(Resource.Id.TargetHeading);
            targetSog = FindViewById<TextView>(Resource.Id.TargetSOG);
            targetCog = FindViewById<TextView>(Resource.Id.TargetCOG);
            targetRot = FindViewById<TextView>(Resource.Id.TargetROT);
            targetBlueSign = FindViewById<TextView>(Resource.Id.TargetBlueSign);
            targetPersonnel = FindViewById<TextView>(Resource.Id.TargetPersonnel);
            targetPassengers = FindViewById<TextView>(Resource.Id.TargetPassengers);
            targetCrew = FindViewById<TextView>(Resource.Id.TargetCrew);
            targetDestination = FindViewById<TextView>(Resource.Id.TargetDestination);
            targetDraught = FindViewById<TextView>(Resource.Id.TargetDraught);
            targetEta = FindViewById<TextView>(Resource.Id.TargetETA);
            targetHazardousCargo = FindViewById<TextView>(Resource.Id.TargetPollCategory);
            targetAVGSpeed = FindViewById<TextView>(Resource.Id.TargetAvgSpeed);

            // A missing extra gives the default -1, which skips all the filling below.
            pointNr = Intent.GetIntExtra("pointId", -1);
            if (pointNr > -1)
            {
                // pointNr must lie within the list's current range; it is the row position
                // TargetsList sent, so the list must keep its order in between.
                pointDetails = DataHolder.getInstance().getData()[pointNr];

                targetMMSI.Text = pointDetails.MMSI;

                if (pointDetails.Name != null)
                {
                    targetName.Text = pointDetails.Name;
                }
                else { targetName.Text = "N/A"; }

                // An IMO number is shown only if it has more than six characters, so "1234567"
                // appears while "12345" or null gives N/A.
                if ((pointDetails.ImoNumber != null) && (pointDetails.ImoNumber.Length > 6))
                {
                    targetImo.Text = pointDetails.ImoNumber;
                }
                else { targetImo.Text = "N/A"; }

                if ((pointDetails.UEVIN != null) && (pointDetails.UEVIN != ""))
                {
                    targetEni.Text = pointDetails.UEVIN;
                }
                else { targetEni.Text = "N/A"; }

                if ((pointDetails.Dimensions != null) && (pointDetails.Dimensions != ""))
                {
                    targetDimensions.Text = pointDetails.Dimensions + " m";
                }
                else { targetDimensions.Text = "N/A"; }

                // Only a positive ship type is shown; 0, the int default when nothing was set,
                // gives N/A.
                if ((pointDetails.M5_Type.ToString() != "") && (pointDetails.M5_Type > 0))
                {
                    targetM5Type.Text = pointDetails.M5_Type.ToString();
                }
                else { targetM5Type.Text = "N/A"; }

                // Here only -1 means missing, so a cargo type of 0 is shown as "0".
                if ((pointDetails.M810_Type.ToString() != null) && (pointDetails.M810_Type != -1))
                {
                    targetM810Type.Text = pointDetails.M810_Type.ToString();
                }
                else { targetM810Type.Text = "N/A"; }

                if (pointDetails.MaxSpeed.ToString() != null)
                {
                    targetMaxSpeed.Text = displayKmH(pointDetails.MaxSpeed);
                }
                else { targetMaxSpeed.Text = "N/A"; }

                // An enum value other than ClassA or ClassB, possible through a cast from int,
                // falls to N/A.
                switch (pointDetails.Transponder)
                {
                    case TransponderType.ClassA:
                        targetClass.Text = "A";
                        break;
                    case TransponderType.ClassB:
                        targetClass.Text = "B";
                        break;
                    default:
                        targetClass.Text = "N/A";
                        break;
                }


                targetLatitude.Text = displayLatitude(pointDetails.Latitude);
                targetLongitude.Text = displayLongitude(pointDetails.Longitude);
                // Heading, COG and ROT all pass through displayDegrees, so each gets the degree
                // sign and an exact 360 shows as 0.
                targetHeading.Text = displayDegrees(pointDetails.TrueHeading);
                targetSog.Text = displayKmH(pointDetails.SOG);
                targetCog.Text = displayDegrees(pointDetails.COG);
                targetRot.Text = displayDegrees(pointDetails.ROT);
                // For blue sign, personnel, passengers, crew and hazardous cargo a value of 0
                // counts as missing, so a real zero also shows N/A.
                if (pointDetails.BlueSign != 0)
                {
                    targetBlueSign.Text = pointDetails.BlueSign.ToString();
                }
                else { targetBlueSign.Text = "N/A"; }

                if (pointDetails.M655_ShipboardPersonnel != 0)
                {
                    targetPersonnel.Text = pointDetails.M655_ShipboardPersonnel.ToString();
                }
                else { targetPersonnel.Text = "N/A"; }

                if (pointDetails.M655_Passengers != 0)
                {
                    targetPassengers.Text = pointDetails.M655_Passengers.ToString();
                }
                else { targetPassengers.Text = "N/A"; }

                if (pointDetails.Crew != 0)
                {
                    targetCrew.Text = pointDetails.Crew.ToString();
                }
                else { targetCrew.Text = "N/A"; }

                // Only an empty string gives N/A here; a null destination passes the check and is
                // assigned as is.
                if (pointDetails.Destination != "")
                {
                    targetDestination.Text = pointDetails.Destination;
                }
                else { targetDestination.Text = "N/A"; }

                // Draught is printed as the raw number without a unit; 0 means missing.
                if (pointDetails.M5_Draught != 0)
                {
                    targetDraught.Text = pointDetails.M5_Draught.ToString();
                }
                else { targetDraught.Text = "N/A"; }

                // ETA is formatted even when never set: a default DateTime comes out as 01/01/0001
                // 00:00 where the culture's date separator is "/", since "/" in the format takes
                // that separator.
                targetEta.Text = pointDetails.ETA.ToString("dd/MM/yyyy HH:mm");


                if (pointDetails.HazardousCargo != 0)
                {
                    targetHazardousCargo.Text = pointDetails.HazardousCargo.ToString();
                }
                else { targetHazardousCargo.Text = "N/A"; }

                targetAVGSpeed.Text = displayKmH(pointDetails.AvgSpeed);

              }
        }

        /// <summary>
        /// Splits the absolute value into whole degrees, whole minutes and seconds rounded to
        /// hundredths; the sign picks only the letter, and 0 counts as N. Example: -33.8568 gives
        /// degrees 33, fraction 0.8568, minutes 51 (from 51.408), seconds (0.8568 - 0.85) * 3600 =
        /// 24.48, so "33° 51' 24.48" S".
        /// </summary>
        public string displayLatitude(double input)
        {
            int degrees = (int)Math.Abs(input);
            double fraction = Math.Abs(input) - degrees;
            double minutes = (int)(fraction * 60);
            // Multiplying by 100, rounding and dividing by 100 keeps two decimals; Math.Round
            // sends midpoints to the even digit by default.
            double seconds = Math.Round(((fraction - (minutes / 60)) * 3600) * 100) / 100;
            string hemisphere;

            if (input >= 0)
            {
                hemisphere = "N";
            }
            else
            {
                hemisphere = "S";
            }

            return degrees.ToString() + "\u00B0 " + minutes.ToString() + "\u0027 " + seconds.ToString() + "\u0022 " + hemisphere;
        }

        /// <summary>
        /// Same arithmetic as displayLatitude, with E or W. Example: 151.2093 gives 151 degrees,
        /// minutes 12 (from 12.558), seconds 0.0093 * 3600 = 33.48, so "151° 12' 33.48" E".
        /// </summary>
        public string displayLongitude(double input)
        {
            int degrees = (int)Math.Abs(input);
            double fraction = Math.Abs(input) - degrees;
            double minutes = (int)(fraction * 60);
            double seconds = Math.Round(((fraction - (minutes / 60)) * 3600) * 100) / 100;
            string hemisphere;
            if (input >= 0)
            {
                hemisphere = "E";
            }
            else
            {
                hemisphere = "W";
            }

            return degrees.ToString() + "\u00B0 " + minutes.ToString() + "\u0027 " + seconds.ToString() + "\u0022 " + hemisphere;
        }

        /// <summary>
        /// An exact 360 becomes 0, so a full turn reads as north; other values print unrounded,
        /// e.g. 359.5 gives "359.5 °".
        /// </summary>
        public string displayDegrees(double input)
        {
            if (input == 360) { input = 0; }

            return input.ToString() + " \u00B0";
        }

        /// <summary>
        /// Exactly -1 marks an unavailable speed and yields N/A. Any other value, negatives
        /// included, is rounded to two decimals and suffixed with km/h without conversion, e.g.
        /// 12.3456 gives "12.35 km/h".
        /// </summary>
        public string displayKmH(double input)
        {
            if (input == -1)
            {
                return "N/A";
            }
            else
            {
                return (Math.Round(input * 100) / 100).ToString() + " km/h";
            }
        }

    }
}
