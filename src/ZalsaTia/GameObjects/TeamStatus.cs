/*
 * Eight squad roles valued 0 to 7; Null is 0, the default.
 */
namespace ZalsaTia.GameObjects
{
    public enum TeamStatus
    {
        Null,
        Indispensable,
        FirstTeam,
        SquadRotation,
        Backup,
        HotProspect,
        DecentYoung,
        NotNeeded
    }
}
