/*
 * No named values are declared; values arise only from casts or the default 0.
 */
namespace ZalsaTia.GameObjects
{
    public enum MediaTypes
    {
    }
}
