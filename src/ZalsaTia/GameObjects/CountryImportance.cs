/*
 * An empty enum; its only reachable values come from casts or default.
 */
namespace ZalsaTia.GameObjects
{
    public enum CountryImportance
    {
    }
}
