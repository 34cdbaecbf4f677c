/// <summary>
/// Receives one result as two flags: a newer version exists, and an error occurred.
/// </summary>
internal interface IUpdateCheckListener
{
    void UpdateCheckerResponse(bool newVersionAvailable, bool error);
}
