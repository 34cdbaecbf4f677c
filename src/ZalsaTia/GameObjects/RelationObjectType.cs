namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Six relation target kinds, valued 0 to 5 in declared order.
    /// </summary>
    public enum RelationObjectType
    {
        Club,
        ClubV2,
        Country,
        Other,
        Person,
        Team
    }
}
