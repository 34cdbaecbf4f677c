/*
 * Converts attribute values between the stored scale and the displayed scale by dividing or
 * multiplying by the configured AttributesMultiplier.
 */
using System;

namespace ZalsaTia.Converters
{
    class AttributesConverter
    {
        public static sbyte getGameUsedAttributeValue(sbyte value)
        {
            sbyte convertedValue = (sbyte)Math.Round((double)value/AppPaths.Settings.AttributesMultiplier);

            // A rounded result of zero or below is shown as 1.
            if (convertedValue > 0)
                return convertedValue;
            else
                return 1;
        }
        public static sbyte setToGameAttributeValue(sbyte value)
        {
            return (sbyte)(value * AppPaths.Settings.AttributesMultiplier);
        }
    }
}
