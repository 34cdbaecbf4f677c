/*
 * Sixteen position codes valued 0 to 15, with GK at 0 and TS at 15.
 */
namespace ZalsaTia.GameObjects
{
    public enum EnumPlayerPositions
    {
        GK,
        SW,
        DL,
        DC,
        DR,
        WBL,
        WBR,
        DMC,
        ML,
        MC,
        MR,
        AML,
        AMC,
        AMR,
        FS,
        TS
    }
}
