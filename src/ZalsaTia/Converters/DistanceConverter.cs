/*
 * Converts distances between yards, which the game uses, and meters when the Meters setting is
 * chosen. Otherwise values pass through unchanged.
 */
using System;

namespace ZalsaTia.Converters
{
    class DistanceConverter
    {
        public static double OneYardEqlMeters = 0.9144;
        public static int yardsToMeters(byte pound)
        {
            double meter = (pound * OneYardEqlMeters);
            // For example, 100 yards is 91.44 meters, which rounds to 91.
            return (int)Math.Round(meter);
        }
        internal static int metersToYards(int euro)
        {
            double dolar = euro / OneYardEqlMeters;
            return (int)Math.Round(dolar);
        }

        public static int ConvertToUsedDistance(byte val)
        {
            if (AppPaths.Settings.Distance == ZalsaTia.Settings.EnumDistance.Meters)
            {
                return yardsToMeters(val);
            }
            return val;
        }
        /// <summary>
        /// The byte parameter limits input to 0–255 meters.
        /// </summary>
        public static int ConvertToGameDistance(byte val)
        {
            if (AppPaths.Settings.Distance == ZalsaTia.Settings.EnumDistance.Meters)
            {
                // For example, 100 meters is 109.36 yards, which rounds to 109.
                return metersToYards(val);
            }
            return val;
        }
    }
}
