/// <summary>
/// Seven byte fields with fixed initial values; InitLayout has an empty body, so the fields keep
/// these values.
/// </summary>
sealed class StructOffsets {
  public StructOffsets() {
  }
  internal static byte Field20 = 20;
  internal static byte Field24 = 24;
  internal static byte Field32 = 32;
  internal static byte Field36 = 36;
  internal static byte Field44 = 44;
  internal static byte Field48 = 48;
  internal static byte Field68 = 68;
  internal static void InitLayout() {
  }
}
