/*
 * Reads one INI value through the Win32 `GetPrivateProfileString` wrapper into a 1024-character
 * buffer, so longer values come back truncated; `defaultValue` is used when the key is absent.
 */
using System.Text;

namespace FeliCaProxyService.Utils
{
    class IniAccess
    {
        public static string GetString(string section, string key, string defaultValue, string path)
        {
            StringBuilder value = new StringBuilder(1024);
            Win32.GetPrivateProfileString(section, key, defaultValue, value, (uint)value.Capacity, path);
            return value.ToString();
        }
    }
}
