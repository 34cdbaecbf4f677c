/*
 * Has no named values; only casts or the default 0 give a value.
 */
namespace ZalsaTia.GameObjects
{
    public enum MediaScope
    {
    }
}
