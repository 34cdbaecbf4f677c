/// <summary>
/// Base of the dialogs that show the progress of an IProgressOperation.
/// </summary>
public abstract class ProgressDialogBase
{
}
