/*
 * Fifteen job kinds valued 0 to 14 in ordinal alphabetical order, which puts GKCoach before
 * GeneralManager.
 */
namespace ZalsaTia.GameObjects
{
    public enum JobType
    {
        AstManager,
        Chairman,
        Coach,
        Director,
        DirectorOfFootball,
        FirstTeamCoach,
        FitnessCoach,
        Free,
        GKCoach,
        GeneralManager,
        Manager,
        ManagingDirector,
        Physio,
        Scout,
        YouthCoach
    }
}
