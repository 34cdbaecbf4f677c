/// <summary>
/// GameProcess.accessMethod holds a ValidationMode: a process attached Live is read through its
/// memory, one attached FromFile through its file stream.
/// </summary>
internal static class AccessMethod
{
    internal const ValidationMode processMemory = ValidationMode.Live;
}
