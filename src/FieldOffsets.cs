/// <summary>
/// Field offsets for two record layouts. Every offset reads zero until one of the set methods runs.
/// </summary>
internal sealed class FieldOffsets {
    public FieldOffsets() {
    }

    internal static PlayerAwareOffset HeaderLength = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset NameOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset TypeOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset SizeOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset FlagsOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset ReservedOffsetA = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset ReservedOffsetB = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset ValueOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset ExtraOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset TailOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset ContentOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset EndOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset LinkOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset MarkOffsetA = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset MarkOffsetB = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset MarkOffsetC = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset MarkOffsetD = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset CountOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset AltOffset = (PlayerAwareOffset)(short)0;
    internal static PlayerAwareOffset IndexOffset = (PlayerAwareOffset)(short)0;
    internal static short ElementSize = 0;

    /// <summary>
    /// This leaves IndexOffset, CountOffset and AltOffset untouched. If it runs after
    /// SetAlternateOffsets, those three keep their alternate values.
    /// </summary>
    internal static void SetBaseOffsets() {
        HeaderLength = (PlayerAwareOffset)(short)20;
        NameOffset = (PlayerAwareOffset)(short)44;
        TypeOffset = (PlayerAwareOffset)(short)48;
        SizeOffset = (PlayerAwareOffset)(short)52;
        FlagsOffset = (PlayerAwareOffset)(short)56;
        ReservedOffsetA = (PlayerAwareOffset)(short)0;
        ReservedOffsetB = (PlayerAwareOffset)(short)0;
        ValueOffset = (PlayerAwareOffset)(short)112;
        ExtraOffset = (PlayerAwareOffset)(short)114;
        // TailOffset (113) sits between ValueOffset (112) and ExtraOffset (114), so the three are
        // consecutive bytes despite the order of assignment.
        TailOffset = (PlayerAwareOffset)(short)113;
        ContentOffset = (PlayerAwareOffset)(short)108;
        LinkOffset = (PlayerAwareOffset)(short)68;
        // The four mark offsets are consecutive bytes, 236 to 239.
        MarkOffsetA = (PlayerAwareOffset)(short)236;
        MarkOffsetB = (PlayerAwareOffset)(short)237;
        MarkOffsetC = (PlayerAwareOffset)(short)238;
        MarkOffsetD = (PlayerAwareOffset)(short)239;
        EndOffset = (PlayerAwareOffset)(short)308;
    }

    /// <summary>
    /// This assigns every offset field, so nothing carries over from an earlier table.
    /// </summary>
    internal static void SetAlternateOffsets() {
        ReservedOffsetA = (PlayerAwareOffset)(short)0;
        ReservedOffsetB = (PlayerAwareOffset)(short)0;
        HeaderLength = (PlayerAwareOffset)(short)20;
        IndexOffset = (PlayerAwareOffset)(short)32;
        ContentOffset = (PlayerAwareOffset)(short)80;
        NameOffset = (PlayerAwareOffset)(short)92;
        TypeOffset = (PlayerAwareOffset)(short)96;
        SizeOffset = (PlayerAwareOffset)(short)100;
        FlagsOffset = (PlayerAwareOffset)(short)104;
        // In this table EndOffset and FlagsOffset are both 104.
        EndOffset = (PlayerAwareOffset)(short)104;
        LinkOffset = (PlayerAwareOffset)(short)108;
        ValueOffset = (PlayerAwareOffset)(short)120;
        TailOffset = (PlayerAwareOffset)(short)121;
        ExtraOffset = (PlayerAwareOffset)(short)122;
        CountOffset = (PlayerAwareOffset)(short)188;
        MarkOffsetA = (PlayerAwareOffset)(short)328;
        MarkOffsetB = (PlayerAwareOffset)(short)329;
        MarkOffsetC = (PlayerAwareOffset)(short)330;
        MarkOffsetD = (PlayerAwareOffset)(short)331;
        AltOffset = (PlayerAwareOffset)(short)116;
    }

    /// <summary>
    /// Writes components into the values the fields hold now. The set methods reassign these
    /// fields, so the order of calls against them matters.
    /// </summary>
    internal static void ApplyFieldDisplacements() {
        // Gaps between fields match the alternate table: NameOffset -228 minus ContentOffset -240
        // is 12, the same as 92 minus 80.
        ContentOffset.playerOffset = -240;
        NameOffset.playerOffset = -228;
        TypeOffset.playerOffset = -224;
        SizeOffset.playerOffset = -220;
        FlagsOffset.playerOffset = -216;
        EndOffset.playerOffset = -216;
        LinkOffset.playerOffset = -212;
        ValueOffset.playerOffset = -200;
        TailOffset.playerOffset = -199;
        ExtraOffset.playerOffset = -198;
        MarkOffsetA.playerOffset = -8;
        MarkOffsetB.playerOffset = -7;
        MarkOffsetC.playerOffset = -6;
        MarkOffsetD.playerOffset = -5;
        ReservedOffsetA.playerOffset = 0;
        ReservedOffsetB.playerOffset = 0;
        CountOffset.playerOffset = 0;
        HeaderLength.playerOffset = 20;
        AltOffset.playerOffset = 0;
        ValueOffset.baseOffset = 0;
        TailOffset.baseOffset = 0;
        ExtraOffset.baseOffset = 0;
        ReservedOffsetA.baseOffset = 0;
        ReservedOffsetB.baseOffset = 0;
        CountOffset.baseOffset = 0;
        HeaderLength.baseOffset = 20;
        IndexOffset.baseOffset = 32;
        // The base components run 16 below the alternate table from Content to Link (NameOffset 76
        // against 92) and 32 below for the marks (296 against 328).
        ContentOffset.baseOffset = 64;
        NameOffset.baseOffset = 76;
        TypeOffset.baseOffset = 80;
        SizeOffset.baseOffset = 84;
        FlagsOffset.baseOffset = 88;
        EndOffset.baseOffset = 88;
        LinkOffset.baseOffset = 92;
        AltOffset.baseOffset = 100;
        MarkOffsetA.baseOffset = 296;
        MarkOffsetB.baseOffset = 297;
        MarkOffsetC.baseOffset = 298;
        MarkOffsetD.baseOffset = 299;
    }
}
