/*
 * Stores one string in a file under the all-users profile, encrypted with Windows DPAPI for the
 * current user. Only that same user account can decrypt it again.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FeliCaProxyService.Utils
{
    class SecureFileIO
    {
        private string path = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%")
            + Status.IniFile.Const.AllUsersProfilePath + "FeliCaProxy.dat";

        public void Save(string text)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            File.WriteAllBytes(path, data);
        }

        public string Load()
        {
            if (!File.Exists(path))
            {
                // A missing file yields an empty string; a file that cannot be decrypted makes
                // `Unprotect` throw.
                return "";
            }
            byte[] data = ProtectedData.Unprotect(File.ReadAllBytes(path), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
