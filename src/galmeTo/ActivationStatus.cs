namespace galmeTo
{
    /// <summary>
    /// Step of the activation wizard.
    /// </summary>
    public enum ActivationStatus
    {
        None,
        Online,
        Online_Activating,
        Online_Activated,
        Offline,
        Offline_Request,
        InstallLicenseFile,
        InstallLicenseFile_Activating,
        InstallLicenseFile_Activated
    }
}
