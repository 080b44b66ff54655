/*
 * Reads the current user's proxy settings from the HKEY_USERS hive under that user's SID,
 * returning the given defaults when the SID is empty or the key is missing.
 */
using Microsoft.Win32;

namespace FeliCaProxyService.Utils
{
    class RegistryIO
    {
    }

    class UserRegistryIO
    {
        private object GetValue(string name, object defaultValue)
        {
            string sid = UserRegistryApi.GetUserSID();
            if (sid == "")
            {
                return defaultValue;
            }
            using (RegistryKey key = Registry.Users.OpenSubKey(sid + Status.Registry.Const.InternetSetting))
            {
                // A null key means the settings path does not exist for that SID.
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        public bool GetProxyEnable()
        {
            // The value is cast to int, so any non-zero number means enabled; a stored value that
            // is not a DWORD makes the cast throw.
            return (int)GetValue("ProxyEnable", 0) != 0;
        }

        public string GetProxyServer()
        {
            return (string)GetValue("ProxyServer", "");
        }
    }
}
