/*
 * Forwards a show-dialog request to a stored progress operation; setIProgressOperation must be
 * called before setShowDialog, otherwise iProgress is null when Start is called.
 */
#region Global usings
#endregion

#nullable disable
internal sealed class ProgressDialogAdapter : ProgressDialogBase
{
  private FMRTE_GUI.Core.Exporters.IProgressOperation iProgress;

  public void setTitle(string text)
  {
  }

  public void setShowDialog()
  {
    this.iProgress.Start();
  }

  public void setIProgressOperation(FMRTE_GUI.Core.Exporters.IProgressOperation i)
  {
    this.iProgress = i;
  }
}
