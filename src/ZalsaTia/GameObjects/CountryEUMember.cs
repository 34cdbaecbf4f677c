/*
 * No is 0 and Yes is 1, so the default value is No.
 */
namespace ZalsaTia.GameObjects
{
    public enum CountryEUMember
    {
        No,
        Yes
    }
}
