/// <summary>
/// The field initializers hold only until InitializeSlots runs. That method replaces all 25 values
/// and is called while DefaultOffsets is built.
/// </summary>
internal sealed class SlotIndexTable
{
    internal static byte SlotIndex01 = 34;
    internal static byte SlotIndex02 = 33;
    internal static byte SlotIndex03 = 39;
    internal static byte SlotIndex04 = 30;
    internal static byte SlotIndex05 = 31;
    internal static byte SlotIndex06 = 36;
    internal static byte SlotIndex07 = 28;
    internal static byte SlotIndex08 = 38;
    internal static byte SlotIndex09 = 32;
    internal static byte SlotIndex10 = 50;
    internal static byte SlotIndex11 = 48;
    internal static byte SlotIndex12 = 47;
    internal static byte SlotIndex13 = 49;
    internal static byte SlotIndex14 = 41;
    internal static byte SlotIndex15 = 40;
    internal static byte SlotIndex16 = 43;
    internal static byte SlotIndex17 = 42;
    internal static byte SlotIndex18 = 45;
    internal static byte SlotIndex19 = 44;
    internal static byte SlotIndex20 = 46;
    internal static byte SlotIndex21 = 51;
    internal static byte SlotIndex22 = 52;
    internal static byte SlotIndex23 = 37;
    internal static byte SlotIndex24 = 29;
    internal static byte SlotIndex25 = 35;

    /// <summary>
    /// Every field is overwritten. Several indexes end up sharing a value, for example SlotIndex07
    /// and SlotIndex08 are both 32.
    /// </summary>
    internal static void InitializeSlots()
    {
        SlotIndex07 = 32;
        SlotIndex24 = 33;
        SlotIndex04 = 34;
        SlotIndex05 = 25;
        SlotIndex09 = 26;
        SlotIndex02 = 27;
        SlotIndex01 = 28;
        SlotIndex25 = 29;
        SlotIndex06 = 30;
        SlotIndex23 = 31;
        SlotIndex08 = 32;
        SlotIndex03 = 33;
        SlotIndex15 = 34;
        SlotIndex14 = 35;
        SlotIndex17 = 36;
        SlotIndex16 = 37;
        SlotIndex19 = 38;
        SlotIndex18 = 39;
        SlotIndex20 = 40;
        SlotIndex12 = 41;
        SlotIndex11 = 42;
        SlotIndex13 = 43;
        SlotIndex10 = 44;
        SlotIndex21 = 45;
        SlotIndex22 = 46;
    }
}
