/*
 * Byte array helpers that produce uppercase hex text without separators, decode NUL-terminated
 * Shift_JIS text, and wrap `Array.Copy`.
 */
using System;

namespace FeliCaProxyService.Utils
{
    class Byte
    {
        public static string Byte2String(byte[] bytes)
        {
            return Byte2String(bytes, bytes.Length);
        }

        public static string Byte2String(byte[] bytes, int length)
        {
            // `BitConverter` gives "01-AB"; removing the dashes gives "01AB".
            return BitConverter.ToString(bytes, 0, length).Replace("-", "");
        }

        public static string Byte2ShiftJIS(byte[] bytes)
        {
            // Decoding stops at the first zero byte, or covers the whole array when there is none.
            int length = Array.IndexOf(bytes, (byte)0);
            return System.Text.Encoding.GetEncoding("shift_jis").GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        public static void Copy(ref byte[] dst, int dstIndex, byte[] src, int srcIndex, int length)
        {
            // The parameter order puts the destination first, unlike `Array.Copy`.
            Array.Copy(src, srcIndex, dst, dstIndex, length);
        }
    }
}
