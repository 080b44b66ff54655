/*
 * Finds the SID string of the logged-on user. logonUser asks WMI for the UserName of the local
 * Win32_ComputerSystem and strips the domain. GetUserSID looks that name up with the Windows
 * account APIs and converts the SID to its string form. Each failure path, and any exception,
 * gives an empty string.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace FeliCaProxyService.Utils
{
    class UserRegistryApi
    {
        public static string GetUserSID()
        {
            try
            {
                string accName = UserRegistryApi.logonUser ();
                
                // SID取得処理用変数
                byte[] sid = null;
                uint sidLenght  = 0;
                StringBuilder refDomain = new StringBuilder();
                uint refDomainLenght = (uint)refDomain.Capacity;
                Win32.SID_NAME_USE peUse;

                // SIDを取得してStructに突っ込む
                int nRtn = 0;
                // The first call passes a null SID buffer with zero length to learn the needed SID
                // and domain sizes, so an insufficient-buffer result is expected here.
                if (!Win32.LookupAccountName(null, accName, sid, ref sidLenght, refDomain, ref refDomainLenght, out peUse)) 
                {
                    nRtn = Marshal.GetLastWin32Error();
                    // ERROR_INSUFFICIENT_BUFFER または ERROR_INVALID_FLAGS
                    if (nRtn == Win32.ERROR_INSUFFICIENT_BUFFER || nRtn == Win32.ERROR_INVALID_FLAGS) 
                    {
                        // Buffers are sized from the lengths the first call reported, and then the
                        // lookup is retried; nRtn returns to 0 unless the retry fails.
                        sid = new byte[sidLenght];
                        refDomain.EnsureCapacity((int)refDomainLenght);
                        nRtn = 0;
                        if (!Win32.LookupAccountName(null, accName, sid, ref sidLenght, refDomain, ref refDomainLenght, out peUse)) {
                            nRtn = Marshal.GetLastWin32Error();
                        }
                    }
                }
                // nRtn 0 means no lookup error was recorded.
                if (nRtn == 0) 
                {
                    IntPtr sidStringPtr;
                    if (!Win32.ConvertSidToStringSid(sid, out sidStringPtr)) 
                    {
                        nRtn = Marshal.GetLastWin32Error();
                        Console.WriteLine("Could not convert sid to string. Error : {0}", nRtn);
                    } 
                    else
                    {
                        string sidString = Marshal.PtrToStringAuto(sidStringPtr);
                        // The string is copied into managed memory before LocalFree releases the
                        // buffer that the conversion allocated.
                        Win32.LocalFree(sidStringPtr);
                        Console.WriteLine("Found sid {0} : {1}", peUse, sidString);
                        return sidString;
                    }
                }
                else
                {
                    Console.WriteLine("Error : {0}", nRtn);
                    return "";
                }
                return "";
            }
            catch (Exception ex)
            {
                ex.ToString();
                return "";
            }
        }
        public static string logonUser()
        {
            try
            {

                string loginUser = string.Empty;
                ConnectionOptions conOptions = new ConnectionOptions();
                ManagementScope management = new ManagementScope(@"\\localhost\root\cimv2", conOptions);
                ObjectQuery objectQuery = new ObjectQuery(@"SELECT * FROM Win32_ComputerSystem");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(management, objectQuery);
                ManagementObjectCollection results = searcher.Get();
                // If several rows come back, the UserName of the last one wins. With none,
                // loginUser stays empty and the split below returns an empty string.
                foreach (ManagementObject result in results)
                {
                    loginUser = result["UserName"].ToString();
                }

                // 「ドメイン\ログイン名」の部分のため、「ログイン名」だけ取得
                char[] delimiterChar = { '\\' };
                int slashUserNameIndex = loginUser.Split(delimiterChar).Length;
                loginUser = loginUser.Split(delimiterChar)[slashUserNameIndex - 1];
                return loginUser;
            }
            catch (Exception ex)
            {
                ex.ToString();
                return "";
            }

        }
    }
}
