/*
 * Two kit parts: Shirt is 0, also the default, and Text is 1.
 */
namespace ZalsaTia.GameObjects
{
    public enum KitTypes
    {
        Shirt,
        Text
    }
}
