/// <summary>
/// Members a window must offer: a modal ShowDialog with a nullable result, a closed flag, and
/// Reset.
/// </summary>
public interface ActivationWindow
{
    bool WasClosed { get; }

    bool? ShowDialog();

    void ShowDisabledFeatureMessage(bool val);

    void Reset();
}
