/*
 * Declares no members, so any class can implement it without adding code.
 */
namespace galmeTo
{
    interface ILicenseListener
    {
    }
}
