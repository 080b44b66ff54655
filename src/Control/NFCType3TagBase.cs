/*
 * Static helpers for subclasses that read an NFC Type 3 tag through the shared FeliCaApi. They can
 * reopen the reader/writer and poll, read block 0 of the first listed service, check that block's
 * checksum, extract its 24-bit length field, and close the reader/writer.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;

namespace FeliCaProxyService.Control
{
    class NFCType3TagBase
    {
        protected static bool FromOpenToPolling(byte[] systemCode, byte timeSlot)
        {
            FeliCaApi felica = FeliCaApi.GetInstance();
            if (felica.IsRwOpen())
            {
                felica.CloseReaderWriter();
                System.Threading.Thread.Sleep(100);
            }

            if (felica.OpenReaderWriterAuto())
            {
                return felica.RwPolling(systemCode, timeSlot);
            }
            return false;
        }

        protected static bool ReadBlock8000(byte[] idm, byte[] serviceCodeList, ref byte[] data)
        {
            byte[] blockList = new byte[2] { 0x80, 0x00 };
            byte[] statusFlag1 = new byte[1];
            byte[] statusFlag2 = new byte[1];
            int resultNumberOfBlocks = 0;
            return FeliCaApi.GetInstance().RwReadBlockWithoutEncryption(idm, 1, serviceCodeList, 1, blockList, statusFlag1, statusFlag2, ref resultNumberOfBlocks, data);
        }

        protected static bool CheckUserBlockCheckSum(byte[] data)
        {
            // Bytes 0 to 13 are summed into 16 bits and compared big-endian with bytes 14 and 15;
            // for example, a sum of 0x01A3 needs data[14]=0x01 and data[15]=0xA3. The data must
            // hold at least 16 bytes.
            ushort checksum = 0;
            for (int i = 0; i <= 13; i++)
            {
                checksum += data[i];
            }
            return data[14] == (byte)(checksum >> 8) && data[15] == (byte)checksum;
        }

        protected static UInt32 GetActualLength(byte[] data)
        {
            // Bytes 11 to 13 form a big-endian 24-bit value; for example, 00 01 10 gives 272.
            return (UInt32)((data[11] << 16) | (data[12] << 8) | data[13]);
        }

        protected static void CloseRw()
        {
            FeliCaApi.GetInstance().CloseReaderWriter();
        }
    }
}
