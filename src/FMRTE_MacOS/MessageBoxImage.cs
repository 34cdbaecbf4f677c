/*
 * A single-member enum whose only value, Error, is 0.
 */
namespace FMRTE_MacOS
{
    public enum MessageBoxImage
    {
        Error
    }
}
