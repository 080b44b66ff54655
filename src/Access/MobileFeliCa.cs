/*
 * Drives a reader/writer against a mobile FeliCa device for two kinds of work. Execute pushes a
 * launch request built from a parameter object. Write and Read find a data area whose CPID block
 * matches, write a PIN block to it, then write or read four data blocks. Each public operation
 * goes through FromOpenToPolling, which reopens the reader/writer and polls with systemCode, and
 * closes the reader/writer in a finally block. The single-element felicaError and rwError arrays
 * hold the outcome: they are zeroed on success and refilled from the API's last error on failure.
 */
using System;
using System.Text;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Access.Mobile;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Access
{
    class MobileFeliCa
    {
        /// <summary>
        /// Element 0 of a single-element array that GetLastErrorTypes fills as an output buffer; it
        /// reads 0 after a successful operation.
        /// </summary>
        public int FelicaError
        {
            get { return felicaError[0]; }
            set { felicaError[0] = value; }
        }

        public int RwError
        {
            get { return rwError[0]; }
            set { rwError[0] = value; }
        }

        private int feliCaProxyError = 0;
        public int FeliCaProxyError
        {
            get { return feliCaProxyError; }
            set { feliCaProxyError = value; }
        }

        // 起動対象アプリケーションのシステムコード
        private byte[] systemCode = { 0x80, 0xCD };

        // FeliCa
        private FeliCaApi felica = FeliCaApi.GetInstance();
        private int[] felicaError = new int[1];
        private int[] rwError = new int[1];

        // 端末起動型ユーザプログラムのプッシュデータサイズ
        private const int appliParameterSize = 192;

        // コンストラクタ
        public MobileFeliCa()
        {
        }

        /// <summary>
        /// Returns false, with the error codes collected, when polling fails, when the parameter is
        /// none of the five known types, or when Push rejects or fails. An exception from the API
        /// still reaches the caller, after Close has run.
        /// </summary>
        public bool Execute(object param)
        {
            // ブラウザ起動の場合はすべてのシステムコードを対象にする
            byte[] backupSystemCode = null;
            // systemCode is shared instance state, so the browser case saves a copy, overwrites
            // both bytes with 0xFF for this call, and copies the saved bytes back after the push
            // attempt.
            if (param is WebToParameter)
            {
                backupSystemCode = new byte[systemCode.Length];
                Array.Copy(systemCode, backupSystemCode, systemCode.Length);
                for (int i = 0; i < systemCode.Length; i++) { systemCode[i] = 0xff; }
            }

            bool result = false;
            try
            {
                if (FromOpenToPolling())
                {
                    if (param is IAppliParameter)
                    {
                        // Mode byte per type: 1 application, 2 browser, 3 mail, 4 vibration, 5
                        // popup. It becomes the second byte of the push frame.
                        result = Push(1, GeneratePushParameter((IAppliParameter)param));
                    }
                    else if (param is WebToParameter)
                    {
                        result = Push(2, GeneratePushParameter((WebToParameter)param));
                    }
                    else if (param is MailToParameter)
                    {
                        result = Push(3, GeneratePushParameter((MailToParameter)param));
                    }
                    else if (param is VibrationParameter)
                    {
                        result = Push(4, GeneratePushParameter((VibrationParameter)param));
                    }
                    else if (param is PopupParameter)
                    {
                        result = Push(5, GeneratePushParameter((PopupParameter)param));
                    }
                }

                // システムコードを元に戻す
                if (backupSystemCode != null)
                {
                    Array.Copy(backupSystemCode, systemCode, systemCode.Length);
                }

                if (result)
                {
                    felicaError[0] = 0;
                    rwError[0] = 0;
                }
                else
                {
                    felica.GetLastErrorTypes(felicaError, rwError);
                }
            }
            finally
            {
                // Runs on success, failure and exceptions alike, so Execute always releases the
                // reader/writer.
                Close();
            }
            return result;
        }

        /// <summary>
        /// Closes an already open reader/writer and waits 100 ms before reopening, so each
        /// operation starts from a fresh open. Polling uses the current systemCode, and the
        /// returned system code is discarded. Returns false when opening or polling fails; callers
        /// then send no further commands.
        /// </summary>
        private bool FromOpenToPolling()
        {
            // リーダライタ オープン状況確認
            if (felica.IsRwOpen())
            {
                felica.CloseReaderWriter();
                System.Threading.Thread.Sleep(100);
            }

            if (felica.OpenReaderWriterAuto())
            {
                byte[] resSystemCode = new byte[2];
                if (felica.PollingAndSystemCode(systemCode, ref resSystemCode))
                {
                    return true;
                }
            }
            return false;
        }

        private void Close()
        {
            // リーダライタ クローズ
            felica.CloseReaderWriter();
        }

        /// <summary>
        /// Layout: a 2-byte URL length, the URL bytes, a 2-byte ADF length, then the ADF bytes.
        /// Lengths are in BitConverter byte order, low byte first on a little-endian machine. A
        /// 10-character URL and a 4-character ADF give 2+10+2+4 = 18 bytes.
        /// </summary>
        private byte[] GeneratePushParameter(IAppliParameter param)
        {
            byte[] work = new byte[2 + param.Url.Length + 2 + param.Adf.Length];
            int pos = 0;
            string url = param.Url;
            string adf = param.Adf;
            ushort url_strlen = (ushort)url.Length;
            ushort adf_strlen = (ushort)adf.Length;
            Array.Copy(BitConverter.GetBytes(url_strlen), work, 2);
            pos += 2;
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] url_data = encoding.GetBytes(url);
            Array.Copy(url_data, 0, work, pos, url_data.Length);
            pos += url_data.Length;
            Array.Copy(BitConverter.GetBytes(adf_strlen), 0, work, pos, 2);
            pos += 2;
            byte[] adf_data = encoding.GetBytes(adf);
            Array.Copy(adf_data, 0, work, pos, adf_data.Length);
            pos += adf_data.Length;
            byte[] result = new byte[pos];
            Array.Copy(work, result, pos);
            return result;
        }

        /// <summary>
        /// Layout: a 2-byte URL length followed by the URL's ASCII bytes; a 20-character URL yields
        /// 22 bytes.
        /// </summary>
        private byte[] GeneratePushParameter(WebToParameter param)
        {
            byte[] work = new byte[2 + param.Url.Length];
            int pos = 0;
            string url = param.Url;
            ushort url_strlen = (ushort)url.Length;
            Array.Copy(BitConverter.GetBytes(url_strlen), work, 2);
            pos += 2;
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] url_data = encoding.GetBytes(url);
            Array.Copy(url_data, 0, work, pos, url_data.Length);
            pos += url_data.Length;
            byte[] result = new byte[pos];
            Array.Copy(work, result, pos);
            return result;
        }

        /// <summary>
        /// To is always written with its length prefix, even when empty. Cc, Subject, Body and
        /// Popup get a prefix and bytes only when non-empty. Example: a 5-character To, empty Cc, a
        /// 3-character Subject, and empty Body and Popup give 2+5+2+3 = 12 bytes, and the unused
        /// tail of work is dropped when copying to result.
        /// </summary>
        private byte[] GeneratePushParameter(MailToParameter param)
        {
            byte[] work = new byte[2 + param.To.Length + 2 + param.Cc.Length + 2 + param.Subject.Length + 2 + param.Body.Length + 2 + param.Popup.Length];
            int pos = 0;
            ushort str_len = 0;
            ASCIIEncoding encoding = new ASCIIEncoding();

            // To
            str_len = (ushort)param.To.Length;
            Array.Copy(BitConverter.GetBytes(str_len), work, 2);
            pos += 2;
            Array.Copy(encoding.GetBytes(param.To), 0, work, pos, param.To.Length);
            pos += param.To.Length;

            // Cc
            if (param.Cc.Length != 0)
            {
                str_len = (ushort)param.Cc.Length;
                Array.Copy(BitConverter.GetBytes(str_len), 0, work, pos, 2);
                pos += 2;
                Array.Copy(encoding.GetBytes(param.Cc), 0, work, pos, param.Cc.Length);
                pos += param.Cc.Length;
            }

            // Subject
            if (param.Subject.Length != 0)
            {
                str_len = (ushort)param.Subject.Length;
                Array.Copy(BitConverter.GetBytes(str_len), 0, work, pos, 2);
                pos += 2;
                Array.Copy(encoding.GetBytes(param.Subject), 0, work, pos, param.Subject.Length);
                pos += param.Subject.Length;
            }

            // Body
            if (param.Body.Length != 0)
            {
                str_len = (ushort)param.Body.Length;
                Array.Copy(BitConverter.GetBytes(str_len), 0, work, pos, 2);
                pos += 2;
                Array.Copy(encoding.GetBytes(param.Body), 0, work, pos, param.Body.Length);
                pos += param.Body.Length;
            }

            // Popup
            if (param.Popup.Length != 0)
            {
                str_len = (ushort)param.Popup.Length;
                Array.Copy(BitConverter.GetBytes(str_len), 0, work, pos, 2);
                pos += 2;
                Array.Copy(encoding.GetBytes(param.Popup), 0, work, pos, param.Popup.Length);
                pos += param.Popup.Length;
            }

            byte[] result = new byte[pos];
            Array.Copy(work, result, pos);
            return result;
        }

        /// <summary>
        /// Layout: one pattern byte, one count byte, then the popup bytes with no length prefix.
        /// Pattern 2, count 3 and a 4-character popup give 02 03 followed by 4 bytes.
        /// </summary>
        private byte[] GeneratePushParameter(VibrationParameter param)
        {
            byte[] work = new byte[2 + param.Popup.Length];
            int pos = 0;
            byte push_data = 0;
            ASCIIEncoding encoding = new ASCIIEncoding();

            // パターンコード（1byte）
            push_data = (byte)(param.Pattern);
            // GetBytes on a short yields two bytes and only the first is copied; on a
            // little-endian machine that is the value byte.
            Array.Copy(BitConverter.GetBytes((short)push_data), 0, work, pos, 1);
            pos += 1;

            // 発光/振動回数（1byte）
            push_data = (byte)(param.Count);
            Array.Copy(BitConverter.GetBytes((short)push_data), 0, work, pos, 1);
            pos += 1;

            // Popup
            if (param.Popup.Length != 0)
            {
                Array.Copy(encoding.GetBytes(param.Popup), 0, work, pos, param.Popup.Length);
                pos += param.Popup.Length;
            }

            byte[] result = new byte[pos];
            Array.Copy(work, result, pos);
            return result;
        }

        /// <summary>
        /// Message bytes only, with no length prefix. An empty message produces a zero-length
        /// array, which Push still frames.
        /// </summary>
        private byte[] GeneratePushParameter(PopupParameter param)
        {
            byte[] work = new byte[param.Message.Length];
            int pos = 0;
            ASCIIEncoding encoding = new ASCIIEncoding();

            // Popup
            if (param.Message.Length != 0)
            {
                Array.Copy(encoding.GetBytes(param.Message), 0, work, pos, param.Message.Length);
                pos += param.Message.Length;
            }

            byte[] result = new byte[pos];
            Array.Copy(work, result, pos);
            return result;
        }

        /// <summary>
        /// Returns false without touching the device when the framed data would exceed
        /// appliParameterSize (192). The frame adds 6 bytes, so paraData may be at most 186 bytes,
        /// which also keeps pos within the one-byte instance size written into buf. Returns true
        /// only after both RwDumb calls succeed and the wait has passed.
        /// </summary>
        private bool Push(byte mode, byte[] paraData)
        {
            int paraSize = paraData.Length;

            //  コマンドバイト＋モードバイト＋パラメータサイズ＋パラメータデータ＋チェックサム
            if (paraSize + 2 + 2 + 2 > appliParameterSize)
            {
                return false;
            }
            byte[] push = new byte[256];
            int pos = 0;
            push[pos++] = 0x01;     // コマンドバイト
            push[pos++] = mode;     // モードバイト
            // GetBytes(int) gives four bytes and only the first two are copied. On a little-endian
            // machine these are the low-order half, so a 30-byte parameter is stored as 1E 00.
            Array.Copy(BitConverter.GetBytes(paraSize), 0, push, pos, 2);      // パラメータバイトサイズ
            pos += 2;
            Array.Copy(paraData, 0, push, pos, paraSize);
            pos += paraSize;
            // Sums every frame byte so far into a wrapping 16-bit value, then negates it. If the
            // bytes sum to 0x0123, CRC becomes 0xFEDD, and the frame sum plus CRC is 0 modulo
            // 0x10000.
            ushort CRC = 0;
            int loop;
            for (loop = 0; loop < pos; loop++)
            {
                CRC += push[loop];
            }
            CRC = (ushort)(-1 * CRC);
            // Stores the checksum high byte first on a little-endian machine (0xFEDD becomes FE
            // DD), the opposite order from the size field.
            push[pos++] = BitConverter.GetBytes(CRC)[1];
            push[pos++] = BitConverter.GetBytes(CRC)[0];

            // ブロック書き込み/ブロック読み出し用引数データ生成
            byte[] IDm = felica.CardIDm;
            int i = 0;
            byte[] buf = new byte[12 * 32];
            buf[i++] = 0xB0;                        // コマンドコード
            Array.Copy(IDm, 0, buf, i, 8);          // IDm
            i += 8;
            buf[i++] = (byte)pos;                   // インスタンスサイズ
            Array.Copy(push, 0, buf, i, pos);       // インスタンス

            Console.WriteLine(Utils.Byte.Byte2String(push, pos));

            // ブロック書き込み
            i = 9 + buf[9] + 1;
            ushort service_index = 10000;       // SON_WRITE
            ushort blocks = 1;
            byte[] write_data = buf;
            byte size = (byte)(i + 1);
            byte[] read_data = new byte[512];
            byte[] status = new byte[10];
            if (!felica.RwDumb(service_index, blocks, write_data, size, ref read_data, ref status))
            {
                return false;
            }

            // プッシュ起動通知
            byte[] request = new byte[256];
            request[0] = 0xA4;                              // コマンドコード
            Array.Copy(IDm, 0, request, 1, 8);              // IDm
            request[9] = 0;                                 // MCモード（0：端末起動モード、1：メモリカードモード
            size = 9 + 1 + 1;
            if (!felica.RwDumb(service_index, blocks, request, size, ref read_data, ref status))
            {
                return false;
            }

            // WAIT 1.5秒
            System.Threading.Thread.Sleep(1500);

            return true;
        }

        // WRITE
        public bool Write(string cpid, string pin, string writeData)
        {
            bool result = false;
            try
            {
                if (FromOpenToPolling())
                {
                    int areaIndex = SearchCPID(cpid);
                    if (areaIndex >= 0 && ReleasePIN(areaIndex, pin))
                    {
                        if (WriteData(areaIndex, writeData))
                        {
                            result = true;
                        }
                    }
                }

                if (result)
                {
                    felicaError[0] = 0;
                    rwError[0] = 0;
                }
                else
                {
                    felica.GetLastErrorTypes(felicaError, rwError);
                }
            }
            finally
            {
                Close();
            }
            return result;
        }

        // READ
        public string Read(string cpid, string pin)
        {
            string readData = "";

            bool result = false;
            try
            {
                if (FromOpenToPolling())
                {
                    int areaIndex = SearchCPID(cpid);
                    if (areaIndex >= 0 && ReleasePIN(areaIndex, pin))
                    {
                        if (ReadData(areaIndex, ref readData))
                        {
                            result = true;
                        }
                    }
                }

                if (result)
                {
                    felicaError[0] = 0;
                    rwError[0] = 0;
                }
                else
                {
                    felica.GetLastErrorTypes(felicaError, rwError);
                }
            }
            finally
            {
                Close();
            }
            return readData;
        }

        /// <summary>
        /// Tries area indexes 0, 1 and 2 in order and returns the first whose CPID block equals the
        /// decoded hex. Returns -1 when none match, which Write and Read treat as failure.
        /// </summary>
        private int SearchCPID(string cpidString)
        {
            byte[] cpid = Utils.String.Hex2Bytes(cpidString);
            for (int i = 0; i < 3; i++)
            {
                if (CheckCPID(i, cpid))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads block 80 00 of node 09 followed by (areaIndex+1)&lt;&lt;4, giving 09 10, 09 20 or
        /// 09 30 for indexes 0 to 2. A read failure counts as no match. blockData is always 16
        /// bytes, so only a CPID that decodes to exactly 16 bytes can match.
        /// </summary>
        private bool CheckCPID(int areaIndex, byte[] cpid)
        {
            byte[] nodeID = new byte[2] { 0x09, (byte)(((areaIndex + 1) << 4) & 0xF0) };
            byte[] block_list = new byte[2] { 0x80, 0x00 };
            int numNodes = 0;
            byte[] blockData = new byte[16];

            nodeID[0] = 0x09;
            nodeID[1] = (byte)(((areaIndex + 1) << 4) & 0xF0);
            byte[] statusFlag1 = new byte[1];
            byte[] statusFlag2 = new byte[1];

            byte[] IDm = felica.CardIDm;
            if ( ! felica.RwReadBlockWithoutEncryption(IDm, 1, 
                                                       nodeID, 1,
                                                       block_list, statusFlag1, statusFlag2, ref numNodes, blockData)) 
            {
                return false;
            }
            if (blockData.Length != cpid.Length)
            {
                return false;
            }
            for (int i = 0; i < blockData.Length; i++)
            {
                if (blockData[i] != cpid[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes a 16-byte block to node 29 followed by ((areaIndex+1)&lt;&lt;4)+1, for example 29
        /// 11 for index 0. The PIN fills bytes 0 to 3 as a big-endian 32-bit integer, and the
        /// remaining bytes are zeros. PIN "1234" becomes 00 00 04 D2 and "-1" becomes FF FF FF FF.
        /// </summary>
        private bool ReleasePIN(int areaIndex, string pin)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // outside the Int32 range; this method does not catch either.
            int pin_int = Convert.ToInt32(pin);

            byte[] nodeID = new byte[2] { 0x29, 0x80 };
            byte[] serviceCode = new byte[2] { 0x80, 0x00 };
            byte[] statusFlag1 = new byte[1];
            byte[] statusFlag2 = new byte[1];
            byte[] blockData = new byte[16];

            // サービス情報
            nodeID[0] = 0x29;
            nodeID[1] = (byte)(((((areaIndex + 1) << 4) & 0xF0) + 1) );
            blockData[0] = (byte)((pin_int >> 24) & 0xFF);
            blockData[1] = (byte)((pin_int >> 16) & 0xFF);
            blockData[2] = (byte)((pin_int >> 8) & 0xFF);
            blockData[3] = (byte)((pin_int & 0xFF));

            byte[] IDm = felica.CardIDm;
            if ( ! felica.RwWriteBlockWithoutEncryption(IDm, 1,
                                                        nodeID, 1,
                                                        serviceCode, blockData, statusFlag1, statusFlag2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes four blocks, block list entries 80 00 to 80 03, to node 09 followed by
        /// ((areaIndex+1)&lt;&lt;4)+1, for example 09 21 for index 1. The 64-byte buffer allocated
        /// first is replaced by whatever Hex2Bytes returns, so the hex string supplies all block
        /// contents.
        /// </summary>
        private bool WriteData(int areaIndex, string data)
        {
            byte[] nodeID = new byte[2] { 0x09, 0x80 };
            byte[] block_list = new byte[8] { 0x80, 0x00, 0x80, 0x01, 0x80, 0x02, 0x80, 0x03 };
            byte[] statusFlag1 = new byte[1];
            byte[] statusFlag2 = new byte[1];
            byte[] blockData = new byte[16 * 4];

            // サービス情報
            nodeID[0] = 0x09;
            nodeID[1] = (byte)(((((areaIndex + 1) << 4) & 0xF0) + 1));

            // データ情報
            blockData = Utils.String.Hex2Bytes(data);

            byte[] IDm = felica.CardIDm;
            if ( ! felica.RwWriteBlockWithoutEncryption(IDm, 1,
                                                        nodeID, 4,
                                                        block_list, blockData, statusFlag1, statusFlag2) )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the same four blocks into a fixed 64-byte buffer and returns them as uppercase
        /// hex, two characters per byte. data is left untouched when the read fails.
        /// </summary>
        private bool ReadData(int areaIndex, ref string data)
        {
            byte[] nodeID = new byte[2] { 0x09, 0x80 };
            byte[] block_list = new byte[8] { 0x80, 0x00, 0x80, 0x01, 0x80, 0x02, 0x80, 0x03 };
            byte[] blockData = new byte[16 * 4];
            int numNodes = 0;

            byte[] statusFlag1 = new byte[1];
            byte[] statusFlag2 = new byte[1];

            // サービス情報
            nodeID[0] = 0x09;
            nodeID[1] = (byte)(((((areaIndex + 1) << 4) & 0xF0) + 1));

            byte[] IDm = felica.CardIDm;
            if (!felica.RwReadBlockWithoutEncryption(IDm, 1,
                                                        nodeID, 4,
                                                        block_list, statusFlag1, statusFlag2, ref numNodes, blockData))
            {
                return false;
            }

            data = "";
            for (int i = 0; i < blockData.Length; i++)
            {
                data = data + blockData[i].ToString("X2");
            }

            return true;
        }
    }
}
