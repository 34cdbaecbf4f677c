/// <summary>
/// The profiles' strict names are Live, so a live attach compares the version and a file attach
/// (FromFile) does not.
/// </summary>
public enum ValidationMode
{
    CoreRuntime = Live,
    Exact = Live,
    FromFile = 2,
    IsVersionValid = Live,
    Live = 1,
    None = 0,
    Strict = Live,
    combined = Live,
    v20Connection = 3
}
