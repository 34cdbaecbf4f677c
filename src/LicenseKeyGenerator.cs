using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Builds the machine key that licence requests carry: a hash of this machine's name and user with
/// the given parts. It names the machine and is no licence key.
/// </summary>
internal class LicenseKeyGenerator
{
    private static LicenseKeyGenerator instance = null;

    internal static LicenseKeyGenerator GetInstance()
    {
        if (instance == null)
        {
            instance = new LicenseKeyGenerator();
        }
        return instance;
    }

    internal string BuildLicenseKey(string name, string suffix)
    {
        using (SHA1 sha = SHA1.Create())
        {
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName + name + suffix));
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }
    }
}
