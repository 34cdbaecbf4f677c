/// <summary>
/// Holds eight byte fields, each named for the number InitOffsets assigns to it; until InitOffsets
/// runs, they keep the default zero.
/// </summary>
sealed class FieldOffsets2 {
  internal static byte Offset36;
  internal static byte Offset40;
  internal static byte Offset44;
  internal static byte Offset48;
  internal static byte Offset52;
  internal static byte Offset56;
  internal static byte Offset60;
  internal static byte Offset64;
  public FieldOffsets2() {
  }

  internal static void InitOffsets() {
    Offset36 = 36;
    Offset40 = 40;
    Offset44 = 44;
    Offset48 = 48;
    Offset52 = 52;
    Offset56 = 56;
    Offset60 = 60;
    Offset64 = 64;
  }
}
