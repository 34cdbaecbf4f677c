/*
 * Declares no members, so its default value, 0, has no name.
 */
namespace ZalsaTia.GameObjects
{
    public enum AffiliationType
    {
    }
}
