/// <summary>
/// Activation callbacks; the failure callback also carries a message string.
/// </summary>
public interface IActivationCallback
{
    void LicenseActivated();

    void LicenseNotActivated(string message);
}
