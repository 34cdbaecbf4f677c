internal sealed partial class LicenseManager2 {
	/// <summary>
	/// Dialog used by CheckFeatureAccess and ShowActivationDialog. It stays null until
	/// SetActivationWindow is called, and CheckFeatureAccess picks its branch by testing this field
	/// for null.
	/// </summary>
	private ActivationWindow activationWindow = null;
	/// <summary>
	/// One worker thread per operation: check, verify and activate. A worker does not clear its own
	/// field when it ends, so each later call goes through the branch that aborts, joins and clears
	/// the old thread before starting again.
	/// </summary>
	private System.Threading.Thread checkThread = null;
	private System.Threading.Thread verifyThread = null;
	private System.Threading.Thread activateThread = null;
	/// <summary>
	/// Callback for the most recent VerifyLicenseAsync call. The check thread's catch block also
	/// reports its failures through this callback.
	/// </summary>
	private IActivationCallback verifyCallback = null;
	private IActivationCallback activateCallback = null;
	/// <summary>
	/// Cached result of IsDisabled. It is only trusted once disabledChecked is non-null.
	/// </summary>
	private bool isDisabled = false;
	/// <summary>
	/// Set to a boxed value only when IsLicensed returns true. Until then every IsDisabled call
	/// runs the check again, so only a positive result is cached.
	/// </summary>
	private object disabledChecked = null;
	/// <summary>
	/// Copied from the settings on every GetInstance call, so a change to the setting takes effect
	/// the next time the instance is fetched. It gates every WriteDiagnostics call.
	/// </summary>
	private bool debugMode = false;
	/// <summary>
	/// GetLog and ClearLog treat a null builder as an empty log.
	/// </summary>
	private System.Text.StringBuilder logBuilder = null;
	/// <summary>
	/// Server endpoints that the workers try in list order. A later entry is only contacted when
	/// the earlier one's result lets the loop move on.
	/// </summary>
	private System.Collections.Generic.List<ResourceInfo> servers = new System.Collections.Generic.List<ResourceInfo>();
	/// <summary>
	/// PEM certificate with two roles. SendRequest compares the TLS server certificate against it,
	/// and VerifySignature takes the public key that checks response signatures from it.
	/// </summary>
	private byte[] certificateBytes = System.Text.Encoding.ASCII.GetBytes("-----BEGIN CERTIFICATE-----\nCERTIFICATE_PLACEHOLDER\n-----END CERTIFICATE-----\n");
	/// <summary>
	/// Lazy cache for GetMachineKey. An empty string means it has not been built yet.
	/// </summary>
	private string machineKey = string.Empty;
	/// <summary>
	/// Reset to DateTime.MaxValue by ActivateAsync and by every worker's finally block.
	/// </summary>
	private System.DateTime operationTime = System.DateTime.MaxValue;
	/// <summary>
	/// Set to one value when ActivateAsync starts and to other values in the workers' finally
	/// blocks.
	/// </summary>
	private int operationState = 315504;
	private string lastMessage = string.Empty;
	/// <summary>
	/// The constructor assigns the static instance itself, so GetInstance and EnsureInstance see it
	/// even when the object is created elsewhere. If building the server list throws, the error is
	/// logged and instance is not assigned by this constructor.
	/// </summary>
	internal LicenseManager2() {
		try {
			servers.Clear();
			// Both entries share the second, third and fourth resolved values and differ only in
			// the first. List order decides which one is tried first.
			servers.Add(new ResourceInfo(StringResolver.ResolveString(982741001), StringResolver.ResolveString(982741029), StringResolver.ResolveString(982741038), StringResolver.ResolveString(982741049), false));
			servers.Add(new ResourceInfo(StringResolver.ResolveString(982741077), StringResolver.ResolveString(982741029), StringResolver.ResolveString(982741038), StringResolver.ResolveString(982741049), false));
			instance = this;
		} catch (System.Exception ex) {
			ErrorLogger.createErrorLog(ex);
		}
	}
	private static LicenseManager2 instance = null;
	/// <summary>
	/// Parsed when the type is initialised. ValidateLicense rejects a signed response whose version
	/// field is missing or lower than this value.
	/// </summary>
	private static System.Version minimumVersion = new System.Version(StringResolver.ResolveString(982741097));
	/// <summary>
	/// Builds the machine key on first use and caches it. Because the cache test is IsNullOrEmpty,
	/// an empty result from the generator is rebuilt on the next call.
	/// </summary>
	private string GetMachineKey() {
		if (string.IsNullOrEmpty(machineKey)) {
			machineKey = LicenseKeyGenerator.GetInstance().BuildLicenseKey(StringResolver.ResolveString(982728950), string.Empty);
		}
		return machineKey;
	}
	private void SetMachineKey(string value) {
		machineKey = value;
	}
	/// <summary>
	/// Lazily creates the singleton and refreshes debugMode from the settings on every call. If
	/// anything throws, the error is logged and the current value of instance is returned, which
	/// may still be null.
	/// </summary>
	internal static LicenseManager2 GetInstance() {
		try {
			if (instance == null) {
				instance = new LicenseManager2();
			}
			instance.debugMode = AppPaths.Settings.DebugMode;
			return instance;
		} catch (System.Exception ex) {
			ErrorLogger.createErrorLog(ex);
			return instance;
		}
	}
	/// <summary>
	/// Callers guard every call with debugMode, so nothing is written unless debug mode was on at
	/// the last GetInstance call.
	/// </summary>
	private void WriteDiagnostics(string message) {
		ErrorLogger.createDiagnosticsLog(message);
	}
	internal void ClearLog() {
		if (logBuilder == null) {
			return;
		}
		logBuilder.Clear();
	}
	internal string GetLog() {
		if (logBuilder == null) {
			return string.Empty;
		}
		return logBuilder.ToString();
	}
	/// <summary>
	/// Makes sure the singleton exists before a worker starts. The workers themselves still read
	/// and write the fields of the object they were started on.
	/// </summary>
	private static void EnsureInstance() {
		if (instance == null) {
			GetInstance();
		}
	}
	internal void SetActivationWindow(ActivationWindow window) {
		activationWindow = window;
	}
	/// <summary>
	/// The title and message arguments are not used. The result is the dialog's
	/// Nullable&lt;bool&gt;.Value, which throws InvalidOperationException if the dialog returns
	/// null.
	/// </summary>
	private bool ShowActivationDialog(string title, string message) {
		return activationWindow.ShowDialog().Value;
	}
	/// <summary>
	/// Resets the window only after it has been closed, so that a dialog shown again starts from a
	/// fresh state.
	/// </summary>
	private void ResetActivationWindow() {
		if (activationWindow != null && activationWindow.WasClosed) {
			activationWindow.Reset();
		}
	}
	/// <summary>
	/// Runs a background online check of the stored key. It returns at once when no key is stored.
	/// Unless force is set, it runs only when at least one whole day has passed since the last
	/// check: 23 h 59 m gives Days = 0 and is skipped, while 24 h gives Days = 1 and runs.
	/// </summary>
	internal void CheckLicenseAsync(bool force) {
		string storedKey = ReadStoredKey();
		if (string.IsNullOrEmpty(storedKey)) {
			return;
		}
		if (force || System.DateTime.Now.Subtract(AppPaths.Settings.LastTimeCheckedL).Days >= 1) {
			EnsureInstance();
			if (checkThread == null) {
				checkThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart((object state) => {
					try {
						// A non-string state is skipped silently, and the finally block still
						// resets the operation fields.
						if (state is string) {
							int code = 0;
							string key = (string)state;
							// The loop keeps only each server's note. The check has its effect
							// through ValidateOnline's storage writes and deletions, not through a
							// value returned from here.
							foreach (ResourceInfo server in servers) {
								bool tryNext = false;
								FieldRecord result = ValidateOnline(key, server);
								string note = result.GetNote();
								// An empty note leaves tryNext false, so the first server that
								// gives a clean result ends the loop.
								if (!string.IsNullOrEmpty(note)) {
									// A numeric note is made positive and then matched against
									// ranges that mean "try the next server". For example, an HTTP
									// 404 note "404" or "-150" moves on, while "200" or "500"
									// stops the loop. A non-numeric note always moves on.
									if (int.TryParse(note, out code)) {
										if (code < 0) {
											code *= -1;
										}
										if (code >= 100 && code <= 199) {
											tryNext = true;
										} else if (code >= 300 && code <= 399) {
											tryNext = true;
										} else if (code >= 400 && code <= 499) {
											tryNext = true;
										} else if (code >= 1000 && code <= 1999) {
											tryNext = true;
										} else {
											tryNext = false;
										}
									} else {
										tryNext = true;
									}
								}
								if (!tryNext) {
									break;
								}
							}
						}
						return;
					} catch (System.Exception ex) {
						// Failures are reported through the verify callback, because the check
						// path has no callback of its own. When no verification has been
						// requested, nothing is reported and the error is only logged.
						if (verifyCallback != null) {
							verifyCallback.LicenseNotActivated(ex.Message);
						}
						ErrorLogger.createErrorLog(ex);
						return;
					} finally {
						// Runs on every exit path, including the early return for a non-string
						// state.
						operationTime = System.DateTime.MaxValue;
						operationState = 313456;
					}
				}));
				// A background thread does not keep the process alive at shutdown.
				checkThread.IsBackground = true;
				checkThread.Start(storedKey);
				// The timestamp is saved when the thread starts, not when it finishes, so a check
				// that later fails still counts towards the one-day throttle.
				AppPaths.Settings.LastTimeCheckedL = System.DateTime.Now;
				AppPaths.Settings.Save();
			} else {
				try {
					// The old worker is stopped and joined before the field is cleared. The
					// recursive call then finds the field null and starts a fresh thread with the
					// same force flag.
					checkThread.Abort();
					checkThread.Join();
					checkThread = null;
				} catch {
				}
				CheckLicenseAsync(force);
				return;
			}
		}
	}
	/// <summary>
	/// The callback is stored before the thread starts, so a restart replaces the callback of any
	/// earlier request.
	/// </summary>
	internal void VerifyLicenseAsync(string key, IActivationCallback callback) {
		EnsureInstance();
		verifyCallback = callback;
		if (verifyThread == null) {
			// The key is passed as the thread state and checked for type in VerifyLicenseWorker.
			verifyThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(VerifyLicenseWorker));
			verifyThread.IsBackground = true;
			verifyThread.Start(key);
		} else {
			try {
				verifyThread.Abort();
				verifyThread.Join();
				verifyThread = null;
			} catch {
			}
			VerifyLicenseAsync(key, callback);
			return;
		}
	}
	/// <summary>
	/// Verifies the key online against each server in turn, using the same note-based retry rules
	/// as the check thread. It then reports the outcome of the last server it tried through
	/// verifyCallback and saves the check timestamp on success.
	/// </summary>
	private void VerifyLicenseWorker(object state) {
		try {
			if (state is string) {
				int code;
				FieldRecord result;
				bool tryNext, hasError;
				string note;
				string key = (string)state;
				result = null;
				// hasError is overwritten for each server, so it describes only the last server
				// contacted. For example, if the first server's note is "404" and the second
				// returns an empty note with Activated, the final outcome is success.
				hasError = false;
				foreach (ResourceInfo server in servers) {
					tryNext = false;
					// A null response makes ValidateLicense send a network request instead of
					// parsing given text.
					result = ValidateLicense(key, server, null);
					note = result.GetNote();
					if (!string.IsNullOrEmpty(note)) {
						hasError = true;
						code = 0;
						if (int.TryParse(note, out code)) {
							if (code < 0) {
								code *= -1;
							}
							if (code >= 100 && code <= 199) {
								tryNext = true;
							} else if (code >= 300 && code <= 399) {
								tryNext = true;
							} else if (code >= 400 && code <= 499) {
								tryNext = true;
							} else if (code >= 1000 && code <= 1999) {
								tryNext = true;
							} else {
								tryNext = false;
							}
						} else {
							tryNext = true;
						}
					} else {
						hasError = false;
					}
					if (!tryNext) {
						break;
					}
				}
				// Failure is reported when the last server left a note or the status is anything
				// other than Activated. The message is a resolved prefix plus the label, and the
				// note is appended between two resolved strings only when one is present.
				if (hasError || result.GetOwner() != LicenseStatus.Activated) {
					if (verifyCallback != null) {
						if (string.IsNullOrEmpty(result.GetNote())) {
							verifyCallback.LicenseNotActivated(StringResolver.ResolveString(982741113) + result.GetLabel());
						} else {
							verifyCallback.LicenseNotActivated(StringResolver.ResolveString(982741113) + result.GetLabel() + StringResolver.ResolveString(982729299) + result.GetNote() + StringResolver.ResolveString(982741127));
						}
					}
				} else if (!hasError && result.GetOwner() == LicenseStatus.Activated) {
					if (verifyCallback != null) {
						verifyCallback.LicenseActivated();
					}
					// Only a successful verification moves the timestamp forward, which postpones
					// the next automatic check by a day.
					AppPaths.Settings.LastTimeCheckedL = System.DateTime.Now;
					AppPaths.Settings.Save();
				}
			}
			return;
		} catch (System.Exception ex) {
			if (verifyCallback != null) {
				verifyCallback.LicenseNotActivated(ex.Message);
			}
			ErrorLogger.createErrorLog(ex);
			return;
		} finally {
			operationTime = System.DateTime.MaxValue;
			operationState = 313456;
		}
	}
	/// <summary>
	/// Sends the stored key to the servers on a background thread. Whatever the outcome, the
	/// worker's finally block calls ClearLicenseCache, so the stored license values and the check
	/// timestamp are always cleared afterwards.
	/// </summary>
	internal void ActivateAsync(IActivationCallback callback) {
		operationState = 213434;
		operationTime = System.DateTime.MaxValue;
		EnsureInstance();
		activateCallback = callback;
		if (activateThread == null) {
			activateThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart((object state) => {
				try {
					string storedKey = ReadStoredKey();
					// With no stored key there is nothing to send, and the callback is told
					// LicenseActivated straight away. The finally block still runs.
					if (string.IsNullOrEmpty(storedKey)) {
						if (activateCallback != null) {
							activateCallback.LicenseActivated();
						}
						return;
					}
					FieldRecord result = null;
					int index = 0;
					do {
						// Servers are taken by index, starting at 0.
						ResourceInfo server = servers[index];
						result = ActivateLicense(storedKey, server);
						// Only an Activated result counts as success and ends the loop at once.
						if (result.GetOwner() == LicenseStatus.Activated) {
							if (activateCallback != null) {
								activateCallback.LicenseActivated();
							}
							return;
						}
						// On the last server, or on a ServerError or Rejected result, the label is
						// reported as the failure. Other statuses, such as ConnectionError,
						// UnexpectedError, InvalidSignature or StorageError, move on to the next
						// server. With the two configured servers, the second one always reaches
						// this branch or the success branch.
						if (index == servers.Count - 1 || result.GetOwner() == LicenseStatus.ServerError || result.GetOwner() == LicenseStatus.Activated || result.GetOwner() == LicenseStatus.Rejected) {
							if (activateCallback != null) {
								activateCallback.LicenseNotActivated(result.GetLabel());
							}
							return;
						}
						index++;
					} while (index < servers.Count && (result.GetOwner() != LicenseStatus.ServerError || (result.GetOwner() != LicenseStatus.Activated || result.GetOwner() != LicenseStatus.Rejected)));
					if (verifyCallback != null) {
						activateCallback.LicenseNotActivated(result.GetLabel());
					}
					return;
				} catch (System.Exception ex) {
					if (activateCallback != null) {
						activateCallback.LicenseNotActivated(ex.Message);
					}
					ErrorLogger.createErrorLog(ex);
					return;
				} finally {
					// Runs after success, failure or exception alike. The stored values are
					// therefore gone once this worker ends.
					ClearLicenseCache();
					operationState = 313434;
					operationTime = System.DateTime.MaxValue;
				}
			}));
			activateThread.IsBackground = true;
			activateThread.Start();
		} else {
			try {
				activateThread.Abort();
				// This join waits at most one second. The check and verify restarts wait with no
				// limit.
				activateThread.Join(1000);
				activateThread = null;
			} catch {
			}
			ActivateAsync(callback);
			return;
		}
	}
	/// <summary>
	/// Accepts only 29-character keys after upper-casing, which throws on a null key. The key must
	/// not contain a resolved forbidden string and must have the separator at indexes 5, 11, 17 and
	/// 23. With a one-character separator this gives five groups of five characters: 5 × 5 + 4 =
	/// 29.
	/// </summary>
	internal bool IsValidKeyFormat(string key) {
		key = key.ToUpperInvariant();
		if (key.Length != 29) {
			return false;
		}
		if (key.Contains(StringResolver.ResolveString(982729291))) {
			return false;
		}
		// Each search starts one past the previous expected position, so a separator found
		// anywhere earlier than expected makes the check fail.
		if (key.IndexOf(StringResolver.ResolveString(982729207), 0) != 5) {
			return false;
		}
		if (key.IndexOf(StringResolver.ResolveString(982729207), 6) != 11) {
			return false;
		}
		if (key.IndexOf(StringResolver.ResolveString(982729207), 12) != 17) {
			return false;
		}
		if (key.IndexOf(StringResolver.ResolveString(982729207), 18) != 23) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Convenience overload that discards the out message.
	/// </summary>
	internal StubDataSource GetLicense(bool showDialog) {
		string message = string.Empty;
		return GetLicense(showDialog, out message);
	}
	/// <summary>
	/// Returns true when a license can be obtained. Otherwise, with showDialog set, it offers the
	/// activation dialog and returns true only if the dialog reports true and a license can then be
	/// obtained.
	/// </summary>
	internal bool CheckFeatureAccess(bool showDialog, bool showMessage) {
		bool expected = true;
		if (GetLicense(showDialog) == null) {
			if (showDialog) {
				if (activationWindow != null) {
					ResetActivationWindow();
					activationWindow.ShowDisabledFeatureMessage(showMessage);
					System.Nullable<bool> dialogResult = activationWindow.ShowDialog();
					// Both GetValueOrDefault() == true and HasValue must hold, so a null dialog
					// result counts as a refusal. After that, the license is requested again
					// instead of trusting the dialog result alone.
					if (dialogResult.GetValueOrDefault() == expected && dialogResult.HasValue && GetLicense(showDialog) != null) {
						return true;
					}
				} else if (ShowActivationDialog(StringResolver.ResolveString(982741135), StringResolver.ResolveString(982741147))) {
					return true;
				}
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// Returns true once IsLicensed has returned true and caches that answer for the object's
	/// lifetime. A false answer is recomputed on each call. Exceptions are shown in a message box
	/// and give false.
	/// </summary>
	internal bool IsDisabled() {
		try {
			if (disabledChecked != null) {
				return isDisabled;
			}
			isDisabled = false;
			EnsureInstance();
			// isDisabled is cleared above before this test, so a previous exception cannot leave a
			// stale true.
			if (IsLicensed()) {
				isDisabled = true;
				disabledChecked = 1;
			}
			return isDisabled;
		} catch (System.Exception ex) {
			FMRTE_MacOS.MessageBox.Show(ex.Message);
		}
		return false;
	}
	/// <summary>
	/// Sends the key plus a machine key to one server. If the signed reply verifies, it deletes the
	/// stored response and key values. Every outcome is returned as a FieldRecord status rather
	/// than thrown.
	/// </summary>
	internal FieldRecord ActivateLicense(string key, ResourceInfo server) {
		FieldRecord result = new FieldRecord();
		try {
			LicenseStorage storage = LicenseStorage.GetInstance();
			int signatureStart = 0;
			int signatureEnd = 0;
			int endTagLength = 0;
			string storedResponse = storage.ReadBase64(StringResolver.ResolveString(982732715));
			// The machine key is taken from the previously stored response when possible, so the
			// request names the machine the license was issued for. If there is no stored field, a
			// fresh key is built.
			string requestMachineKey = ExtractField(storedResponse, StringResolver.ResolveString(982741156), false);
			if (string.IsNullOrEmpty(requestMachineKey)) {
				requestMachineKey = LicenseKeyGenerator.GetInstance().BuildLicenseKey(StringResolver.ResolveString(982728950), string.Empty);
			}
			// Request fields are joined with resolved separators, and each value is URL-escaped so
			// it cannot break the form encoding.
			string requestBody = StringResolver.ResolveString(982741172) + UrlHelper.EscapeUrlComponent(key) + StringResolver.ResolveString(982741201) + UrlHelper.EscapeUrlComponent(requestMachineKey) + StringResolver.ResolveString(982741219) + UrlHelper.EscapeUrlComponent(ErrorLogger.getFMRTEVersion());
			string response = SendRequest(requestBody, server);
			// An empty or null reply, including null from SendRequest when DNS gives no address,
			// becomes ServerError with fixed label and note.
			if (string.IsNullOrEmpty(response)) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(StringResolver.ResolveString(982741233));
				result.SetNote(StringResolver.ResolveString(982741273));
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741233), ErrorCode.Unknown));
				return result;
			}
			// The server's own error marker pair. Its label and note are copied into the result
			// and logged.
			if (response.Contains(StringResolver.ResolveString(982741285)) && response.Contains(StringResolver.ResolveString(982741317))) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(ExtractField(response, StringResolver.ResolveString(982741333), false));
				result.SetNote(ExtractField(response, StringResolver.ResolveString(982741347), false));
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741363) + ExtractField(response, StringResolver.ResolveString(982741347), false) + StringResolver.ResolveString(982741127) + System.Environment.NewLine + StringResolver.ResolveString(982741400) + ExtractField(response, StringResolver.ResolveString(982741333), false), ErrorCode.Unknown));
				return result;
			}
			// Both required markers must be present before the signature is parsed. Otherwise the
			// reply is logged with the key masked.
			if (!response.Contains(StringResolver.ResolveString(982741416)) || !response.Contains(StringResolver.ResolveString(982741443))) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(StringResolver.ResolveString(982741457));
				result.SetNote(StringResolver.ResolveString(982741487));
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741499) + MaskKey(response, key), ErrorCode.Unknown));
				return result;
			}
			signatureStart = response.IndexOf(StringResolver.ResolveString(982741443));
			signatureEnd = response.IndexOf(StringResolver.ResolveString(982741531));
			// Fixed tag lengths: 7 for the opening tag and 8 for the closing tag.
			int startTagLength = 7;
			endTagLength = 8;
			if (signatureStart < 0 || signatureEnd < 0) {
				result.SetOwner(LicenseStatus.MissingSignature);
				result.SetLabel(string.Empty);
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741546) + MaskKey(response, key), ErrorCode.Unknown));
				return result;
			}
			// The signed text is the reply with the whole signature element removed: everything
			// before the opening tag plus everything after the 8-character closing tag.
			string signedContent = response.Substring(0, signatureStart) + response.Substring(signatureEnd + endTagLength);
			// The length is end − start − 8 + 1, which equals end − (start + 7) given these tag
			// lengths. For example, with start = 100 and end = 150, this takes 43 characters from
			// index 107 to 149, stopping just before the closing tag.
			string signature = response.Substring(signatureStart + startTagLength, signatureEnd - signatureStart - endTagLength + 1);
			bool isValid = VerifySignature(signedContent, signature);
			if (isValid) {
				storage = LicenseStorage.GetInstance();
				storage.SetSkipSave(true);
				// The key is deleted only if deleting the response succeeded. If either deletion
				// fails, the storage error text and exception message become the label.
				if (!storage.DeleteValue(StringResolver.ResolveString(982732715)) || !storage.DeleteValue(StringResolver.ResolveString(982732728))) {
					result.SetOwner(LicenseStatus.StorageError);
					result.SetLabel(storage.lastError + StringResolver.ResolveString(982732697) + storage.lastException.Message);
				} else {
					result.SetOwner(LicenseStatus.Activated);
					result.SetLabel(string.Empty);
				}
			} else {
				result.SetOwner(LicenseStatus.InvalidSignature);
				result.SetLabel(string.Empty);
			}
			return result;
		} catch (System.NotSupportedException ex) {
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			return result;
		} catch (System.ArgumentNullException ex) {
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			return result;
		} catch (System.Security.SecurityException ex) {
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			return result;
		} catch (System.UriFormatException ex) {
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			return result;
		} catch (System.Exception ex) {
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.UnexpectedError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			return result;
		}
	}
	/// <summary>
	/// Applies a license reply saved to a file without contacting a server. The content may be
	/// plain text or Base64 of the UTF-8 text. Any result other than Activated is thrown as an
	/// exception carrying the label.
	/// </summary>
	internal void ActivateFromFile(string path) {
		using (System.IO.Stream stream = System.IO.File.Open(path, System.IO.FileMode.Open)) {
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
			byte[] bytes = reader.ReadBytes(System.Convert.ToInt32(stream.Length));
			string content = System.Text.Encoding.UTF8.GetString(bytes);
			// Base64 content is decoded once more, so both forms reach ValidateLicense as the same
			// plain text.
			if (ZalsaTia.Converters.StringUtilities.IsBase64(content)) {
				content = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(content));
			}
			// Passing the content as the response skips the network request. The empty key makes
			// MaskKey leave logged text unchanged, and it is stored as the Base64 of an empty
			// string.
			FieldRecord result = ValidateLicense(string.Empty, null, content);
			if (result.GetOwner() != LicenseStatus.Activated) {
				throw new System.Exception(result.GetLabel());
			}
			// Only a successful apply updates the check timestamp.
			AppPaths.Settings.LastTimeCheckedL = System.DateTime.Now;
			AppPaths.Settings.Save();
		}
	}
	/// <summary>
	/// Builds the same fields as ValidateLicense's online request, with the same prefix and
	/// separators but without URL escaping. The result is returned as Base64 of the UTF-8 text.
	/// </summary>
	internal string EncodeRequest(string key) {
		string requestMachineKey = LicenseKeyGenerator.GetInstance().BuildLicenseKey(StringResolver.ResolveString(982728950), string.Empty);
		string request = StringResolver.ResolveString(982741618) + key + StringResolver.ResolveString(982741201) + requestMachineKey + StringResolver.ResolveString(982741219) + ErrorLogger.getFMRTEVersion();
		return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(request));
	}
	/// <summary>
	/// Rechecks a stored key online. When the signature verifies, it records the running assembly's
	/// version in storage. When the signature fails, it deletes the stored response and key and
	/// reloads the file store. Expiry and machine key are not checked here.
	/// </summary>
	internal FieldRecord ValidateOnline(string key, ResourceInfo server) {
		FieldRecord result = new FieldRecord();
		string response = string.Empty;
		try {
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741645) + server.GetName());
			}
			string requestMachineKey = LicenseKeyGenerator.GetInstance().BuildLicenseKey(StringResolver.ResolveString(982728950), string.Empty);
			string signatureBlock;
			string signature;
			string requestBody = StringResolver.ResolveString(982741677) + UrlHelper.EscapeUrlComponent(key) + StringResolver.ResolveString(982741201) + UrlHelper.EscapeUrlComponent(requestMachineKey) + StringResolver.ResolveString(982741219) + UrlHelper.EscapeUrlComponent(ErrorLogger.getFMRTEVersion());
			response = SendRequest(requestBody, server);
			if (string.IsNullOrEmpty(response)) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(StringResolver.ResolveString(982741701));
				result.SetNote(StringResolver.ResolveString(982741273));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741734));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741701), ErrorCode.Unknown));
				return result;
			}
			// Uses its own error and success markers, different from ValidateLicense's.
			if (response.Contains(StringResolver.ResolveString(982741767)) && response.Contains(StringResolver.ResolveString(982741317))) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(ExtractField(response, StringResolver.ResolveString(982741333), false));
				result.SetNote(ExtractField(response, StringResolver.ResolveString(982741347), false));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741363) + ExtractField(response, StringResolver.ResolveString(982741347), false) + StringResolver.ResolveString(982741127) + System.Environment.NewLine + StringResolver.ResolveString(982741400) + ExtractField(response, StringResolver.ResolveString(982741333), false));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741363) + ExtractField(response, StringResolver.ResolveString(982741347), false) + StringResolver.ResolveString(982741127) + System.Environment.NewLine + StringResolver.ResolveString(982741400) + ExtractField(response, StringResolver.ResolveString(982741333), false), ErrorCode.Unknown));
				return result;
			}
			if (!response.Contains(StringResolver.ResolveString(982741792)) || !response.Contains(StringResolver.ResolveString(982741443))) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(StringResolver.ResolveString(982741457));
				result.SetNote(StringResolver.ResolveString(982741487));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741499) + response.Replace(key, StringResolver.ResolveString(982741812)));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741499) + response.Replace(key, StringResolver.ResolveString(982741812)), ErrorCode.Unknown));
				return result;
			}
			// The first call returns the whole signature element, tags included, and the second
			// takes the text inside it. The whole element is what gets removed from the signed
			// content.
			signatureBlock = ExtractField(response, StringResolver.ResolveString(982741838), true);
			signature = ExtractField(signatureBlock, StringResolver.ResolveString(982741838), false);
			if (string.IsNullOrEmpty(signature)) {
				result.SetNote(StringResolver.ResolveString(982741850));
				result.SetOwner(LicenseStatus.MissingSignature);
				result.SetLabel(StringResolver.ResolveString(982741457));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741546) + response.Replace(key, StringResolver.ResolveString(982741812)));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741546) + response.Replace(key, StringResolver.ResolveString(982741812)), ErrorCode.Unknown));
				return result;
			}
			// Replace removes every occurrence of the element, so the verified text must match the
			// signed text exactly with the element taken out.
			string signedContent = response.Replace(signatureBlock, string.Empty);
			bool isValid = VerifySignature(signedContent, signature);
			LicenseStorage storage = LicenseStorage.GetInstance();
			if (isValid) {
				string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
				string encodedVersion = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(version));
				// The version is Base64-encoded and then stored as UTF-8 bytes, the same layout as
				// the values ValidateLicense writes.
				if (!storage.WriteValue(StringResolver.ResolveString(982732770), System.Text.Encoding.UTF8.GetBytes(encodedVersion))) {
					result.SetNote(StringResolver.ResolveString(982741862));
					result.SetOwner(LicenseStatus.StorageError);
					result.SetLabel(storage.lastError + StringResolver.ResolveString(982732697) + storage.lastException.Message);
					if (debugMode) {
						WriteDiagnostics(storage.lastError + StringResolver.ResolveString(982732697) + storage.lastException.Message);
					}
					ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741874) + result.GetLabel()));
					ErrorLogger.createErrorLog(storage.lastException, StringResolver.ResolveString(982741912));
				} else {
					result.SetOwner(LicenseStatus.Activated);
					result.SetLabel(string.Empty);
					result.SetNote(string.Empty);
				}
			} else {
				// The key is deleted only when deleting the response succeeded. The file store is
				// then reloaded with the values removed.
				storage.SetSkipSave(true);
				if (storage.DeleteValue(StringResolver.ResolveString(982732715))) {
					storage.DeleteValue(StringResolver.ResolveString(982732728));
				}
				result.SetOwner(LicenseStatus.InvalidSignature);
				result.SetLabel(string.Empty);
				result.SetNote(StringResolver.ResolveString(982741850));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741939) + response.Replace(key, StringResolver.ResolveString(982741812)));
				}
				storage.LoadFileStore(true);
			}
			return result;
		} catch (System.NotSupportedException ex) {
			result.SetNote(StringResolver.ResolveString(982741976));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741988) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.ArgumentNullException ex) {
			result.SetNote(StringResolver.ResolveString(982742042));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741988) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.Security.SecurityException ex) {
			result.SetNote(StringResolver.ResolveString(982742054));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741988) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.UriFormatException ex) {
			result.SetNote(StringResolver.ResolveString(982742066));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741988) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.Net.WebException ex) {
			System.Net.HttpWebResponse httpResponse = (System.Net.HttpWebResponse)ex.Response;
			result.SetVisible(true);
			if (httpResponse != null) {
				result.SetNote(string.Empty + (int)httpResponse.StatusCode);
				result.SetLabel(httpResponse.StatusDescription);
			} else {
				result.SetNote(StringResolver.ResolveString(982742078));
				result.SetLabel(ex.Message);
			}
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741988) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.Exception ex) {
			result.SetNote(StringResolver.ResolveString(982742090));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.UnexpectedError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982741988) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		}
	}
	/// <summary>
	/// Validates a license reply. It fetches the reply from the server when response is null or
	/// empty, or otherwise parses the given text. After the signature checks out, it enforces
	/// expiry and minimum version, stores the reply, and compares its machine key with this
	/// machine's key.
	/// </summary>
	internal FieldRecord ValidateLicense(string key, ResourceInfo server, string response) {
		FieldRecord result = new FieldRecord();
		LicenseStorage storage, fallbackStorage;
		string versionText;
		System.Version version;
		System.Net.HttpWebResponse httpResponse;
		try {
			string signatureBlock, signature, startDateText, currentMachineKey, licensedMachineKey, requestMachineKey, requestBody;
			// An offline reply from ActivateFromFile skips the request, and server may then be
			// null. Null concatenates as empty in the log messages below.
			if (string.IsNullOrEmpty(response)) {
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982742102) + server.GetName());
				}
				requestMachineKey = LicenseKeyGenerator.GetInstance().BuildLicenseKey(StringResolver.ResolveString(982728950), string.Empty);
				requestBody = StringResolver.ResolveString(982741618) + UrlHelper.EscapeUrlComponent(key) + StringResolver.ResolveString(982741201) + UrlHelper.EscapeUrlComponent(requestMachineKey) + StringResolver.ResolveString(982741219) + UrlHelper.EscapeUrlComponent(ErrorLogger.getFMRTEVersion());
				response = SendRequest(requestBody, server);
			} else if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742146));
			}
			if (string.IsNullOrEmpty(response)) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(StringResolver.ResolveString(982742181));
				result.SetNote(StringResolver.ResolveString(982741273));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982742219));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982742181), ErrorCode.Unknown));
				return result;
			}
			if (response.Contains(StringResolver.ResolveString(982742257)) && response.Contains(StringResolver.ResolveString(982741317))) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(ExtractField(response, StringResolver.ResolveString(982741333), false));
				result.SetNote(ExtractField(response, StringResolver.ResolveString(982741347), false));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741363) + ExtractField(response, StringResolver.ResolveString(982741347), false) + StringResolver.ResolveString(982741127) + System.Environment.NewLine + StringResolver.ResolveString(982741400) + ExtractField(response, StringResolver.ResolveString(982741333), false));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741363) + ExtractField(response, StringResolver.ResolveString(982741347), false) + StringResolver.ResolveString(982741127) + System.Environment.NewLine + StringResolver.ResolveString(982741400) + ExtractField(response, StringResolver.ResolveString(982741333), false), ErrorCode.Unknown));
				return result;
			}
			if (!response.Contains(StringResolver.ResolveString(982742287)) || !response.Contains(StringResolver.ResolveString(982741443))) {
				result.SetOwner(LicenseStatus.ServerError);
				result.SetLabel(StringResolver.ResolveString(982741457));
				result.SetNote(StringResolver.ResolveString(982741487));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741499) + MaskKey(response, key));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741499) + MaskKey(response, key), ErrorCode.Unknown));
				return result;
			}
			signatureBlock = ExtractField(response, StringResolver.ResolveString(982741838), true);
			signature = ExtractField(signatureBlock, StringResolver.ResolveString(982741838), false);
			if (string.IsNullOrEmpty(signature)) {
				result.SetNote(StringResolver.ResolveString(982741850));
				result.SetOwner(LicenseStatus.MissingSignature);
				result.SetLabel(StringResolver.ResolveString(982741457));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741546) + MaskKey(response, key));
				}
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741546) + MaskKey(response, key), ErrorCode.Unknown));
				return result;
			}
			string signedContent = response.Replace(signatureBlock, string.Empty);
			bool isValid = VerifySignature(signedContent, signature);
			if (isValid) {
				startDateText = ExtractField(response, StringResolver.ResolveString(982742312), false);
				System.IFormatProvider culture;
				string encodedResponse, encodedKey, encodedExpiry, encodedVersion;
				// Missing or non-integer valid days give null, which leaves the default expiry in
				// place.
				System.Nullable<int> validDays = GetOptionalInt(response, StringResolver.ResolveString(982742329));
				versionText = ExtractField(response, StringResolver.ResolveString(982732770), false);
				culture = new System.Globalization.CultureInfo(StringResolver.ResolveString(982732789), true);
				// Expiry falls back to 1 Jan 2099 unless both the start date and the number of
				// days are present.
				System.DateTime expiryDate = new System.DateTime(2099, 1, 1);
				if (startDateText != null && validDays.HasValue) {
					expiryDate = System.DateTime.Parse(startDateText, culture, System.Globalization.DateTimeStyles.AssumeLocal).AddDays(validDays.Value);
					// TimeSpan.Days truncates towards zero, so a license is rejected only once it
					// is at least a full day past expiry. For example, expiry at 10:00 yesterday
					// is still accepted at 09:00 today (−23 h gives 0) and rejected after 10:00
					// (−24 h gives −1).
					if (expiryDate.Subtract(System.DateTime.Now).Days < 0) {
						result.SetOwner(LicenseStatus.Rejected);
						result.SetLabel(StringResolver.ResolveString(982742343));
						result.SetNote(StringResolver.ResolveString(982742451));
						if (debugMode) {
							WriteDiagnostics(StringResolver.ResolveString(982742343) + System.Environment.NewLine + StringResolver.ResolveString(982742463) + expiryDate.Day + StringResolver.ResolveString(982740993) + expiryDate.Month + StringResolver.ResolveString(982740993) + expiryDate.Year);
						}
						return result;
					}
				}
				version = null;
				if (!string.IsNullOrEmpty(versionText)) {
					// A malformed version string throws, which the general catch turns into
					// UnexpectedError.
					version = new System.Version(versionText);
				}
				// A reply without a version is rejected. This also guarantees that versionText is
				// non-empty when it is encoded below.
				if (version == null || version < minimumVersion) {
					result.SetOwner(LicenseStatus.Rejected);
					result.SetLabel(StringResolver.ResolveString(982742476));
					result.SetNote(StringResolver.ResolveString(982742650));
					if (debugMode) {
						WriteDiagnostics(StringResolver.ResolveString(982742476) + System.Environment.NewLine + StringResolver.ResolveString(982742463) + expiryDate.Day + StringResolver.ResolveString(982740993) + expiryDate.Month + StringResolver.ResolveString(982740993) + expiryDate.Year);
					}
					return result;
				}
				storage = LicenseStorage.GetInstance();
				storage.SetSkipSave(true);
				encodedResponse = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(response));
				encodedKey = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(key));
				// The expiry is stored as day, month and year joined by the same resolved
				// separator, without zero padding.
				encodedExpiry = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(expiryDate.Day + StringResolver.ResolveString(982740993) + expiryDate.Month + StringResolver.ResolveString(982740993) + expiryDate.Year));
				encodedVersion = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(versionText));
				// Each value is stored as Base64 text written as UTF-8 bytes. The writes stop at
				// the first failure, so later values are then left unwritten.
				if (!storage.WriteValue(StringResolver.ResolveString(982732715), System.Text.Encoding.UTF8.GetBytes(encodedResponse)) || !storage.WriteValue(StringResolver.ResolveString(982732728), System.Text.Encoding.UTF8.GetBytes(encodedKey)) || !storage.WriteValue(StringResolver.ResolveString(982732753), System.Text.Encoding.UTF8.GetBytes(encodedExpiry)) || !storage.WriteValue(StringResolver.ResolveString(982732770), System.Text.Encoding.UTF8.GetBytes(encodedVersion))) {
					result.SetNote(StringResolver.ResolveString(982741862));
					result.SetOwner(LicenseStatus.StorageError);
					result.SetLabel(storage.lastError + StringResolver.ResolveString(982732697) + storage.lastException.Message);
					if (debugMode) {
						WriteDiagnostics(storage.lastError + StringResolver.ResolveString(982732697) + storage.lastException.Message);
					}
					ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741874) + result.GetLabel()));
					ErrorLogger.createErrorLog(storage.lastException, StringResolver.ResolveString(982741912));
				} else {
					// The values are saved before this machine-key comparison, so a reply issued
					// for another machine stays stored even though it is reported as Rejected.
					currentMachineKey = LicenseKeyGenerator.GetInstance().BuildLicenseKey(StringResolver.ResolveString(982728950), string.Empty);
					licensedMachineKey = ExtractField(response, StringResolver.ResolveString(982741156), false);
					// The comparison ignores case. In both outcomes the file store is reloaded so
					// it reflects the values just written.
					if (currentMachineKey.Equals(licensedMachineKey, System.StringComparison.InvariantCultureIgnoreCase)) {
						storage.LoadFileStore(true);
						result.SetOwner(LicenseStatus.Activated);
						result.SetLabel(string.Empty);
						result.SetNote(string.Empty);
					} else {
						storage.LoadFileStore(true);
						result.SetOwner(LicenseStatus.Rejected);
						result.SetLabel(StringResolver.ResolveString(982742662));
						result.SetNote(StringResolver.ResolveString(982742730));
						if (debugMode) {
							WriteDiagnostics(StringResolver.ResolveString(982742742) + System.Environment.NewLine + StringResolver.ResolveString(982742811) + currentMachineKey + System.Environment.NewLine + StringResolver.ResolveString(982742830) + licensedMachineKey);
						}
					}
				}
			} else {
				fallbackStorage = LicenseStorage.GetInstance();
				fallbackStorage.SetSkipSave(true);
				// As in ValidateOnline, the key is removed only after the response deletion
				// succeeds.
				if (fallbackStorage.DeleteValue(StringResolver.ResolveString(982732715))) {
					fallbackStorage.DeleteValue(StringResolver.ResolveString(982732728));
				}
				result.SetOwner(LicenseStatus.InvalidSignature);
				result.SetLabel(string.Empty);
				result.SetNote(StringResolver.ResolveString(982741850));
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982741939) + MaskKey(response, key));
				}
				fallbackStorage.LoadFileStore(true);
				ErrorLogger.createErrorLog(new ZalsaTia.Exceptions.FMRTE_Exception(StringResolver.ResolveString(982741939) + MaskKey(response, key)));
			}
			return result;
		} catch (System.NotSupportedException ex) {
			result.SetNote(StringResolver.ResolveString(982741976));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742849) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.ArgumentNullException ex) {
			result.SetNote(StringResolver.ResolveString(982742042));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742849) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.Security.SecurityException ex) {
			result.SetNote(StringResolver.ResolveString(982742054));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742849) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.UriFormatException ex) {
			result.SetNote(StringResolver.ResolveString(982742066));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742849) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.Net.WebException ex) {
			httpResponse = (System.Net.HttpWebResponse)ex.Response;
			result.SetVisible(true);
			if (httpResponse != null) {
				result.SetNote(string.Empty + (int)httpResponse.StatusCode);
				result.SetLabel(httpResponse.StatusDescription);
			} else {
				result.SetNote(StringResolver.ResolveString(982742078));
				result.SetLabel(ex.Message);
			}
			result.SetOwner(LicenseStatus.ConnectionError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742849) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		} catch (System.Exception ex) {
			result.SetNote(StringResolver.ResolveString(982742090));
			result.SetVisible(true);
			result.SetLabel(ex.Message);
			result.SetOwner(LicenseStatus.UnexpectedError);
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982741603) + server);
			if (debugMode) {
				WriteDiagnostics(StringResolver.ResolveString(982742849) + ex.Message + StringResolver.ResolveString(982742026) + server);
			}
			return result;
		}
	}
	/// <summary>
	/// Hides the key in logged text. An empty or null key returns the text as is, because
	/// String.Replace throws ArgumentException for an empty search string.
	/// </summary>
	private static string MaskKey(string text, string key) {
		if (string.IsNullOrEmpty(key)) {
			return text;
		}
		return text.Replace(key, StringResolver.ResolveString(982741812));
	}
	/// <summary>
	/// Setting the timestamp to DateTime.MinValue makes the next CheckLicenseAsync pass the one-day
	/// throttle. Three stored values are deleted; the version value written by ValidateOnline is
	/// left alone. Errors are logged, not thrown.
	/// </summary>
	internal void ClearLicenseCache() {
		try {
			AppPaths.Settings.LastTimeCheckedL = System.DateTime.MinValue;
			AppPaths.Settings.Save();
			LicenseStorage storage = LicenseStorage.GetInstance();
			storage.SetSkipSave(true);
			storage.DeleteValue(StringResolver.ResolveString(982732715));
			storage.DeleteValue(StringResolver.ResolveString(982732728));
			storage.DeleteValue(StringResolver.ResolveString(982732753));
		} catch (System.Exception ex) {
			ErrorLogger.createErrorLog(ex);
		}
	}
	/// <summary>
	/// Discards the status message and keeps only the boolean.
	/// </summary>
	internal bool IsLicensed() {
		string message = string.Empty;
		return TryGetLicenseStatus(out message);
	}
	/// <summary>
	/// Queries an NTP server over UDP and converts its transmit timestamp into a DateTime. The
	/// first resolved address is used.
	/// </summary>
	internal static System.DateTime GetNetworkTime() {
		byte[] ntpData = new byte[48];
		// 27 (0x1B) sets leap indicator 0, version 3 and mode 3, which marks a client request in
		// the 48-byte NTP header.
		ntpData[0] = 27;
		System.Net.IPAddress[] addresses = System.Net.Dns.GetHostEntry(StringResolver.ResolveString(982742892)).AddressList;
		System.Net.IPEndPoint endPoint = new System.Net.IPEndPoint(addresses[0], 123);
		System.Net.Sockets.Socket socket;
		socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
		socket.Connect(endPoint);
		socket.Send(ntpData);
		socket.Receive(ntpData);
		socket.Close();
		ulong intPart, fractPart;
		// The transmit timestamp sits at offset 40 as whole seconds and at offset 44 as a 32-bit
		// fraction, both big-endian on the wire.
		intPart = System.BitConverter.ToUInt32(ntpData, 40);
		fractPart = System.BitConverter.ToUInt32(ntpData, 44);
		intPart = SwapEndianness(intPart);
		fractPart = SwapEndianness(fractPart);
		// The fraction is scaled by 1000 / 2^32 to give milliseconds. For example, a fraction of
		// 0x80000000 adds 500 ms.
		ulong milliseconds = intPart * 1000ul + fractPart * 1000ul / 4294967296ul;
		System.DateTime epoch = new System.DateTime(1900, 1, 1);
		System.DateTime networkTime;
		// The result counts from 1 Jan 1900, the NTP epoch. It is UTC time, but its Kind is
		// Unspecified.
		networkTime = epoch.AddMilliseconds((long)milliseconds);
		return networkTime;
	}
	/// <summary>
	/// Reverses the low four bytes, for example 0x11223344 becomes 0x44332211. Bits above 32 are
	/// dropped.
	/// </summary>
	private static uint SwapEndianness(ulong value) {
		return (uint)(((value & 0xFFul) << 24) + ((value & 0xFF00ul) << 8) + ((value & 0xFF0000ul) >> 8) + ((value & 0xFF000000ul) >> 24));
	}
	/// <summary>
	/// Reads the stored key, which is held as Base64 text. Returns null when nothing is stored or
	/// on error, and uses ReadStoredKeyFallback when the storage reports an exception.
	/// </summary>
	internal string ReadStoredKey() {
		try {
			LicenseStorage storage = LicenseStorage.GetInstance();
			storage.SetSkipSave(true);
			byte[] data = storage.ReadBinary(StringResolver.ResolveString(982732728));
			if (storage.lastException != null) {
				return ReadStoredKeyFallback();
			}
			if (data == null) {
				return null;
			}
			// Undoes the layout used when the key was written: the stored bytes are Base64 text,
			// which is decoded to get the key.
			string key = System.Text.Encoding.Default.GetString(data);
			key = System.Text.Encoding.Default.GetString(System.Convert.FromBase64String(key));
			return key;
		} catch (System.Exception ex) {
			ErrorLogger.createErrorLog(ex);
			// Errors are shown in a message box. This also happens when it is called from
			// CheckLicenseAsync and from the activate worker.
			FMRTE_MacOS.MessageBox.Show(ex.Message);
			return null;
		}
	}
	internal void RequestActivation(IActivationCallback callback) {
		ActivateAsync(callback);
	}
	/// <summary>
	/// Posts the form body to a server and returns the whole reply text. When the server's flag is
	/// set, the name is first resolved through DNS and the first address replaces it. A DNS failure
	/// is rethrown as a generic exception with a resolved message.
	/// </summary>
	internal string SendRequest(string body, ResourceInfo server) {
		string host = string.Empty;
		if (server.GetIsEnabled()) {
			System.Net.IPHostEntry hostEntry = null;
			try {
				hostEntry = System.Net.Dns.GetHostEntry(server.GetName());
			} catch (System.Exception) {
				if (debugMode) {
					WriteDiagnostics(StringResolver.ResolveString(982743061) + server.GetName() + StringResolver.ResolveString(982743138));
				}
				throw new System.Exception(StringResolver.ResolveString(982743154));
			}
			// Having no address yields null, which callers treat like an empty reply.
			if (hostEntry == null) {
				return null;
			}
			if (hostEntry.AddressList.Length == 0) {
				return null;
			}
			host = hostEntry.AddressList[0].ToString();
		} else {
			host = server.GetName();
		}
		string hostPath = host + StringResolver.ResolveString(982740993) + server.GetCulture() + StringResolver.ResolveString(982740993);
		string path = server.GetPath();
		string url = server.GetCategory() + StringResolver.ResolveString(982743237) + hostPath + StringResolver.ResolveString(982743247) + path;
		// The handler accepts only a certificate equal to the pinned one and rejects every other
		// certificate, whatever the policy errors. It is added to the process-wide
		// ServicePointManager on each call.
		System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback((object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors) => {
			System.Security.Cryptography.X509Certificates.X509Certificate2 pinnedCertificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificateBytes);
			if (pinnedCertificate.Equals(certificate)) {
				return true;
			}
			return false;
		});
		System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
		request.KeepAlive = false;
		// HTTP/1.0 without keep-alive, so each request uses a new connection.
		request.ProtocolVersion = System.Net.HttpVersion.Version10;
		request.Method = StringResolver.ResolveString(982743255);
		request.UserAgent = StringResolver.ResolveString(982741135);
		// Encoding.ASCII turns any non-ASCII character into '?', so the callers' escaping is what
		// keeps the values intact.
		byte[] bodyBytes = System.Text.Encoding.ASCII.GetBytes(body);
		request.ContentType = StringResolver.ResolveString(982735050);
		request.ContentLength = bodyBytes.Length;
		System.IO.Stream requestStream = request.GetRequestStream();
		requestStream.Write(bodyBytes, 0, bodyBytes.Length);
		requestStream.Close();
		// GetResponse throws WebException for error statuses. The callers' WebException handlers
		// read the status code from that exception.
		System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
		System.IO.Stream responseStream = response.GetResponseStream();
		System.IO.StreamReader reader = new System.IO.StreamReader(responseStream);
		string content = reader.ReadToEnd();
		return content;
	}
	/// <summary>
	/// Returns the tagged field as an int, or null when the tag is missing or the text is not an
	/// integer. For example, "30" gives 30 and "30d" gives null.
	/// </summary>
	internal System.Nullable<int> GetOptionalInt(string text, string tag) {
		int value = 0;
		string field = ExtractField(text, tag, false);
		if (field == null || !int.TryParse(field, out value)) {
			return default(System.Nullable<int>);
		}
		return new System.Nullable<int>(value);
	}
	/// <summary>
	/// Finds the first opening tag and the first closing tag for a given tag name. It returns the
	/// inner text, or the whole element when includeTags is set, and returns null when either tag
	/// is missing.
	/// </summary>
	internal string ExtractField(string text, string tag, bool includeTags) {
		int start = text.IndexOf(StringResolver.ResolveString(982743266) + tag + StringResolver.ResolveString(982743274));
		int end = text.IndexOf(StringResolver.ResolveString(982743282) + tag + StringResolver.ResolveString(982743274));
		int startTagLength = (StringResolver.ResolveString(982743266) + tag + StringResolver.ResolveString(982743274)).Length;
		int endTagLength = (StringResolver.ResolveString(982743282) + tag + StringResolver.ResolveString(982743274)).Length;
		if (includeTags) {
			startTagLength = 0;
		}
		if (start < 0 || end < 0) {
			return null;
		}
		if (includeTags) {
			// The whole element runs from the opening tag through the end of the closing tag. For
			// example, with the opening tag at 10, the closing tag at 40 and a closing-tag length
			// of 6, this takes Substring(10, 36), covering 10 to 45.
			return text.Substring(start + startTagLength, end - start + endTagLength);
		}
		// This length equals the inner text only when the closing tag is one character longer than
		// the opening tag. For example, with lengths 5 and 6 at positions 10 and 40, it takes
		// Substring(15, 25), covering 15 to 39. A closing tag found before the opening tag gives a
		// negative length and throws.
		return text.Substring(start + startTagLength, end - start - endTagLength + 1);
	}
	/// <summary>
	/// Checks a Base64 signature over the UTF-8 bytes of the content, using the public key of the
	/// pinned certificate and the resolved algorithm name. Malformed Base64 throws a
	/// FormatException, which the callers' general catch handles.
	/// </summary>
	internal bool VerifySignature(string content, string signature) {
		byte[] data = System.Text.Encoding.UTF8.GetBytes(content);
		byte[] signatureBytes = System.Convert.FromBase64String(signature);
		Org.BouncyCastle.X509.X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser();
		Org.BouncyCastle.X509.X509Certificate certificate = parser.ReadCertificate(certificateBytes);
		Org.BouncyCastle.Crypto.ISigner signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner(StringResolver.ResolveString(982743291));
		// false initialises the signer for verification rather than signing.
		signer.Init(false, certificate.GetPublicKey());
		signer.BlockUpdate(data, 0, data.Length);
		return signer.VerifySignature(signatureBytes);
	}
	/// <summary>
	/// Reads a whole file and formats it as hex text. A resolved prefix comes first, each byte is
	/// formatted with a resolved format string, and a resolved suffix closes the text.
	/// </summary>
	internal string ReadFileAsHex(string path) {
		byte[] bytes;
		using (System.IO.FileStream stream = System.IO.File.OpenRead(path)) {
			bytes = new byte[stream.Length];
			stream.Read(bytes, 0, System.Convert.ToInt32(stream.Length));
		}
		{
			string hex = StringResolver.ResolveString(982743310);
			for (int index = 0; index < bytes.Length; index++) {
				byte value = bytes[index];
				// The first byte is preceded by a different resolved piece than the separator
				// placed before every later byte.
				if (index > 0) {
					hex = hex + StringResolver.ResolveString(982743344) + value.ToString(StringResolver.ResolveString(982729158));
				} else {
					hex = hex + StringResolver.ResolveString(982732163) + value.ToString(StringResolver.ResolveString(982729158));
				}
			}
			hex += StringResolver.ResolveString(982743355);
			return hex;
		}
	}
}
