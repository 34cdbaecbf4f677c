using ZalsaTia.ProcessFunctions;

/// <summary>
/// Holds the raw contents of a file together with its file name.
/// </summary>
internal sealed class EmbeddedFile
{
    private byte[] _contents;

    private string _fileName;

    /// <summary>
    /// Default constructor
    /// </summary>
    public EmbeddedFile()
    {
    }

    /// <summary>
    /// Gets the raw bytes of the file.
    /// </summary>
    public byte[] GetContents()
    {
        return this._contents;
    }

    public void SetContents(byte[] contents)
    {
        this._contents = contents;
    }

    /// <summary>
    /// Gets the file name.
    /// </summary>
    public string GetFileName()
    {
        return this._fileName;
    }

    public void SetFileName(string fileName)
    {
        this._fileName = fileName;
    }
}
