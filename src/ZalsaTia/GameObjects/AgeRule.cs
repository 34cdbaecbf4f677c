/*
 * An empty enum; casts and default are the only way to get values.
 */
namespace ZalsaTia.GameObjects
{
    public enum AgeRule
    {
    }
}
