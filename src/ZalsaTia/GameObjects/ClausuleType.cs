/*
 * Twelve clause kinds, numbered 0 to 11. MinimumReleaseFee is an alias for MinimumFeeRelease (0),
 * so the two compare equal and ToString may print either name.
 */
namespace ZalsaTia.GameObjects
{
    public enum ClausuleType
    {
        MinimumFeeRelease,
        MinimumFeeRelease_ForgeinClubs,
        MinimumFeeRelease_HigherDivisionClubs,
        NonPromotionRelease,
        PromotionWageRisePercentage,
        RelegationRelease,
        RelegationWageDropPercentage,
        SeasonalLandmarkGoalBonus,
        SellOnFeeProfitPercentage,
        WageAfterReachingClubCareerLeagueGames,
        WageAfterReachingIntApps,
        YearlyWageRisePercentage,
        MinimumReleaseFee = MinimumFeeRelease
    }
}
