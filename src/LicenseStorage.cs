/*
 * Persists licence key-value data in one of two places: a binary-serialized FilesystemRegistry
 * file in the application cache folder, or a Windows registry key. _disableFilesystemRegistry
 * picks the place; it is set to true and nothing here changes it. So reads, writes and deletes go
 * to the file, and only CountSubKeys and CountValues query the registry. The file store loads
 * lazily through EnsureLoaded, and every write or delete saves the whole file. Most failures come
 * back as null, false or 0, with details left in lastError and lastException.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

internal sealed class LicenseStorage
{
	private bool _fileBased = false;

	/// <summary>
	/// Despite its name, true selects the file store; false would send reads and writes to
	/// _registryHive under _FSRegistryPath.
	/// </summary>
	private bool _disableFilesystemRegistry = true;

	private string _regPath = string.Empty;

	private FMRTE_Core.LicenseManager.FilesystemRegistry _fSRegistry = null;

	private string _FSRegistryPath = StringResolver.ResolveString(982743399);

	private RegistryKey _registryHive = Registry.LocalMachine;

	internal Exception lastException = null;

	internal string lastError = string.Empty;

	internal LicenseStorage()
	{
		if (_disableFilesystemRegistry)
		{
			// The cache folder is created before the path is extended to a file name, so
			// LoadFileStore can create the file when it is missing.
			_regPath = AppPaths.EnsureCacheFolder();
			Directory.CreateDirectory(_regPath);
			_regPath = Path.Combine(_regPath, StringResolver.ResolveString(982743422));

			//Enforce this to be a filesystem based registry
			LoadFileStore(true);
		}

	}

	private static LicenseStorage _instance = null;

	internal bool IsSkipSave()
	{
		return _fileBased;
	}
	internal void SetSkipSave(bool value)
	{
		_fileBased = value;
	}

	internal string GetKeyPath()
	{
		return _FSRegistryPath;
	}
	internal void SetKeyPath(string value)
	{
		_FSRegistryPath = value;
	}

	internal RegistryKey GetRootKey()
	{
		return _registryHive;
	}
	internal void SetRootKey(RegistryKey value)
	{
		_registryHive = value;
	}

	/// <summary>
	/// Creates the single instance on first call, and that first call also loads or creates the
	/// store file.
	/// </summary>
	internal static LicenseStorage GetInstance()
	{
		if (_instance == null)
		{
			_instance = new LicenseStorage();
		}

		return _instance;
	}

	/// <summary>
	/// Reloads from disk only while the store is null, as after a failed load, a failed save or
	/// DeleteAll. It returns false when that reload fails too.
	/// </summary>
	private bool EnsureLoaded()
	{
		if (_fSRegistry == null)
		{
			LoadFileStore(true);
		}
		return !(_fSRegistry == null);

	}

	private bool DeleteFileStore()
	{
		try
		{
			_fSRegistry = null;
			File.Delete(_regPath);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	private bool SaveFileStore()
	{
		try
		{
			if (_fSRegistry == null)
			{
				return false;
			}

			string regPath;
			regPath = AppPaths.EnsureCacheFolder();
			if (!Directory.Exists(regPath))
			{
				Directory.CreateDirectory(regPath);
			}

			// FileMode.Create truncates any existing file, so every save rewrites the entire
			// store.
			using (Stream fileStream = File.Open(_regPath, FileMode.Create, FileAccess.ReadWrite))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(fileStream, _fSRegistry);
				fileStream.Close();

				return true;
			}
		}
		catch (Exception ex)
		{
			ErrorLogger.createErrorLog(ex, StringResolver.ResolveString(982743438));
			lastException = ex;
			lastError = ex.Message;
			// Dropping the in-memory store discards writes that were not saved; the next
			// EnsureLoaded reloads the last file on disk.
			_fSRegistry = null;
			return false;
		}
	}

	internal void LoadFileStore(bool isStarting)
	{
		try
		{
			// A missing file yields a new empty store, which is saved at once and so creates the
			// file.
			if (!File.Exists(_regPath))
			{
				_fSRegistry = new FMRTE_Core.LicenseManager.FilesystemRegistry();
				SaveFileStore();
				return;
			}

			using (Stream fileStream = File.Open(_regPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				_fSRegistry = (FMRTE_Core.LicenseManager.FilesystemRegistry)formatter.Deserialize(fileStream);
				fileStream.Close();
			}
		}
		catch (System.Reflection.TargetInvocationException ex)
		{
			ErrorLogger.createErrorLog(ex);
			try
			{
				File.Delete(_regPath);
				// A file that cannot be deserialized is deleted and, on the first attempt only,
				// loaded again. The retry passes false, so it finds no file, starts an empty store
				// and cannot recurse further.
				if (isStarting)
				{
					LoadFileStore(false);
				}
			}
			catch { }
		}
		catch (SerializationException ex)
		{
			ErrorLogger.createErrorLog(ex);
			try
			{
				File.Delete(_regPath);
				if (isStarting)
				{
					LoadFileStore(false);
				}
			}
			catch { }
		}
		catch (Exception ex)
		{
			lastException = ex;
			lastError = ex.Message;
			// Any other error leaves no store, so later reads return null and writes return false
			// until a load succeeds.
			_fSRegistry = null;
			ErrorLogger.createErrorLog(ex);
		}
	}

	internal string ReadString(string k)
	{
		if (_disableFilesystemRegistry)
		{
			if (EnsureLoaded())
			{
				return _fSRegistry.Read(k);
			}
			else
			{
				return null;
			}
		}
		else
		{
			// The registry branch clears the last error, upper-cases the value name and returns
			// null when the key path does not exist.
			lastError = string.Empty;
			lastException = null;

			RegistryKey regHive = _registryHive;
			RegistryKey subKey = regHive.OpenSubKey(_FSRegistryPath);

			if (subKey == null)
			{
				return null;
			}

			try
			{
				return (string)subKey.GetValue(k.ToUpper());
			}
			catch (Exception ex)
			{
				LogError(ex, StringResolver.ResolveString(982743460) + k.ToUpper());
				return null;
			}
		}
	}

	internal string ReadBase64(string k)
	{
		if (_disableFilesystemRegistry)
		{
			if (EnsureLoaded())
			{
				return _fSRegistry.ReadBase64(k);
			}
			else
			{
				return null;
			}
		}
		else
		{
			// Base64 values come only from the file store; the registry branch returns null.
			return null;
		}
	}

	internal byte[] ReadBinary(string k)
	{
		if (_disableFilesystemRegistry)
		{
			if (EnsureLoaded())
			{
				return _fSRegistry.ReadBinary(k);
			}
			else
			{
				return null;
			}
		}
		else
		{
			lastError = string.Empty;
			lastException = null;

			RegistryKey regHive = _registryHive;
			RegistryKey subKey = regHive.OpenSubKey(_FSRegistryPath);

			if (subKey == null)
			{
				return null;
			}

			try
			{
				return (byte[])subKey.GetValue(k.ToUpper());
			}
			catch (Exception ex)
			{
				LogError(ex, StringResolver.ResolveString(982743460) + k.ToUpper());
				return null;
			}
		}
	}

	internal bool WriteValue(string k, object value)
	{
		try
		{
			if (_disableFilesystemRegistry)
			{
				if (EnsureLoaded())
				{
					_fSRegistry.Write(k, value);
					// Returns the save result, so false can mean the value was added in memory and
					// then dropped when the save failed.
					return SaveFileStore();
				}
				else
				{
					return false;
				}

			}
			else
			{
				lastError = string.Empty;
				lastException = null;

				RegistryKey regHive = _registryHive;
				RegistryKey subKey = regHive.CreateSubKey(_FSRegistryPath);
				subKey.SetValue(k.ToUpper(), value);

				return true;
			}
		}

		catch (Exception ex)
		{
			LogError(ex, StringResolver.ResolveString(982743484) + k.ToUpper());
			return false;
		}
	}

	internal bool DeleteValue(string k)
	{
		try
		{
			if (_disableFilesystemRegistry)
			{
				if (EnsureLoaded())
				{
					_fSRegistry.DeleteKey(k);
					return SaveFileStore();
				}
				else
				{
					return false;
				}
			}
			else
			{

				lastError = string.Empty;
				lastException = null;

				RegistryKey regHive = _registryHive;
				RegistryKey subKey = regHive.CreateSubKey(_FSRegistryPath);
				if (subKey == null)
				{
					return true;
				}
				subKey.DeleteValue(k);

				return true;
			}
		}

		catch (Exception ex)
		{
			LogError(ex, StringResolver.ResolveString(982743508) + _FSRegistryPath);
			return false;
		}
	}

	internal bool DeleteAll()
	{
		try
		{
			if (_disableFilesystemRegistry)
			{
				// Deletes the file and drops the store; the next access recreates an empty one
				// through EnsureLoaded.
				return DeleteFileStore();

			}
			else
			{
				lastError = string.Empty;
				lastException = null;

				RegistryKey regHive = _registryHive;
				RegistryKey subKey = regHive.OpenSubKey(_FSRegistryPath);
				if (subKey != null)
				{
					regHive.DeleteSubKeyTree(_FSRegistryPath);
				}
				return true;
			}
		}

		catch (Exception ex)
		{
			LogError(ex, StringResolver.ResolveString(982743508) + _FSRegistryPath);
			return false;
		}
	}

	/// <summary>
	/// Counts under the registry key even while the file store is in use; a missing key or any
	/// error gives 0.
	/// </summary>
	internal int CountSubKeys()
	{
		try
		{
			lastError = string.Empty;
			lastException = null;

			RegistryKey regHive = _registryHive;
			RegistryKey subKey = regHive.OpenSubKey(_FSRegistryPath);

			if (subKey != null)
			{
				return subKey.SubKeyCount;
			}

			return 0;
		}

		catch (Exception ex)
		{
			LogError(ex, StringResolver.ResolveString(982743531) + _FSRegistryPath);
			return 0;
		}
	}

	internal int CountValues()
	{
		try
		{
			lastError = string.Empty;
			lastException = null;

			RegistryKey regHive = _registryHive;
			RegistryKey subKey = regHive.OpenSubKey(_FSRegistryPath);

			if (subKey != null)
			{
				return subKey.ValueCount;
			}

			return 0;
		}

		catch (Exception ex)
		{
			LogError(ex, StringResolver.ResolveString(982743559) + _FSRegistryPath);
			return 0;
		}
	}

	private void LogError(Exception ex, string logMsg)
	{
		lastError = logMsg;
		lastException = ex;

		ErrorLogger.createErrorLog(ex, logMsg);

	}
}
