/*
 * An enum with no members; its default, 0, has no name.
 */
namespace ZalsaTia.GameObjects
{
    public enum Cause
    {
    }
}
