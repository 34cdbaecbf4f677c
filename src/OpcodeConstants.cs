/// <summary>
/// Byte fields Code0 and Code2 through Code18, each set to the number in its name; there is no
/// Code1. NoOpA and NoOpB have empty bodies.
/// </summary>
sealed class OpcodeConstants {
  public OpcodeConstants() {
  }

  internal static byte Code0 = 0;
  internal static byte Code2 = 2;
  internal static byte Code3 = 3;
  internal static byte Code4 = 4;
  internal static byte Code5 = 5;
  internal static byte Code6 = 6;
  internal static byte Code7 = 7;
  internal static byte Code8 = 8;
  internal static byte Code9 = 9;
  internal static byte Code10 = 10;
  internal static byte Code11 = 11;
  internal static byte Code12 = 12;
  internal static byte Code13 = 13;
  internal static byte Code14 = 14;
  internal static byte Code15 = 15;
  internal static byte Code16 = 16;
  internal static byte Code17 = 17;
  internal static byte Code18 = 18;
  internal static void NoOpA() {
  }

  internal static void NoOpB() {
  }
}
