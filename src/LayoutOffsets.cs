/*
 * Holds one shared table of 36 static layout offsets that other code reads by name. The field
 * initializers supply one set of values. ApplyLayoutVariantOne or ApplyLayoutVariantTwo overwrites
 * every slot with another set. Because all slots are static, whichever variant ran last decides
 * what every reader sees, and nothing records which set is active.
 */
using System;
using ZalsaTia.GameObjects;
using FMRTE_Core.Managers;
internal sealed class LayoutOffsets
{
/// <summary>
/// Has no initializer, so it reads 0 until a variant assigns it.
/// </summary>
internal static System.Int16 layoutSlot01;
/// <summary>
/// Slots 02 to 10 are bytes and hold only 0 to 255; a constant above 255 assigned to one of them
/// will not compile.
/// </summary>
internal static System.Byte layoutSlot02 = 20;
internal static System.Byte layoutSlot03 = 40;
internal static System.Byte layoutSlot04 = 44;
internal static System.Byte layoutSlot05 = 44;
internal static System.Byte layoutSlot06 = 48;
internal static System.Byte layoutSlot07 = 56;
internal static System.Byte layoutSlot08 = 72;
internal static System.Byte layoutSlot09 = 96;
internal static System.Byte layoutSlot10 = 108;
/// <summary>
/// Slots 11 onward are Int16, which allows the larger offsets and the negative defaults below.
/// </summary>
internal static System.Int16 layoutSlot11 = 144;
internal static System.Int16 layoutSlot12 = 180;
internal static System.Int16 layoutSlot13 = 188;
internal static System.Int16 layoutSlot14 = 190;
internal static System.Int16 layoutSlot15 = 0;
internal static System.Int16 layoutSlot16 = 193;
internal static System.Int16 layoutSlot17 = 194;
internal static System.Int16 layoutSlot18 = 204;
internal static System.Int16 layoutSlot19 = 208;
internal static System.Int16 layoutSlot20 = 212;
internal static System.Int16 layoutSlot21 = 216;
internal static System.Int16 layoutSlot22 = 224;
internal static System.Int16 layoutSlot23 = 236;
internal static System.Int16 layoutSlot24 = 0;
internal static System.Int16 layoutSlot25 = 244;
internal static System.Int16 layoutSlot26 = 264;
internal static System.Int16 layoutSlot27 = 280;
internal static System.Int16 layoutSlot28 = 454;
/// <summary>
/// Slots 29 to 35 start at -1, and slots 15 and 24 start at 0, until a variant assigns them.
/// </summary>
internal static System.Int16 layoutSlot29 = -1;
internal static System.Int16 layoutSlot30 = -1;
internal static System.Int16 layoutSlot31 = -1;
internal static System.Int16 layoutSlot32 = -1;
internal static System.Int16 layoutSlot33 = -1;
internal static System.Int16 layoutSlot34 = -1;
internal static System.Int16 layoutSlot35 = -1;
internal static System.Int16 layoutSlot36 = 636;
internal static void ClearLayout()
{
}
/// <summary>
/// Assigns all 36 slots exactly once, so the result does not depend on earlier state, and the
/// assignment order has no effect.
/// </summary>
internal static void ApplyLayoutVariantOne()
{
layoutSlot02 = 20;
layoutSlot03 = 32;
layoutSlot04 = 36;
layoutSlot05 = 36;
layoutSlot06 = 40;
layoutSlot07 = 56;
layoutSlot10 = 56;
layoutSlot08 = 76;
layoutSlot01 = 92;
layoutSlot24 = 108;
layoutSlot09 = 124;
layoutSlot32 = 188;
layoutSlot33 = 204;
layoutSlot18 = 228;
layoutSlot19 = 232;
layoutSlot20 = 236;
layoutSlot29 = 240;
layoutSlot12 = 280;
layoutSlot13 = 292;
layoutSlot14 = 294;
// Slots 13 to 16 sit at 292, 294, 295 and 297, leaving gaps of 2, 1 and 2. Variant two keeps the
// same gaps starting from 252.
layoutSlot15 = 295;
layoutSlot16 = 297;
layoutSlot34 = 372;
layoutSlot22 = 388;
layoutSlot23 = 404;
layoutSlot26 = 420;
layoutSlot27 = 436;
layoutSlot35 = 484;
layoutSlot21 = 576;
layoutSlot25 = 580;
layoutSlot30 = 592;
layoutSlot31 = 620;
layoutSlot17 = 622;
layoutSlot28 = 626;
// Slot 11 lies at 623, between slot 17 at 622 and slot 28 at 626, so slot numbering does not
// follow offset order.
layoutSlot11 = 623;
layoutSlot36 = 636;
}
/// <summary>
/// Covers the same 36 slots as variant one, mostly with smaller values. Here slot 24 (96) comes
/// before slot 01 (100), which reverses variant one's 108 and 92.
/// </summary>
internal static void ApplyLayoutVariantTwo()
{
layoutSlot02 = 20;
layoutSlot03 = 32;
layoutSlot04 = 36;
layoutSlot05 = 36;
layoutSlot06 = 40;
layoutSlot07 = 56;
layoutSlot10 = 56;
layoutSlot08 = 72;
layoutSlot24 = 96;
layoutSlot01 = 100;
layoutSlot09 = 108;
layoutSlot32 = 156;
layoutSlot33 = 168;
layoutSlot18 = 188;
layoutSlot19 = 192;
layoutSlot20 = 196;
layoutSlot29 = 200;
layoutSlot12 = 232;
layoutSlot13 = 252;
layoutSlot14 = 254;
layoutSlot15 = 255;
layoutSlot16 = 257;
layoutSlot34 = 320;
layoutSlot22 = 344;
layoutSlot23 = 356;
layoutSlot27 = 380;
layoutSlot26 = 368;
layoutSlot21 = 500;
layoutSlot25 = 504;
layoutSlot30 = 516;
layoutSlot31 = 544;
layoutSlot17 = 546;
layoutSlot28 = 550;
layoutSlot11 = 547;
layoutSlot35 = 556;
layoutSlot36 = 560;
}
}
