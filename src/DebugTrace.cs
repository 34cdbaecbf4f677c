internal sealed class DebugTrace {
    public DebugTrace() {
    }

    /// <summary>
    /// Calls, including evaluation of their arguments, are dropped unless the calling build defines
    /// DEBUG.
    /// </summary>
    [System.Diagnostics.ConditionalAttribute("DEBUG")]
    public static void WriteDebug(string message) {
    }
}
