/*
 * Four values, numbered 0 to 3, each with aliases; NotContracted equals club (1) and National
 * equals all (3).
 */
namespace ZalsaTia.GameObjects
{
    public enum ContractKind
    {
        none,
        Def = none,
        club,
        Club = club,
        NotContracted = club,
        nt,
        Nation = nt,
        Main = nt,
        all,
        All = all,
        National = all
    }
}
