/// <summary>
/// Holds the byte offsets of fields inside one in-memory record as mutable static values, starting
/// with the layout LoadOffsetsV1 sets. Each LoadOffsetsVn overwrites the shared fields in place for
/// one layout, so every reader sees whichever layout was loaded last, and a loader should run
/// before reads begin. Fields typed byte can hold offsets only up to 255, so larger ones such as
/// PositionOffset 264 are short. LoadOffsetsV1 leaves myShirtAddrOffset, NoneOffset,
/// SecondaryOffset and TertiaryOffset untouched, while V2 to V5 set all of them.
/// </summary>
internal sealed class MemoryOffsets2
{
    internal static byte ContractOffset = 20;
    internal static byte ReputationOffset = 28;
    internal static byte AgeOffset = 40;
    internal static short PositionOffset = 68;
    internal static short NationalityOffset = 92;
    internal static short ClubOffset = 96;
    internal static short PreviousReputationOffset = 98;
    /// <summary>
    /// Zero until LoadOffsetsV2 to V5 set it; LoadOffsetsV1 does not reset it, so loading V1 after
    /// V4 keeps 336.
    /// </summary>
    internal static short myShirtAddrOffset = 0;
    internal static short ValueOffset = 104;
    internal static byte SkillOffset = 156;
    internal static byte StaminaOffset = 160;
    internal static byte MoraleOffset = 168;
    internal static byte FitnessOffset = 172;
    internal static byte InjuryOffset = 184;
    internal static byte FormOffset = 188;
    internal static short StatsOffset = 264;
    internal static short TeamOffset = 388;
    internal static short TransferOffset = 460;
    /// <summary>
    /// Starts at -1 and becomes positive once V2 to V5 run; LoadOffsetsV1 leaves whatever value is
    /// already there.
    /// </summary>
    internal static short NoneOffset = -1;
    internal static short SecondaryOffset = 0;
    internal static short TertiaryOffset = 0;
    /// <summary>
    /// None of the loaders here change this value.
    /// </summary>
    internal static ScanMode3 CurrentEdition = ScanMode3.Windows;

    /// <summary>
    /// Restates the field initialisers, so the values match the state before any loader runs,
    /// except for the four fields it does not touch.
    /// </summary>
    internal static void LoadOffsetsV1()
    {
        ContractOffset = 20;
        ReputationOffset = 28;
        AgeOffset = 40;
        PositionOffset = 68;
        NationalityOffset = 92;
        ClubOffset = 96;
        PreviousReputationOffset = 98;
        ValueOffset = 104;
        SkillOffset = 156;
        StaminaOffset = 160;
        MoraleOffset = 168;
        FitnessOffset = 172;
        InjuryOffset = 184;
        FormOffset = 188;
        TeamOffset = 388;
        TransferOffset = 460;
        StatsOffset = 264;
    }

    /// <summary>
    /// Zeroes SkillOffset, StaminaOffset, InjuryOffset and FormOffset, and gives MoraleOffset and
    /// FitnessOffset the same offset, 180.
    /// </summary>
    internal static void LoadOffsetsV2()
    {
        ContractOffset = 20;
        ReputationOffset = 32;
        AgeOffset = 44;
        StatsOffset = 136;
        SkillOffset = 0;
        StaminaOffset = 0;
        InjuryOffset = 0;
        FormOffset = 0;
        MoraleOffset = 180;
        FitnessOffset = 180;
        PositionOffset = 244;
        NationalityOffset = 260;
        ValueOffset = 264;
        SecondaryOffset = 0;
        TertiaryOffset = 0;
        ClubOffset = 314;
        PreviousReputationOffset = 312;
        myShirtAddrOffset = 316;
        NoneOffset = 318;
        TeamOffset = 408;
        TransferOffset = 480;
    }

    /// <summary>
    /// Same as LoadOffsetsV2 except that the club block moves 6 bytes: ClubOffset 314 to 320,
    /// PreviousReputationOffset 312 to 318, myShirtAddrOffset 316 to 322, NoneOffset 318 to 324.
    /// </summary>
    internal static void LoadOffsetsV3()
    {
        ContractOffset = 20;
        ReputationOffset = 32;
        AgeOffset = 44;
        StatsOffset = 136;
        SkillOffset = 0;
        StaminaOffset = 0;
        InjuryOffset = 0;
        FormOffset = 0;
        MoraleOffset = 180;
        FitnessOffset = 180;
        PositionOffset = 244;
        NationalityOffset = 260;
        ValueOffset = 264;
        SecondaryOffset = 0;
        TertiaryOffset = 0;
        ClubOffset = 320;
        PreviousReputationOffset = 318;
        myShirtAddrOffset = 322;
        NoneOffset = 324;
        TeamOffset = 408;
        TransferOffset = 480;
    }

    /// <summary>
    /// Restores nonzero skill, stamina, injury and form offsets, sets SecondaryOffset and
    /// TertiaryOffset, and moves position, nationality and value 20 bytes past V3 (244 to 264, 260
    /// to 280, 264 to 284); SkillOffset, MoraleOffset and FitnessOffset all share offset 188.
    /// </summary>
    internal static void LoadOffsetsV4()
    {
        ContractOffset = 20;
        ReputationOffset = 32;
        AgeOffset = 44;
        StatsOffset = 136;
        SkillOffset = 188;
        StaminaOffset = 172;
        InjuryOffset = 176;
        FormOffset = 180;
        MoraleOffset = 188;
        FitnessOffset = 188;
        PositionOffset = 264;
        NationalityOffset = 280;
        ValueOffset = 284;
        SecondaryOffset = 288;
        TertiaryOffset = 292;
        ClubOffset = 334;
        PreviousReputationOffset = 338;
        myShirtAddrOffset = 336;
        NoneOffset = 340;
        TeamOffset = 408;
        TransferOffset = 480;
    }

    /// <summary>
    /// Identical to LoadOffsetsV4 except that the club block sits 6 bytes further on: ClubOffset
    /// 334 to 340, PreviousReputationOffset 338 to 344, myShirtAddrOffset 336 to 342, NoneOffset
    /// 340 to 346.
    /// </summary>
    internal static void LoadOffsetsV5()
    {
        ContractOffset = 20;
        ReputationOffset = 32;
        AgeOffset = 44;
        StatsOffset = 136;
        SkillOffset = 188;
        StaminaOffset = 172;
        InjuryOffset = 176;
        FormOffset = 180;
        MoraleOffset = 188;
        FitnessOffset = 188;
        PositionOffset = 264;
        NationalityOffset = 280;
        ValueOffset = 284;
        SecondaryOffset = 288;
        TertiaryOffset = 292;
        ClubOffset = 340;
        PreviousReputationOffset = 344;
        myShirtAddrOffset = 342;
        NoneOffset = 346;
        TeamOffset = 408;
        TransferOffset = 480;
    }
}
