/*
 * Meters is the only value and, at 0, the default.
 */
namespace ZalsaTia.Settings
{
    public enum EnumDistance
    {
        Meters
    }
}
