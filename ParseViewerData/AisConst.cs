namespace Teldanor.Ecdis.Primitives
{
    /// <summary>
    /// The ranges of the values that AIS carries. The "not available" values are caught by the callers.
    /// </summary>
    public static class AisConst
    {
        /// <summary>Heading in degrees: 0 to 359.</summary>
        public static bool ValidHeading(double value)
        {
            // Both ends are inclusive, so 359.5 is out of range; the not-available 511 also fails
            // here, which is why ToHeadingString tests it first.
            return value >= 0 && value <= 359;
        }

        /// <summary>Course over ground in degrees: 0 up to 360.</summary>
        public static bool ValidCOG(double value)
        {
            return value >= 0 && value < 360;
        }

        /// <summary>Speed over ground: 0 up to 102.3.</summary>
        public static bool ValidSOG(double value)
        {
            // The upper bound is exclusive, so 102.3 itself fails; ToSogString tests for it before
            // calling this.
            return value >= 0 && value < 102.3;
        }

        /// <summary>Rate of turn in degrees a minute: -708 to 708.</summary>
        public static bool ValidROT(double value)
        {
            return value >= -708 && value <= 708;
        }
    }
}
