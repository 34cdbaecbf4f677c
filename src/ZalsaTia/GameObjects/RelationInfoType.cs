namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Thirteen relation details valued 0 to 12 in alphabetical order; inserting a member renumbers
    /// every later one.
    /// </summary>
    public enum RelationInfoType
    {
        CompetitionRegistration,
        DeslikesClub,
        DeslikesPerson,
        FormedAtClub,
        GamesPlayed,
        InternationalStatus,
        LikesClub,
        LikesCountry,
        LikesPerson,
        OtherNationality,
        PlayedUEFAGame,
        RetiredFromInternationalFootball,
        RivalClub
    }
}
