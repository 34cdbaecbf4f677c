internal sealed partial class LicenseManager2 {
	/// <summary>
	/// Returns null if nothing is stored under the resolved key. It also returns null if validation
	/// does not report Activated, and then message holds the result's label.
	/// </summary>
	internal StubDataSource GetLicense(bool showDialog, out string message) {
		message = string.Empty;
		LicenseStorage storage = LicenseStorage.GetInstance();
		storage.SetSkipSave(true);
		if (storage.ReadBinary(StringResolver.ResolveString(982732715)) == null) {
			return null;
		}
		// The same key is read twice: as binary to test whether it exists, then as Base64 for
		// validation.
		FieldRecord result = ValidateLicense(ReadStoredKey(), null, storage.ReadBase64(StringResolver.ResolveString(982732715)));
		if (result.GetOwner() != LicenseStatus.Activated) {
			message = result.GetLabel();
			return null;
		}
		return new StubDataSource();
	}
	internal bool TryGetLicenseStatus(out string message) {
		// True only when GetLicense, called with the dialog flag false, returns a source.
		return GetLicense(false, out message) != null;
	}
	internal string ReadStoredKeyFallback() {
		LicenseStorage storage = LicenseStorage.GetInstance();
		// Clearing lastException first means only a failure from this LoadFileStore call makes the
		// method return null.
		storage.lastException = null;
		storage.LoadFileStore(true);
		if (storage.lastException != null) {
			return null;
		}
		return ReadStoredKey();
	}
}
