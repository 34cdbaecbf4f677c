/*
 * Has no named values; a value comes only from a cast or from 0.
 */
namespace ZalsaTia.GameObjects
{
    public enum StadiumState
    {
    }
}
