/*
 * Flag bits that combine, e.g. 5 is IsCovered plus UndersoilHeating.
 */
namespace ZalsaTia.GameObjects
{
    [System.Flags]
    public enum StadiumExtras
    {
        IsCovered = 1,
        RetractableRoof = 2,
        UndersoilHeating = 4
    }
}
