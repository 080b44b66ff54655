/*
 * Encrypts and decrypts messages for DeA using AES-128 in CBC mode with zero padding. Initialize
 * generates a random key and IV. encrypt and the byte-array decrypt each advance a shared
 * transaction counter and write it big-endian into the first four key bytes, so each message uses
 * a different key and both sides must handle messages in the same order. encryptAuth uses the
 * current counter without advancing it, and the string decrypt takes an explicit key and IV. When
 * EncryptFlag is false, every method except encryptAuth passes the data through unencrypted.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Control
{
    class Security:ControlBase
    {
        private const uint startNumber = 0x00;    // DeAにデータを送付する時、最初は何回目のデータかを示すID
        private byte[] key;                       // 暗号鍵
        private byte[] iv;                        // 初期化ベクター
        private UInt32 transactionNumber;         // 何回目のトランザクションかを示すID
        private bool encryptFlag;                 // 暗号化するか否かを示すフラグ
        private RijndaelManaged aes;              // 暗号化に利用するAESライブラリ

        public byte[] Key { get { return key; } set { key = value; } }
        public byte[] IV { get { return iv; } set { iv = value; } }
        public UInt32 TransactionNumber { get { return transactionNumber; } set { transactionNumber = value; } }
        public bool EncryptFlag { get { return encryptFlag; } set { encryptFlag = value; } }

        // 暗号鍵を作成する
        public Security()
        {
            this.Initialize();
        }

        // 初期化メソッド
        public void Initialize()
        {
            if (aes != null) aes = null;

            // Each call makes a fresh random 128-bit key and IV, restarts the counter at
            // startNumber and turns encryption off until EncryptFlag is set.
            aes = new RijndaelManaged();
            aes.KeySize = 128;
            aes.GenerateKey();
            aes.GenerateIV();

            // aes.Keyはプロパティ
            key = aes.Key;
            iv = aes.IV;
            transactionNumber = startNumber;
            encryptFlag = false;
        }

        // 現在のトランザクションキーを取得する
        private byte[] TransactionKey
        {
            get
            {
                // Overwrites bytes 0 to 3 of the key array in place, so Key returns the modified
                // array afterwards; e.g. counter 258 (0x00000102) sets them to 00 00 01 02.
                key[0] = (byte)(transactionNumber >> 24); key[1] = (byte)(transactionNumber >> 16);
                key[2] = (byte)(transactionNumber >> 8); key[3] = (byte)(transactionNumber);
                return key;
            }
        }

        // トランザクション番号をリセットするメソッド
        public void ResetTransactionID()
        {
            transactionNumber = 0;
        } 

        /**************************
         * common
         **************************/
        public string decrypt(string str, byte[] key, byte[] iv)
        {
            if (!encryptFlag) return str;

            // The input is converted by Utils.String.Hex2Bytes; this overload uses the supplied
            // key and IV and leaves the counter untouched.
            byte[] soruce = Utils.String.Hex2Bytes(str);

            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 128;
            aes.Padding = PaddingMode.Zeros;
            aes.Mode = CipherMode.CBC;
            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                {
                    cs.Write(soruce, 0, soruce.Length);
                    cs.FlushFinalBlock();
                    data = ms.ToArray();
                }
            }
            // Zero padding is not removed on decryption, so trailing zero bytes appear as NUL
            // characters in the returned string.
            return System.Text.Encoding.ASCII.GetString(data);
        }

        // 受信したデータを復号する
        public string decrypt(byte[] source)
        {
            return decrypt(source, source.Length);
        }

        // 受信したデータを復号する
        public string decrypt(byte[] source, int length)
        {
            if (!encryptFlag)
            {
                return System.Text.Encoding.ASCII.GetString(source, 0, length);
            }

            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 128;
            aes.Padding = PaddingMode.Zeros;
            aes.Mode = CipherMode.CBC;

            // トランザクション番号をインクリメントする
            if (transactionNumber == UInt32.MaxValue)
            {
                transactionNumber = 0;  // 0～4294967295
            }
            transactionNumber++;

            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(TransactionKey, iv), CryptoStreamMode.Write))
                {
                    cs.Write(source, 0, length);
                    cs.FlushFinalBlock();
                    data = ms.ToArray();
                }
            }
            return System.Text.Encoding.ASCII.GetString(data);
        }

        public string encrypt(string str)
        {
            if (!encryptFlag) return str;
            return encrypt(System.Text.Encoding.ASCII.GetBytes(str));
        }
        
        // DeAにデータを送付する時、暗号化して送付する
        public string encrypt(byte[] source)
        {
            if (!encryptFlag)
            {
                // Unencrypted bytes still go through Utils.Byte.Byte2String, whereas the string
                // overload returns its input unchanged.
                return Utils.Byte.Byte2String(source);
            }

            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 128;
            aes.Padding = PaddingMode.Zeros;
            aes.Mode = CipherMode.CBC;

            // トランザクション番号をインクリメントする
            if (transactionNumber == UInt32.MaxValue)
            {
                transactionNumber = 1;  // 1～4294967295
            }
            else
            {
                transactionNumber++;
            }

            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(TransactionKey, iv), CryptoStreamMode.Write))
                {
                    cs.Write(source, 0, source.Length);
                    cs.FlushFinalBlock();
                    data = ms.ToArray();
                }
            }
            return Utils.Byte.Byte2String(data);
        }

        // DeAにデータを送付する時、暗号化して送付する(認証専用)
        public string encryptAuth(string str)
        {
            // Unlike encrypt, this ignores EncryptFlag and does not advance the counter, so it
            // uses the key for the current transaction number.
            byte[] source = System.Text.Encoding.ASCII.GetBytes(str);

            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 128;
            aes.Padding = PaddingMode.Zeros;
            aes.Mode = CipherMode.CBC;
            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(TransactionKey, iv), CryptoStreamMode.Write))
                {
                    cs.Write(source, 0, source.Length);
                    cs.FlushFinalBlock();
                    data = ms.ToArray();
                }
            }
            return Utils.Byte.Byte2String(data);
        }

        /// <summary>
        /// There is nothing to release; overriding keeps the base Dispose from throwing.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
