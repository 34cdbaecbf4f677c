/*
 * Five contract types, numbered 0 to 4 in declaration order.
 */
namespace ZalsaTia.GameObjects
{
    public enum ContractType
    {
        FirstTeamRegular,
        HomeGrown,
        NonContract,
        NonContractAway,
        Reserve
    }
}
