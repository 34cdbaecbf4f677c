/*
 * Three action outcomes, numbered 0 to 2 in declaration order.
 */
namespace ZalsaTia.ActionsCenter
{
    public enum ActionReturnType
    {
        ActionExecuted,
        ActionFailed,
        ActionFailedReadOnly
    }
}
