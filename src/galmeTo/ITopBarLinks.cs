using ZalsaTia.GameObjects;

namespace galmeTo
{
    /// <summary>
    /// The top bar of the shell page, as the tab controllers drive it.
    /// </summary>
    interface ITopBarLinks
    {
        void SetDefaultTopBar();
        void SetTopBarTitle(string title);
        void SetTopBarLinksVisible(bool visible);
        void SetTopBarSeparatorAndSubTitle2_Invisible();
        void SetTopBarNationLink(Nation nation);
        void SetTopBarNationColor(Nation nation);
        void SetTopBarLeagueLink(League league);
        void SetTopBarClubLink(AbstractClub club);
        void SetTopBarClubColor(AbstractClub club);
    }
}
