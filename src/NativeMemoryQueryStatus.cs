public sealed partial class NativeMemory
{
    /// <summary>
    /// Result of a region query: the native library answers 0, 1 or 16.
    /// </summary>
    public enum QueryStatus
    {
        Success = 0,
        InvalidAddress = 1,
        InvalidTask = 16
    }
}
