/*
 * Constants for the settings INI file: its folder under the all-users profile, its file name, one
 * section, three key names, and a default value for each key.
 */
using System;

namespace FeliCaProxyService.Status.IniFile
{
    class Const
    {
        public const String AllUsersProfilePath = @"\Application Data\Sony Corporation\FeliCa Proxy Service\";
        public const String Section = @"PARAM";
        public const String AuthKey = "auth";
        public const String TcpPortKey = "tcpports";
        public const String ReloadKey = "reload";
        public const String FileName = "FeliCaProxy.ini";
        public const String DefaultAuthURL = "http://203.0.113.41/account/user/user_check.php";
        /// <summary>
        /// The port default is a string holding one port number, matching how the other values are
        /// kept as text.
        /// </summary>
        public const String DefaultTcpPorts = "10250";
        public const String DefaultReload = "0";
    }
}
