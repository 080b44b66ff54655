/*
 * Holds a single registry subkey path, for the Windows Internet Settings key, written with a
 * leading backslash.
 */
using System;

namespace FeliCaProxyService.Status.Registry
{
    class Const
    {
        public const String InternetSetting= @"\Software\Microsoft\Windows\CurrentVersion\Internet Settings";
    }
}
