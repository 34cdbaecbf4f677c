/// <summary>
/// 0 is no status: a FieldRecord starts with it, and it equals no member.
/// </summary>
public enum LicenseStatus
{
    Activated = 1,
    ConnectionError,
    InvalidSignature,
    MissingSignature,
    Rejected,
    ServerError,
    StorageError,
    UnexpectedError
}
