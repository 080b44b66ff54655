/*
 * Gathers Win32 imports and constants for account and SID lookup, DLL loading and symbol lookup,
 * window enumeration and messaging, INI-file access, sound playback and hotkeys. Imports marked
 * SetLastError = true let callers read the failure code with Marshal.GetLastWin32Error after a
 * false or zero result.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Utils
{
    public class Win32
    {
        /// <summary>
        /// Win32 error codes; LookupAccountName reports ERROR_INSUFFICIENT_BUFFER when the Sid or
        /// domain buffer is too small and writes the sizes it needs back through the ref counts.
        /// </summary>
        public const int NO_ERROR = 0;
        public const int ERROR_INSUFFICIENT_BUFFER = 122;
        public const int ERROR_INVALID_FLAGS = 1004;

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool LookupAccountName(string lpSystemName, string lpAccountName,
            [MarshalAs(UnmanagedType.LPArray)] byte[] Sid, ref uint cbSid, StringBuilder ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        /// <summary>
        /// Members after SidTypeUser count up from 1, so SidTypeGroup is 2 and SidTypeComputer is
        /// 9.
        /// </summary>
        public enum SID_NAME_USE : int
        {
            SidTypeUser = 1, SidTypeGroup, SidTypeDomain, SidTypeAlias, SidTypeWellKnownGroup, SidTypeDeletedAccount, SidTypeInvalid, SidTypeUnknown, SidTypeComputer,
        }

        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on NT-based Windows; the out pointer refers
        /// to system-allocated memory holding the string form.
        /// </summary>
        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool ConvertSidToStringSid([MarshalAs(UnmanagedType.LPArray)] byte[] pSID, out IntPtr ptrSid);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalFree(IntPtr hMem);	/* free SID when done!!!!!!!!!!!!!!!!!!!!!!!!*/

        /// <summary>
        /// Application messages are WM_APP plus an offset, e.g. WM_REQ_EXIT is 0x8000 + 2647 =
        /// 35415.
        /// </summary>
        const int WM_APP = (0x8000);
        public const int WM_SYSKEYDOWN = 0x0104;
        public const int VK_F4 = 115;
        public const int WM_REQ_LAUNCH_HANDLE = WM_APP + 1;
        public const int WM_ANS_LAUNCH_HANDLE = WM_APP + 2;
        public const int WM_REQ_SELECT_HANDLE = WM_APP + 3;
        public const int WM_ANS_SELECT_HANDLE = WM_APP + 4;
        public const int WM_REQ_JOB_HANDLE = WM_APP + 5;
        public const int WM_ANS_JOB_HANDLE = WM_APP + 6;
        public const int WM_SWITCH_SUBSCRIBE = WM_APP + 7;
        public const int WM_SWITCH_GIFT = WM_APP + 8;
        public const int WM_SWITCH_BALANCE = WM_APP + 9;
        public const int WM_CANCEL_GIFT = WM_APP + 10;
        public const int WM_GIFT_CANCEL = WM_APP + 11;
        public const int WM_WAIT_JOB = WM_APP + 12;
        public const int WM_EXECUTE_JOB = WM_APP + 13;
        public const int WM_GIFT_SOUND_WAIT = WM_APP + 14;
        public const int WM_ADJUSTMEN = WM_APP + 2646;
        public const int WM_REQ_EXIT = WM_APP + 2647;	// WM＿REQ＿EXIT

        public const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// PlaySound flags combine with bitwise OR, e.g. SND_ASYNC | SND_MEMORY = 0x0005 to play a
        /// byte array in the background.
        /// </summary>
        public const int SND_SYNC = 0x0000;
        public const int SND_ASYNC = 0x0001;
        public const int SND_MEMORY = 0x0004;
        public const int SND_LOOP = 0x0008;
        public const int SND_NOSTOP = 0x0010;
        public const int SND_NOWAIT = 0x00002000;

        public const int HOTKEY_ID = 1;

        /// <summary>
        /// Modifier bits for RegisterHotKey also combine by OR: MOD_ALT | MOD_CONTROL = 0x3.
        /// </summary>
        public const int MOD_ALT = 0x1;
        public const int MOD_CONTROL = 0x2;
        public const int MOD_SHIFT = 0x4;

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public extern static IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32", SetLastError = true)]
        public extern static bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Ansi because exported function names are single-byte strings; the call returns
        /// IntPtr.Zero when the name is not found.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        public extern static IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// Receives the cursor position as x then y, so the array needs at least two elements.
        /// </summary>
        [DllImport("user32.dll")]
        public extern static int GetCursorPos(int[] point);

        [DllImport("user32.dll")]
        public extern static uint PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.Dll")]
        public static extern int EnumWindows(EnumWindowCallBack x, IntPtr y);

        [DllImport("User32.Dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder s, int nMaxCount);

        [DllImport("User32.Dll")]
        public static extern int IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// With no CharSet given, these profile functions marshal strings as ANSI;
        /// GetPrivateProfileString returns the number of characters copied, not counting the
        /// terminating null.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetPrivateProfileString(
            string lpApplicationName,   // セクション名
            string lpEntryName,         // キー名
            string lpDefault,           // キーがなかったときの初期値
            StringBuilder lpReturnedString,// データの格納先
            uint nSize,                 // データのサイズ
            string lpFileName           // ファイル名
            );

        [DllImport("kernel32.dll")]
        public static extern uint WritePrivateProfileString(
            string lpApplicationName,   // セクション名
            string lpEntryName,         // キー名
            string lpEntryString,       // データ
            string lpFileName           // ファイル名
            );

        /// <summary>
        /// The private overload passes a sound name or path as an ANSI string; the public one
        /// passes a byte array, which goes with SND_MEMORY for a sound held in memory.
        /// </summary>
        [DllImport("winmm.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int PlaySound([MarshalAs(UnmanagedType.LPStr)] string pszSound, int hModule, int dwFlags);

        [DllImport("winmm.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int PlaySound([MarshalAs(UnmanagedType.LPArray)]byte[] pszSound, int hModule, int dwFlags);

        [DllImport("user32.dll")]
        public static extern int RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        public static extern int UnregisterHotKey(IntPtr hWnd, int id);
    };
}
