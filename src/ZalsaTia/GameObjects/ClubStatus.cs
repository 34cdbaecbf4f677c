/*
 * Three club statuses, numbered 0 to 2; Professional is first and the default.
 */
namespace ZalsaTia.GameObjects
{
    public enum ClubStatus
    {
        Professional,
        SemiProfessional,
        Amateur
    }
}
