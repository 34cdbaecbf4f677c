/*
 * Wage periods valued 0 to 2, with Weekly the default.
 */
namespace ZalsaTia.Settings
{
    public enum EnumWages
    {
        Weekly,
        Monthly,
        Yearly
    }
}
