/*
 * Declares no members; only casts or default produce its values.
 */
namespace ZalsaTia.GameObjects
{
    public enum CountryDevelopment
    {
    }
}
