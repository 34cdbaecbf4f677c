/*
 * Clay is its only value and, being 0, also the default.
 */
namespace ZalsaTia.GameObjects
{
    public enum PitchType
    {
        Clay
    }
}
