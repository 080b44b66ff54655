/*
 * Runs one combined polling and unencrypted block read. The XML request is deserialized, its
 * decimal counts and character-pair byte strings are copied into unmanaged buffers, those buffer
 * pointers are wired into four SDK structures, and
 * FeliCaApi.PollingAndReadServiceWithoutEncryption is called once. The results, or on failure the
 * API's error values, go into a response object along with echoes of the request parameters, which
 * is serialized to XML without declaration or schema text. Parse and length errors are not caught
 * here and leave the method as exceptions.
 */
using System;
using System.CodeDom;
using System.Security;
using System.Xml.Serialization;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class PollingAndReadServiceWithoutEncryption
    {
        static public string ExecuteCommand(string xmlRequestString)
        {
            FeliCaPollingAndReadServiceWithoutEncryptionRequestAction feliCaPollingAndReadServiceWithoutEncryptionRequestAction = (FeliCaPollingAndReadServiceWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndReadServiceWithoutEncryptionRequestAction), xmlRequestString);
            FeliCaApi felicaApi = FeliCaApi.GetInstance();
            // byte.Parse reads a decimal number from 0 to 255; anything else throws before any
            // buffer is allocated.
            byte number_of_blocks = byte.Parse(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.number_of_blocks);
            byte number_of_services = byte.Parse(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.number_of_services);
            int service_code_list_length = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.service_code_list.Length;

            // Picks the service code width from the text length: four characters per service means
            // 2-byte codes, any other length means 8-byte codes. Example: 2 services with
            // "0B001000" (8 characters = 2*2*2) selects UInt16; 2 services with 32 characters
            // selects UInt64.
            Type type = number_of_services * 2 * 2 == service_code_list_length ? typeof(UInt16) : typeof(UInt64);
            // 引数の変換
            using (IntPtrMemory temp_system_code = new IntPtrMemory(typeof(byte), 2))
            using (IntPtrMemory temp_check_card_idm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory temp_card_idm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory temp_felica_pmm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory temp_service_code_list = new IntPtrMemory(type, number_of_services))
            using (IntPtrMemory temp_block_list = new IntPtrMemory(typeof(byte), feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.block_list.Length / 2))
            using (IntPtrMemory temp_status_flag_1 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory temp_status_flag_2 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory temp_result_number_of_blocks = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory temp_block_data = new IntPtrMemory(typeof(byte), 16 * number_of_blocks))
            {
                // Every structure below holds raw pointers into the buffers of the using block, so
                // the API call and every read of its results must stay inside this block, before
                // the buffers are disposed.
                structure_polling felicaPollingStructure = new structure_polling();
                structure_card_information cardInformationStructure = new structure_card_information();
                input_structure_read_block_without_encryption inputReadBlockWithoutEncryptionStructure = new input_structure_read_block_without_encryption();
                output_structure_read_block_without_encryption outputReadBlockWithoutEncryptionStructure = new output_structure_read_block_without_encryption();
                byte[] system_code_bytes = Utils.String.Hex2Bytes(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.system_code);
                // CheckLength rejects only data longer than the capacity; shorter input passes the
                // check.
                CheckLength(system_code_bytes, 2, "system_code");
                temp_system_code.CopyByte(system_code_bytes);
                felicaPollingStructure.system_code = temp_system_code.Ptr;
                // time_slot is also decimal text parsed with byte.Parse.
                felicaPollingStructure.time_slot = byte.Parse(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.time_slot);


                // Output buffers of 8 bytes each for the polled card's IDm and PMm, filled by the
                // API call.
                cardInformationStructure.card_idm = temp_card_idm.Ptr;
                cardInformationStructure.card_pmm = temp_felica_pmm.Ptr;

                // With an empty check_card_idm the untouched 8-byte buffer is passed; otherwise
                // the given value, at most 8 bytes, is copied in first.
                if (feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.check_card_idm.Length == 0)
                    inputReadBlockWithoutEncryptionStructure.card_idm = temp_check_card_idm.Ptr;
                else
                {
                    byte[] check_card_idm_bytes = Utils.String.Hex2Bytes(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.check_card_idm);
                    CheckLength(check_card_idm_bytes, 8, "check_card_idm");
                    temp_check_card_idm.CopyByte(check_card_idm_bytes);
                    inputReadBlockWithoutEncryptionStructure.card_idm = temp_check_card_idm.Ptr;
                }

                inputReadBlockWithoutEncryptionStructure.number_of_services = number_of_services;
                byte[] service_code_list_bytes = Utils.String.Hex2Bytes(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.service_code_list);
                // The capacity is Marshal.SizeOf(type) times the service count: 2*2 = 4 bytes for
                // two UInt16 codes, 8*2 = 16 bytes for two UInt64 codes.
                CheckLength(service_code_list_bytes, System.Runtime.InteropServices.Marshal.SizeOf(type) * number_of_services, "service_code_list");
                temp_service_code_list.CopyByte(service_code_list_bytes);
                inputReadBlockWithoutEncryptionStructure.service_code_list = temp_service_code_list.Ptr;
                inputReadBlockWithoutEncryptionStructure.number_of_blocks = number_of_blocks;
                // block_list gets no length check; its buffer was sized at half its text length,
                // matching two characters per byte.
                temp_block_list.CopyByte(Utils.String.Hex2Bytes(feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.block_list));
                inputReadBlockWithoutEncryptionStructure.block_list = temp_block_list.Ptr;

                outputReadBlockWithoutEncryptionStructure.status_flag_1 = temp_status_flag_1.Ptr;
                outputReadBlockWithoutEncryptionStructure.status_flag_2 = temp_status_flag_2.Ptr;
                outputReadBlockWithoutEncryptionStructure.result_number_of_blocks = temp_result_number_of_blocks.Ptr;
                // The block data buffer holds 16 bytes per requested block, e.g. 48 bytes for
                // number_of_blocks 3.
                outputReadBlockWithoutEncryptionStructure.block_data = temp_block_data.Ptr;


                // 実行
                bool executed_result = felicaApi.PollingAndReadServiceWithoutEncryption(ref felicaPollingStructure, ref inputReadBlockWithoutEncryptionStructure, ref cardInformationStructure, ref outputReadBlockWithoutEncryptionStructure);
                // レスポンスクラスに結果を保存
                FeliCaPollingAndReadServiceWithoutEncryptionResponseAction feliCaPollingAndReadServiceWithoutEncryptionResponseAction = new FeliCaPollingAndReadServiceWithoutEncryptionResponseAction();
                if (executed_result == true)
                {
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.status = "true";

                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.card_idm = Utils.Byte.Byte2String(temp_card_idm.GetByte(8));
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.card_pmm = Utils.Byte.Byte2String(temp_felica_pmm.GetByte(8));
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.result_number_of_blocks = Utils.Byte.Byte2String(temp_result_number_of_blocks.GetByte(1));
                    // Reads only as many 16-byte blocks as the API reported; e.g. a result count
                    // of 2 reads 32 bytes.
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.block_data = Utils.Byte.Byte2String(temp_block_data.GetByte(temp_result_number_of_blocks.GetByte(1)[0] * 16));
                    // The two status flags are written as decimal numbers separated by a comma,
                    // e.g. "0,0".
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.status_flag = string.Format("{0},{1}", temp_status_flag_1.GetByte(1)[0], temp_status_flag_2.GetByte(1)[0]);
                }
                else
                {
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.status = "false";
                    // Error text is the first FeliCa error value, the first reader/writer error
                    // value and a constant 0.
                    feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.error_code = string.Format("{0},{1},{2}", felicaApi.felicaError[0], felicaApi.rwError[0], 0);
                }

                // The request parameters are echoed in both the success and the failure case.
                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.system_code = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.system_code;
                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.time_slot = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.time_slot;
                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.check_card_idm = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.check_card_idm;
                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.number_of_services = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.number_of_services;
                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.service_code_list = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.service_code_list;
                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.number_of_blocks = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.number_of_blocks;


                feliCaPollingAndReadServiceWithoutEncryptionResponseAction.responses.block_list = feliCaPollingAndReadServiceWithoutEncryptionRequestAction.parameters.block_list;

                // レスポンスXMLの作成
                string responseXml = Utils.Xml.SerializeToXml(typeof(FeliCaPollingAndReadServiceWithoutEncryptionResponseAction), feliCaPollingAndReadServiceWithoutEncryptionResponseAction);
                responseXml = Utils.Xml.RemoveXmlDeclaration(responseXml);
                responseXml = Utils.Xml.RemoveXmlScheme(responseXml);
                // A newline is appended after the declaration and schema text are stripped.
                return responseXml + "\n";
            }
        }

        /// <summary>
        /// Throws ArgumentException naming the parameter when data is null or longer than capacity
        /// bytes; equal or shorter lengths pass.
        /// </summary>
        private static void CheckLength(byte[] data, int capacity, string name)
        {
            if (data == null || data.Length > capacity)
                throw new ArgumentException(name + " is too long.", name);
        }
    }
}
