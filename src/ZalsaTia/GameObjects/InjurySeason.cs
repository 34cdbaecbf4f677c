/*
 * Declares no named values; values come only from casts or the default 0.
 */
namespace ZalsaTia.GameObjects
{
    public enum InjurySeason
    {
    }
}
