/*
 * No named values are declared; only casts or the default 0 give one.
 */
namespace ZalsaTia.GameObjects
{
    public enum Seriousness
    {
    }
}
