/*
 * Handles polling_and_write_block_without_encryption. It parses the XML parameters, copies their
 * hex values into native memory blocks, points the API's input and output structures at those
 * blocks, and makes a single API call. The response holds the card's IDm, PMm, block data and
 * status flags, or an error code on failure. All request parameters are echoed back in either
 * case. Every buffer lives in a using block, so all reads happen before the return inside it.
 */
using System;

using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class PollingAndWriteBlockWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaPollingAndWriteBlockWithoutEncryptionRequestAction requestAction = (FeliCaPollingAndWriteBlockWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndWriteBlockWithoutEncryptionRequestAction), xmlRequestString);
            FeliCaApi api = FeliCaApi.GetInstance();
            structure_polling structPolling = new structure_polling();
            structure_card_information structCardInformation = new structure_card_information();
            input_structure_write_block_without_encryption inputStruct = new input_structure_write_block_without_encryption();
            output_structure_write_block_without_encryption outputStruct = new output_structure_write_block_without_encryption();

            // byte.Parse throws on text that is not a number from 0 to 255, so counts above 255
            // fail before any memory is allocated.
            byte number_of_blocks = byte.Parse(requestAction.parameters.number_of_blocks);
            byte number_of_services = byte.Parse(requestAction.parameters.number_of_services);

            // 本来なら4バイトずつコピーしなければならないが2バイトずつとしている
            Type serviceCodeListType = typeof(UInt16);
            // Picks the element type from the hex length. For 2 services, "15BC090F" has 8
            // characters, which equals 2 * 2 * 2, so UInt16 is kept; any other length switches to
            // UInt64.
            int serviceCodeListLength = requestAction.parameters.service_code_list.Length;
            if (number_of_services * 2 * 2 != serviceCodeListLength)
            {
                serviceCodeListType = typeof(UInt64);
            }

            // Sizes in bytes: system code 2, IDm and PMm 8 each, block list equal to half its hex
            // length, and block data 16 per block. For example, 2 blocks need 32 bytes, which is
            // 64 hex characters.
            using (IntPtrMemory system_codePtr = new IntPtrMemory(typeof(byte), 2))
            using (IntPtrMemory card_idmPtr = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory card_pmmPtr = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory check_card_idmPtr = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory service_code_listPtr = new IntPtrMemory(serviceCodeListType, number_of_services))
            using (IntPtrMemory block_listPtr = new IntPtrMemory(typeof(byte), requestAction.parameters.block_list.Length / 2))
            using (IntPtrMemory status_flag_1Ptr = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory status_flag_2Ptr = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory block_dataPtr = new IntPtrMemory(typeof(byte), 16 * number_of_blocks))
            {
                system_codePtr.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.system_code));
                structPolling.system_code = system_codePtr.Ptr;
                structPolling.time_slot = byte.Parse(requestAction.parameters.time_slot);
                structCardInformation.card_idm = card_idmPtr.Ptr;
                structCardInformation.card_pmm = card_pmmPtr.Ptr;

                // With no check IDm given, the API still gets a valid pointer, to the 8-byte
                // buffer with nothing copied into it.
                if (requestAction.parameters.check_card_idm.Length == 0)
                {
                    inputStruct.card_idm = check_card_idmPtr.Ptr;
                }
                else
                {
                    check_card_idmPtr.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.check_card_idm));
                    inputStruct.card_idm = check_card_idmPtr.Ptr;
                }

                inputStruct.number_of_services = number_of_services;
                service_code_listPtr.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.service_code_list));
                inputStruct.service_code_list = service_code_listPtr.Ptr;
                inputStruct.number_of_blocks = number_of_blocks;
                block_listPtr.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.block_list));
                inputStruct.block_list = block_listPtr.Ptr;
                block_dataPtr.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.block_data));
                inputStruct.block_data = block_dataPtr.Ptr;
                outputStruct.status_flag_1 = status_flag_1Ptr.Ptr;
                outputStruct.status_flag_2 = status_flag_2Ptr.Ptr;

                bool ret = api.PollingAndWriteBlockWithoutEncryption(ref structPolling, ref inputStruct, ref structCardInformation, ref outputStruct);
                FeliCaPollingAndWriteBlockWithoutEncryptionResponseAction responseAction = new FeliCaPollingAndWriteBlockWithoutEncryptionResponseAction();
                if (ret)
                {
                    responseAction.status = "true";
                    responseAction.responses.card_idm = Utils.Byte.Byte2String(card_idmPtr.GetByte(8));
                    responseAction.responses.card_pmm = Utils.Byte.Byte2String(card_pmmPtr.GetByte(8));
                    responseAction.responses.block_data = Utils.Byte.Byte2String(block_dataPtr.GetByte(16 * number_of_blocks));
                    // Each flag is written as a decimal byte, so flags 0xFF and 0xA1 become
                    // "255,161".
                    responseAction.responses.status_flag = string.Format("{0},{1}",
                                                            status_flag_1Ptr.GetByte(1)[0], status_flag_2Ptr.GetByte(1)[0]);
                }
                else
                {
                    responseAction.status = "false";
                    responseAction.responses.error_code = string.Format("{0},{1},{2}",
                                                                    api.felicaError[0], api.rwError[0], "0");
                }
                // Echoed on success and failure alike, so the caller can match the reply to its
                // request.
                responseAction.responses.system_code = requestAction.parameters.system_code;
                responseAction.responses.time_slot = requestAction.parameters.time_slot;
                responseAction.responses.check_card_idm = requestAction.parameters.check_card_idm;
                responseAction.responses.number_of_services = requestAction.parameters.number_of_services;
                responseAction.responses.service_code_list = requestAction.parameters.service_code_list;
                responseAction.responses.number_of_blocks = requestAction.parameters.number_of_blocks;
                responseAction.responses.block_list = requestAction.parameters.block_list;
                string xmlResponseString = Utils.Xml.SerializeToXml(typeof(FeliCaPollingAndWriteBlockWithoutEncryptionResponseAction), responseAction);
                xmlResponseString = Utils.Xml.RemoveXmlDeclaration(xmlResponseString);
                xmlResponseString = Utils.Xml.RemoveXmlScheme(xmlResponseString);
                return (xmlResponseString + "\n");
            }
        }
    }
}
