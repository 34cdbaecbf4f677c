/// <summary>
/// Opens by path with a success flag, gives a signature, and sets two flags.
/// </summary>
internal interface IChangeTracker
{
    bool TryOpen(string path);

    string GetSignature();

    void SetOpen(bool open);

    void RecordLoadClauses(bool loaded);
}
