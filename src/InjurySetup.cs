/// <summary>
/// Nation offsets (and the team's tactical familiarity); LoadLayoutFour and LoadLayoutFive fill
/// them. The values are the editor's own choice for its stand-in image, not taken from a game build.
/// </summary>
internal static class InjurySetup
{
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
        NationOffset = 420;
        TeamOffset = 424;
        ContractOffset = 428;
        AgeOffset = 429;
        StatOffset = 430;
        ValueOffset = 431;
        RatingOffset = 432;
        WageOffset = 434;
        PositionOffset = 435;
        GainNationalityTypeOffset = 436;
        FaPatienceOffset = 437;
        YouthRatingOffset = 438;
        ForeignManagerLikelihoodOffset = 439;
        FaFinancialPowerOffset = 440;
        YearAffiliatedFIFAOffset = 442;
        YearAffiliatedToFederationOffset = 444;
        YearAssociationFormedOffset = 446;
        RootOffset = 448;
        AgreementsOffset = 460;
        TreatedAsUEOffset = 472;
        EuroCoefficientsOffset = 484;
        NationTransferPreferencesOffset = 496;
        ContinentTransferPreferencesOffset = 508;
        RegionTransferPreferencesOffset = 520;
        TaxRulesOffset = 532;
        TacticalFamiliarityOffset = 262;
    }
    internal static void LoadLayoutFive()
    {
        NationOffset = 360;
        TeamOffset = 364;
        ContractOffset = 368;
        AgeOffset = 369;
        StatOffset = 370;
        ValueOffset = 371;
        RatingOffset = 372;
        WageOffset = 374;
        PositionOffset = 375;
        GainNationalityTypeOffset = 376;
        FaPatienceOffset = 377;
        YouthRatingOffset = 378;
        ForeignManagerLikelihoodOffset = 379;
        FaFinancialPowerOffset = 380;
        YearAffiliatedFIFAOffset = 382;
        YearAffiliatedToFederationOffset = 384;
        YearAssociationFormedOffset = 386;
        RootOffset = 388;
        AgreementsOffset = 400;
        TreatedAsUEOffset = 412;
        EuroCoefficientsOffset = 424;
        NationTransferPreferencesOffset = 436;
        ContinentTransferPreferencesOffset = 448;
        RegionTransferPreferencesOffset = 460;
        TaxRulesOffset = 472;
        TacticalFamiliarityOffset = 236;
    }
}
