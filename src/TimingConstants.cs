/// <summary>
/// Seven byte slots with starting values; SetAlternateSlots changes all of them except Slot0 and
/// Slot6, and InitializeDefaults has an empty body and restores nothing.
/// </summary>
sealed class TimingConstants {
  public TimingConstants() {
  }

  internal static byte Slot0 = 20;
  internal static byte Slot1 = 28;
  internal static byte Slot2 = 32;
  internal static byte Slot3 = 52;
  internal static byte Slot4 = 72;
  internal static byte Slot5 = 92;
  internal static byte Slot6 = 120;

  internal static void InitializeDefaults() {
  }

  internal static void SetAlternateSlots() {
    Slot0 = 20;
    Slot1 = 32;
    Slot2 = 36;
    Slot3 = 56;
    Slot4 = 76;
    Slot5 = 96;
    Slot6 = 120;
  }
}
