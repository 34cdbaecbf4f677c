/*
 * Two states, numbered 0 and 1; the first, 0, is the default value.
 */
namespace ZalsaTia.GameObjects
{
    public enum CustomKitsStatus
    {
        DisabledByFMRTE,
        UntouchedByFMRTE
    }
}
