/*
 * Performs polling and an unencrypted block read in a single FeliCa call. Request strings are
 * decoded into buffers owned by IntPtrMemory objects. Their pointers are placed in four interop
 * structures, and PollingAndReadBlockWithoutEncryption fills the output buffers through them. The
 * response is built and serialized inside the using chain, so every read of returned data happens
 * before the buffers are disposed. Request parameters are echoed whether or not the call
 * succeeded.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using System;

namespace FeliCaProxyService.Control
{
    class PollingAndReadBlockWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaPollingAndReadBlockWithoutEncryptionRequestAction request_action = (FeliCaPollingAndReadBlockWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndReadBlockWithoutEncryptionRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // Both counts are parsed as bytes, so a value above 255 throws.
            byte number_of_blocks = byte.Parse(request_action.parameters.number_of_blocks);
            byte number_of_services = byte.Parse(request_action.parameters.number_of_services);

            int check_length = request_action.parameters.service_code_list.Length;
            // Four hex characters per service selects ushort elements, and any other length
            // selects ulong. For example, 2 services with "09000B00" (8 characters) select ushort.
            Type typeServiceCodeList = (number_of_services * 2) * 2 == check_length ? typeof(ushort) : typeof(ulong);

            // The chained usings dispose these buffers in reverse order of creation when the block
            // ends.
            using (IntPtrMemory iptrSystemCode = new IntPtrMemory(typeof(byte), 2))
            using (IntPtrMemory iptrCheckCardIDm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory iptrRetCardIDm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory iptrRetCardPMm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory iptrServiceCodeList = new IntPtrMemory(typeServiceCodeList, number_of_services))
            using (IntPtrMemory iptrBlockList = new IntPtrMemory(typeof(byte), request_action.parameters.block_list.Length / 2))
            using (IntPtrMemory iptrStatusFlag1 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory iptrStatusFlag2 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory iptrResultNumberOfBlocks = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory iptrBlockData = new IntPtrMemory(typeof(byte), 16 * number_of_blocks))
            {
                structure_polling structPolling = new structure_polling();
                structure_card_information structCardInformation = new structure_card_information();
                input_structure_read_block_without_encryption structInput = new input_structure_read_block_without_encryption();
                output_structure_read_block_without_encryption structOutput = new output_structure_read_block_without_encryption();

                iptrSystemCode.CopyByte(Utils.String.Hex2Bytes(request_action.parameters.system_code));
                structPolling.system_code = iptrSystemCode.Ptr;

                structPolling.time_slot = byte.Parse(request_action.parameters.time_slot);

                structCardInformation.card_idm = iptrRetCardIDm.Ptr;
                structCardInformation.card_pmm = iptrRetCardPMm.Ptr;

                // Both branches give the call the same 8-byte buffer. With an empty
                // check_card_idm, the buffer is passed without being filled.
                if (request_action.parameters.check_card_idm.Length == 0)
                {
                    structInput.card_idm = iptrCheckCardIDm.Ptr;
                }
                else
                {
                    iptrCheckCardIDm.CopyByte(Utils.String.Hex2Bytes(request_action.parameters.check_card_idm));
                    structInput.card_idm = iptrCheckCardIDm.Ptr;
                }

                structInput.number_of_services = number_of_services;

                iptrServiceCodeList.CopyByte(Utils.String.Hex2Bytes(request_action.parameters.service_code_list));
                structInput.service_code_list = iptrServiceCodeList.Ptr;

                structInput.number_of_blocks = number_of_blocks;

                iptrBlockList.CopyByte(Utils.String.Hex2Bytes(request_action.parameters.block_list));
                structInput.block_list = iptrBlockList.Ptr;

                structOutput.status_flag_1 = iptrStatusFlag1.Ptr;

                structOutput.status_flag_2 = iptrStatusFlag2.Ptr;

                structOutput.result_number_of_blocks = iptrResultNumberOfBlocks.Ptr;

                structOutput.block_data = iptrBlockData.Ptr;

                // Fills the IDm, PMm, status flag, block count and block data buffers through the
                // pointers set above.
                bool felicaReturnValue = api.PollingAndReadBlockWithoutEncryption(ref structPolling, ref structInput, ref structCardInformation, ref structOutput);

                FeliCaPollingAndReadBlockWithoutEncryptionResponseAction response_action = new FeliCaPollingAndReadBlockWithoutEncryptionResponseAction();
                if (felicaReturnValue)
                {
                    response_action.status = "true";

                    response_action.responses.card_idm = Utils.Byte.Byte2String(iptrRetCardIDm.GetByte(8));
                    response_action.responses.card_pmm = Utils.Byte.Byte2String(iptrRetCardPMm.GetByte(8));
                    response_action.responses.result_number_of_blocks = Utils.Byte.Byte2String(iptrResultNumberOfBlocks.GetByte(1));
                    // Reads only the blocks the card returned, result count times 16 bytes. For
                    // example, 2 returned blocks give 32 bytes even if more were requested.
                    response_action.responses.block_data = Utils.Byte.Byte2String(iptrBlockData.GetByte(iptrResultNumberOfBlocks.GetByte(1)[0] * 16));
                    // Both status flags are written in decimal and separated by a comma, such as
                    // "0,0".
                    response_action.responses.status_flag = string.Format("{0},{1}", iptrStatusFlag1.GetByte(1)[0], iptrStatusFlag2.GetByte(1)[0]);
                }
                else
                {
                    response_action.status = "false";
                    response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }
                // These echoes run in both branches.
                response_action.responses.system_code = request_action.parameters.system_code;
                response_action.responses.time_slot = request_action.parameters.time_slot;
                response_action.responses.check_card_idm = request_action.parameters.check_card_idm;
                response_action.responses.number_of_services = request_action.parameters.number_of_services;
                response_action.responses.service_code_list = request_action.parameters.service_code_list;
                response_action.responses.number_of_blocks = request_action.parameters.number_of_blocks;
                response_action.responses.block_list = request_action.parameters.block_list;

                string responseString = Utils.Xml.SerializeToXml(typeof(FeliCaPollingAndReadBlockWithoutEncryptionResponseAction), response_action);

                // Standard method may not be used.
                responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
                responseString = Utils.Xml.RemoveXmlScheme(responseString);

                return responseString + "\n";
            }
        }
    }
}
