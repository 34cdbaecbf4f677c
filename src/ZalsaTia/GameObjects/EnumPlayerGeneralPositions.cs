/*
 * Twelve general position codes, valued 0 to 11 in declared order.
 */
namespace ZalsaTia.GameObjects
{
    public enum EnumPlayerGeneralPositions
    {
        GK,
        SW,
        CB,
        FB,
        WB,
        DM,
        M,
        AM,
        WG,
        FS,
        TS,
        WM
    }
}
