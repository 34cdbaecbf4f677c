/*
 * A single-member enum whose only value, OK, is 0.
 */
namespace FMRTE_MacOS
{
    public enum MessageBoxButton
    {
        OK
    }
}
