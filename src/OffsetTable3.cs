/*
 * Keeps 58 byte-sized static slots whose field initializers give one set of values and whose
 * LoadSlotValues replaces them with another. LoadSlotValues assigns only constants, so calling it
 * again gives the same result, and it leaves Slot07, Slot08 and Slot09 untouched. Comparing the
 * two sets, each slot whose initial value is 28 or more ends exactly 4 higher, and slots with
 * values 0 to 9 keep them.
 */
#region Global usings
#endregion

#nullable disable
internal sealed class OffsetTable3
{
  internal static byte Slot00 = 0;

  internal static byte Slot01 = 1;

  internal static byte Slot02 = 2;

  internal static byte Slot03 = 3;

  internal static byte Slot04 = 4;

  internal static byte Slot05 = 5;

  internal static byte Slot06 = 6;

  internal static byte Slot07 = 7;

  internal static byte Slot08 = 8;

  internal static byte Slot09 = 9;

  /// <summary>
  /// From here the initial values are no longer in slot order, and some slots share a value, such
  /// as Slot26 and Slot27 both starting at 35.
  /// </summary>
  internal static byte Slot10 = 30;

  internal static byte Slot11 = 28;

  internal static byte Slot12 = 29;

  internal static byte Slot13 = 42;

  internal static byte Slot14 = 32;

  internal static byte Slot15 = 33;

  internal static byte Slot16 = 39;

  internal static byte Slot17 = 62;

  internal static byte Slot18 = 63;

  internal static byte Slot19 = 64;

  internal static byte Slot20 = 55;

  internal static byte Slot21 = 65;

  internal static byte Slot22 = 54;

  internal static byte Slot23 = 67;

  internal static byte Slot24 = 66;

  internal static byte Slot25 = 34;

  internal static byte Slot26 = 35;

  internal static byte Slot27 = 35;

  internal static byte Slot28 = 36;

  internal static byte Slot29 = 37;

  internal static byte Slot30 = 38;

  internal static byte Slot31 = 47;

  internal static byte Slot32 = 41;

  internal static byte Slot33 = 31;

  internal static byte Slot34 = 48;

  internal static byte Slot35 = 49;

  internal static byte Slot36 = 33;

  internal static byte Slot37 = 50;

  internal static byte Slot38 = 34;

  internal static byte Slot39 = 56;

  internal static byte Slot40 = 57;

  internal static byte Slot41 = 32;

  internal static byte Slot42 = 58;

  internal static byte Slot43 = 43;

  internal static byte Slot44 = 59;

  internal static byte Slot45 = 36;

  internal static byte Slot46 = 37;

  internal static byte Slot47 = 60;

  internal static byte Slot48 = 38;

  internal static byte Slot49 = 39;

  internal static byte Slot50 = 44;

  internal static byte Slot51 = 51;

  internal static byte Slot52 = 61;

  internal static byte Slot53 = 52;

  internal static byte Slot54 = 45;

  internal static byte Slot55 = 46;

  internal static byte Slot56 = 53;

  internal static byte Slot57 = 40;

  /// <summary>
  /// Slots that share a value in the initializers still share one afterwards, for example Slot14
  /// and Slot41 move together from 32 to 36, so keep such pairs in step when editing either set.
  /// </summary>
  internal static void LoadSlotValues()
  {
    // The first seven assignments restate the initial values.
    OffsetTable3.Slot00 = 0;
    OffsetTable3.Slot01 = 1;
    OffsetTable3.Slot02 = 2;
    OffsetTable3.Slot03 = 3;
    OffsetTable3.Slot04 = 4;
    OffsetTable3.Slot05 = 5;
    OffsetTable3.Slot06 = 6;
    OffsetTable3.Slot11 = 32;
    OffsetTable3.Slot12 = 33;
    // Slot10 goes from 30 to 34, the same +4 shift every later assignment applies.
    OffsetTable3.Slot10 = 34;
    OffsetTable3.Slot33 = 35;
    OffsetTable3.Slot14 = 36;
    OffsetTable3.Slot41 = 36;
    OffsetTable3.Slot15 = 37;
    OffsetTable3.Slot36 = 37;
    OffsetTable3.Slot25 = 38;
    OffsetTable3.Slot38 = 38;
    OffsetTable3.Slot26 = 39;
    OffsetTable3.Slot27 = 39;
    OffsetTable3.Slot28 = 40;
    OffsetTable3.Slot45 = 40;
    OffsetTable3.Slot29 = 41;
    OffsetTable3.Slot46 = 41;
    OffsetTable3.Slot30 = 42;
    OffsetTable3.Slot48 = 42;
    OffsetTable3.Slot16 = 43;
    OffsetTable3.Slot49 = 43;
    OffsetTable3.Slot57 = 44;
    OffsetTable3.Slot32 = 45;
    OffsetTable3.Slot13 = 46;
    OffsetTable3.Slot43 = 47;
    OffsetTable3.Slot50 = 48;
    OffsetTable3.Slot54 = 49;
    OffsetTable3.Slot55 = 50;
    OffsetTable3.Slot31 = 51;
    OffsetTable3.Slot34 = 52;
    OffsetTable3.Slot35 = 53;
    OffsetTable3.Slot37 = 54;
    OffsetTable3.Slot51 = 55;
    OffsetTable3.Slot53 = 56;
    OffsetTable3.Slot56 = 57;
    OffsetTable3.Slot22 = 58;
    OffsetTable3.Slot20 = 59;
    OffsetTable3.Slot39 = 60;
    OffsetTable3.Slot40 = 61;
    OffsetTable3.Slot42 = 62;
    OffsetTable3.Slot44 = 63;
    OffsetTable3.Slot47 = 64;
    OffsetTable3.Slot52 = 65;
    OffsetTable3.Slot17 = 66;
    OffsetTable3.Slot18 = 67;
    OffsetTable3.Slot19 = 68;
    OffsetTable3.Slot21 = 69;
    OffsetTable3.Slot24 = 70;
    OffsetTable3.Slot23 = 71;
  }
}
