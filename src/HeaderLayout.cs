/// <summary>
/// Five byte fields with fixed initial values; InitHeader has an empty body and changes none of
/// them.
/// </summary>
sealed class HeaderLayout {
  public HeaderLayout() {
  }
  internal static byte Header20 = 20;
  internal static byte Header32 = 32;
  internal static byte Header56 = 56;
  internal static byte Header48 = 48;
  internal static byte Header52 = 52;
  internal static void InitHeader() {
  }
}
