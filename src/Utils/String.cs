/*
 * Converts hex text to bytes, and packs Shift_JIS bytes into a string with one char per byte.
 */
using System;

namespace FeliCaProxyService.Utils
{
    class String
    {
        public static byte[] Hex2Bytes(string hex)
        {
            return Hex2Bytes(hex, 0, hex.Length);
        }

        public static byte[] Hex2Bytes(string hex, int start, int length)
        {
            // An odd length drops the last character, so "0A1" gives the single byte 0x0A; a
            // non-hex pair makes `Convert.ToByte` throw.
            byte[] bytes = new byte[length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(start + i * 2, 2), 16);
            }
            return bytes;
        }

        public static string ToShiftJis(string text)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(text);
            char[] chars = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each char holds one raw byte value from 0 to 255, so the string length equals
                // the encoded byte count, not the character count.
                chars[i] = (char)bytes[i];
            }
            return new string(chars);
        }
    }
}
