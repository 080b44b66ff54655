/*
 * Writes user blocks to an NFC Type 3 tag and guards them with a 16-byte header block.
 * ExecuteCommand polls through the base class, reads the header into block_data and checks its
 * checksum. It then rewrites the header with the write flag set and the given data size, and
 * writes each requested block one call at a time. The finally block writes the header again with
 * the flag cleared before CloseRw. WriteUserBlock00 builds that header and its checksum. A failing
 * step stops all later steps and records a "felica,rw,0" error code.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.NFCType3Tag;
using System;

namespace FeliCaProxyService.Control
{
    class NFCType3TagWrite : NFCType3TagBase
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            // Request to Structure
            bool status = false;
            NFCType3TagWriteRequestAction request_action = (NFCType3TagWriteRequestAction)Utils.Xml.DeserializeFromXml(typeof(NFCType3TagWriteRequestAction), xmlRequestString);
            NFCType3TagWriteResponseAction response_action = new NFCType3TagWriteResponseAction();

            // Starts as false, so every early exit leaves a failure status.
            response_action.status = "false";
            FeliCaApi api = FeliCaApi.GetInstance();

            /* step 1. secure polling service between the Reader/Writer & the NFC card */
            byte number_of_services = 1;
            byte[] service_code_list = Utils.String.Hex2Bytes(request_action.parameters.service_code_list);
            byte number_of_blocks = 1;
            byte[] status_1 = new byte[1];
            byte[] status_2 = new byte[1];
            // 384 bytes is 24 blocks of 16 bytes.
            byte[] block_data = new byte[384]; // spec 1 ~ 22 block. reality 1 ~ 24 block.
            // Parsed before polling, so a non-numeric size throws before the reader/writer is
            // used.
            uint actual_block_data_size = uint.Parse(request_action.parameters.actual_block_data_size);
            byte[] data_checksum = new byte[16];
            // Set only after the header has been copied. The finally block restores the header
            // only when this is true, so a failed read or a bad checksum leaves the header
            // untouched.
            bool data_checksum_loaded = false;
            byte[] system_code = Utils.String.Hex2Bytes(request_action.parameters.system_code);
            byte time_slot = byte.Parse(request_action.parameters.time_slot);
            // A false result here is reported inside the try so that CloseRw in the finally block
            // still runs.
            status = FromOpenToPolling(system_code, time_slot);
            try
            {
                if (status == false)
                {
                    response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }
                else
                {
                    /* step 2. retrieve the IDm of the NFC card */
                    byte[] IDm = api.CardIDm;
                    /* step 4. securely loads its memory data from the NFC card */
                    status = ReadBlock8000(IDm, service_code_list, ref block_data);
                    if (status == false)
                    {
                        response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                    }
                    else
                    {
                        /* step 5. over-write the existing memory data with the input data securely into memory space 8000 */
                        if (CheckUserBlockCheckSum(block_data) == false)
                        {
                            // Throwing here produces no response. The finally block still calls
                            // CloseRw, but data_checksum_loaded is still false, so nothing is
                            // written back.
                            throw new FeliCaProxyServiceException(999005, "nfc type3 tag illegal checksum.");
                        }
                        // Only the first 16 bytes, the header, are kept for the write-flag rewrite
                        // and the final restore.
                        Utils.Byte.Copy(ref data_checksum, 0, block_data, 0, 16);
                        data_checksum_loaded = true;

                        // Write block (write only capacity user block)
                        status = WriteUserBlock00(data_checksum, true, actual_block_data_size, IDm, service_code_list, status_1, status_2);
                        if (status == false)
                        {
                            response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                        }
                        else
                        {
                            /* step 6. securely polling service to restored memory data */
                            number_of_services = byte.Parse(request_action.parameters.number_of_services);
                            // From here on, the request's own service count and list replace the
                            // single-service values used for polling and the header read.
                            service_code_list = Utils.String.Hex2Bytes(request_action.parameters.service_code_list);

                            number_of_blocks = byte.Parse(request_action.parameters.number_of_blocks);
                            byte[] block_list = Utils.String.Hex2Bytes(request_action.parameters.block_list);
                            // Each pass writes exactly one block. It uses the block_list slice at
                            // offset i*4 with length 4, and bytes 16*i to 16*i+15 of the decoded
                            // block_data. For example, i = 2 uses offset 8 and bytes 32 to 47.
                            for (int i = 0; i < number_of_blocks; i++)
                            {
                                byte[] _block_list = Utils.String.Hex2Bytes(request_action.parameters.block_list, i * 4, 4);
                                byte[] _block_data = new byte[16];
                                Utils.Byte.Copy(ref _block_data, 0, Utils.String.Hex2Bytes(request_action.parameters.block_data), 16 * i, 16);

                                status = api.RwWriteBlockWithoutEncryption(IDm, number_of_services, service_code_list, 1, _block_list, _block_data, status_1, status_2);

                                if (status == false)
                                {
                                    response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");

                                    // Stops at the first failed block, so any blocks written
                                    // before it stay written.
                                    break;
                                }
                            }

                            if (status)
                            {
                                response_action.status = "true";

                                response_action.responses.card_idm = Utils.Byte.Byte2String(api.CardIDm);
                                response_action.responses.card_pmm = Utils.Byte.Byte2String(api.CardPMm);
                                response_action.responses.status_flag = string.Format("{0},{1}", status_1[0], status_2[0]);
                                // Echoes the request's block data rather than reading it back from
                                // the card.
                                response_action.responses.block_data = request_action.parameters.block_data;
                            }
                            else
                            {
                                response_action.status = "false";

                                response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                            }
                            response_action.responses.system_code = request_action.parameters.system_code;
                            response_action.responses.time_slot = request_action.parameters.time_slot;
                            response_action.responses.number_of_services = request_action.parameters.number_of_services;
                            response_action.responses.service_code_list = request_action.parameters.service_code_list;
                            response_action.responses.number_of_blocks = request_action.parameters.number_of_blocks;
                            response_action.responses.block_list = request_action.parameters.block_list;
                        }
                    }
                }
            }
            finally
            {
                // Runs on success, failure and exception alike once the header has been loaded. It
                // rewrites the header with the write flag cleared, and its own result is ignored.
                if (data_checksum_loaded)
                {
                    WriteUserBlock00(data_checksum, false, actual_block_data_size, api.CardIDm, service_code_list, status_1, status_2);
                }
                CloseRw();
            }

            string responseString = Utils.Xml.SerializeToXml(typeof(NFCType3TagWriteResponseAction), response_action);
            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }

        /// <summary>
        /// Builds a copy of the 16-byte header and writes it to one block under one service. Byte 9
        /// holds the write flag, bytes 11 to 13 hold actual_size in big-endian order, and bytes 14
        /// and 15 hold a big-endian sum of bytes 0 to 13. The caller's array is left unchanged.
        /// </summary>
        private static bool WriteUserBlock00(byte[] data, bool writeFlag, uint actual_size, byte[] idm, byte[] service_code_list, byte[] status_1, byte[] status_2)
        {
            byte[] data_checksum = new byte[16];

            Utils.Byte.Copy(ref data_checksum, 0, data, 0, 16);

            // 1 while user blocks are being written, 0 when the header is restored.
            data_checksum[9] = (byte)(writeFlag ? 1 : 0);

            // On a little-endian machine BitConverter puts the low byte first, so storing into
            // bytes 13, 12 and 11 writes the low three bytes big-endian. For example, 336
            // (0x000150) gives byte 11 = 0x00, byte 12 = 0x01 and byte 13 = 0x50. The top byte of
            // any larger value is dropped.
            byte[] size = BitConverter.GetBytes(actual_size);
            data_checksum[13] = size[0];
            data_checksum[12] = size[1];
            data_checksum[11] = size[2];

            // Fourteen bytes sum to at most 3570, so the ushort cannot overflow. For example, a
            // sum of 0x0123 stores 0x01 in byte 14 and 0x23 in byte 15.
            ushort checksum = 0;
            for (int i = 0; i <= 13; i++)
            {
                checksum += data_checksum[i];
            }

            byte[] _checksum = BitConverter.GetBytes(checksum);
            data_checksum[15] = _checksum[0];
            data_checksum[14] = _checksum[1];

            // A two-byte block list element: 0x80 selects the short form with service index 0, and
            // 0x00 is block number 0.
            byte[] block_list = new byte[2] { 0x80, 0x00 };

            return FeliCaApi.GetInstance().RwWriteBlockWithoutEncryption(idm, 1, service_code_list, 1, block_list, data_checksum, status_1, status_2);
        }
    }
}
