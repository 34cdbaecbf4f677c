/// <summary>
/// Nation offsets (and the team's tactical familiarity); LoadLayoutFour and LoadLayoutFive fill
/// them. The values are the editor's own choice for its stand-in image, not taken from a game build.
/// </summary>
internal static class InjurySetup
{
    /// <summary>
    /// Every offset starts at -1 and stays there until LoadLayoutFour or LoadLayoutFive runs.
    /// LoadLayout sets all 26 of these fields.
    /// </summary>
    internal static int NationOffset = -1;
    internal static int TeamOffset = -1;
    internal static int ContractOffset = -1;
    internal static int AgeOffset = -1;
    internal static int StatOffset = -1;
    internal static int RatingOffset = -1;
    internal static int WageOffset = -1;
    internal static int ValueOffset = -1;
    internal static int PositionOffset = -1;
    internal static int GainNationalityTypeOffset = -1;
    internal static int RootOffset = -1;
    internal static int AgreementsOffset = -1;
    internal static int TreatedAsUEOffset = -1;
    internal static int EuroCoefficientsOffset = -1;
    internal static int NationTransferPreferencesOffset = -1;
    internal static int ContinentTransferPreferencesOffset = -1;
    internal static int RegionTransferPreferencesOffset = -1;
    internal static int TaxRulesOffset = -1;
    internal static int YearAffiliatedFIFAOffset = -1;
    internal static int YearAffiliatedToFederationOffset = -1;
    internal static int YearAssociationFormedOffset = -1;
    internal static int FaPatienceOffset = -1;
    internal static int YouthRatingOffset = -1;
    internal static int ForeignManagerLikelihoodOffset = -1;
    internal static int FaFinancialPowerOffset = -1;
    internal static int TacticalFamiliarityOffset = -1;
    internal static void LoadLayoutFour()
    {
        // Layout four: the nation block starts at 420, so TeamOffset is 424, RootOffset is 448 and
        // TaxRulesOffset is 532.
        LoadLayout(420, 262);
    }
    internal static void LoadLayoutFive()
    {
        // Layout five: the nation block starts at 360, so TeamOffset is 364, RootOffset is 388 and
        // TaxRulesOffset is 472.
        LoadLayout(360, 236);
    }
    /// <summary>The two layouts differ only in where the nation block starts and in the team's tactical familiarity.</summary>
    private static void LoadLayout(int start, int tacticalFamiliarity)
    {
        NationOffset = start;
        // Team lies four past the start. From ContractOffset (+8) to FaFinancialPowerOffset (+20)
        // the steps are one byte, except the two-byte gap from RatingOffset to WageOffset.
        TeamOffset = start + 4;
        ContractOffset = start + 8;
        AgeOffset = start + 9;
        StatOffset = start + 10;
        ValueOffset = start + 11;
        RatingOffset = start + 12;
        WageOffset = start + 14;
        PositionOffset = start + 15;
        GainNationalityTypeOffset = start + 16;
        FaPatienceOffset = start + 17;
        YouthRatingOffset = start + 18;
        ForeignManagerLikelihoodOffset = start + 19;
        FaFinancialPowerOffset = start + 20;
        YearAffiliatedFIFAOffset = start + 22;
        YearAffiliatedToFederationOffset = start + 24;
        YearAssociationFormedOffset = start + 26;
        // RootOffset and the seven fields after it are 12 apart: start+28, 40, 52, 64, 76, 88, 100
        // and 112.
        RootOffset = start + 28;
        AgreementsOffset = start + 40;
        TreatedAsUEOffset = start + 52;
        EuroCoefficientsOffset = start + 64;
        NationTransferPreferencesOffset = start + 76;
        ContinentTransferPreferencesOffset = start + 88;
        RegionTransferPreferencesOffset = start + 100;
        TaxRulesOffset = start + 112;
        // This one is absolute, not start-relative. In layout four, 262 lies below the nation
        // start of 420.
        TacticalFamiliarityOffset = tacticalFamiliarity;
    }
}
