/*
 * Five swap error values, numbered 0 to 4 in declaration order.
 */
namespace FMRTE_Core.Managers
{
    public enum SwapErrorType
    {
        CantSwapNationalTeam,
        CantSwapPlayer,
        gamersCanOnlyBeManagers,
        onlyManagersCanBeNationalManagers,
        sameJobError
    }
}
