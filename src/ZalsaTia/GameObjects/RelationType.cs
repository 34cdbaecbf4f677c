namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Twenty relation kinds valued 0 to 19 in alphabetical order, with Unknown last. Each _0_21
    /// and _15_21 pair are separate values, and inserting a member renumbers all later ones.
    /// </summary>
    public enum RelationType
    {
        ClubWorldChampionshipRegistration,
        DeslikesClub,
        DeslikesPerson,
        FormedAtClub_0_21,
        FormedAtClub_15_21,
        GamesPlayed,
        InternationalWithdrawal,
        LeagueRegistration,
        LibertadoresRegistration,
        LikesClub,
        LikesCountry_0_21,
        LikesCountry_15_21,
        LikesPerson,
        OtherNationality,
        PlayedUEFAGame,
        RetiredFromInternationalFootball,
        RivalClub,
        SquadRegistration,
        UEFARegistration,
        Unknown
    }
}
