/*
 * Polls for a card and writes blocks to it without encryption in a single reader call. The
 * request's decimal counts and hex strings are turned into bytes in native buffers, and the input
 * and output structures are pointed at those buffers.
 * FeliCaApi.PollingAndWriteServiceWithoutEncryption then fills the output buffers in place.
 * Results are copied out of the buffers into the response before the using scope ends and frees
 * them, so every read of a buffer has to stay inside that scope.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class PollingAndWriteServiceWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaPollingAndWriteServiceWithoutEncryptionRequestAction request = (FeliCaPollingAndWriteServiceWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndWriteServiceWithoutEncryptionRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // 入力データを取得
            byte numberOfBlocks = byte.Parse(request.parameters.number_of_blocks);
            // Both counts go through byte.Parse, which throws on non-numeric text or on values
            // above 255; nothing in this method catches it.
            byte numberOfServices = byte.Parse(request.parameters.number_of_services);

            int serviceCodeListLength = request.parameters.service_code_list.Length;
            // Picks the element type of the service code buffer from the hex length. Each 2-byte
            // code takes 4 hex characters, so 2 services with an 8-character list give 2*2*2 = 8
            // and pick UInt16; any other length picks UInt64.
            Type type = (((numberOfServices * 0x02) * 0x02) == serviceCodeListLength) ? typeof(UInt16) : typeof(UInt64);

            // 必要なメモリを事前に確保
            using (Utils.IntPtrMemory systemCodeStructPtr = new Utils.IntPtrMemory(typeof(byte), 0x02))
            using (Utils.IntPtrMemory checkCardIdmStructPtr = new Utils.IntPtrMemory(typeof(byte), 0x08))
            using (Utils.IntPtrMemory cardIdmStructPtr = new Utils.IntPtrMemory(typeof(byte), 0x08))
            using (Utils.IntPtrMemory cardPmmStructPtr = new Utils.IntPtrMemory(typeof(byte), 0x08))
            using (Utils.IntPtrMemory serviceCodeListStructPtr = new Utils.IntPtrMemory(type, numberOfServices))
            using (Utils.IntPtrMemory statusFlag1StructPtr = new Utils.IntPtrMemory(typeof(byte), 0x01))
            using (Utils.IntPtrMemory statusFlag2StructPtr = new Utils.IntPtrMemory(typeof(byte), 0x01))
            using (Utils.IntPtrMemory blockDataStructPtr = new Utils.IntPtrMemory(typeof(byte), 16 * numberOfBlocks))
            using (Utils.IntPtrMemory blockListStructPtr = new Utils.IntPtrMemory(typeof(byte), request.parameters.block_list.Length / 0x02))
            {
                // The buffer sizes above follow the data formats: 2 bytes of system code, 8 bytes
                // each for IDm and PMm, 1 byte per status flag, 16 bytes per block of data, and
                // half the block_list hex length, so "80008001" gives 4 bytes. All of them are
                // released when the using scope ends, including on the return inside it.
                structure_polling inputPollingStruct = new structure_polling();
                structure_card_information outputPollingStruct = new structure_card_information();
                input_structure_write_block_without_encryption inputStruct = new input_structure_write_block_without_encryption();
                output_structure_write_block_without_encryption outputStruct = new output_structure_write_block_without_encryption();

                systemCodeStructPtr.CopyByte(Utils.String.Hex2Bytes(request.parameters.system_code));
                inputPollingStruct.system_code = systemCodeStructPtr.Ptr;
                inputPollingStruct.time_slot = byte.Parse(request.parameters.time_slot);
                // The polling output points at the IDm and PMm buffers, so the call writes the
                // polled card's identifiers directly into them.
                outputPollingStruct.card_idm = cardIdmStructPtr.Ptr;
                outputPollingStruct.card_pmm = cardPmmStructPtr.Ptr;

                // With an empty check_card_idm the IDm pointer is still set, but no bytes are
                // copied into its buffer.
                if (request.parameters.check_card_idm.Length == 0)
                {
                    inputStruct.card_idm = checkCardIdmStructPtr.Ptr;
                }
                else
                {
                    checkCardIdmStructPtr.CopyByte(Utils.String.Hex2Bytes(request.parameters.check_card_idm));
                    inputStruct.card_idm = checkCardIdmStructPtr.Ptr;
                }

                inputStruct.number_of_services = numberOfServices;
                serviceCodeListStructPtr.CopyByte(Utils.String.Hex2Bytes(request.parameters.service_code_list));
                inputStruct.service_code_list = serviceCodeListStructPtr.Ptr;

                inputStruct.number_of_blocks = numberOfBlocks;
                blockListStructPtr.CopyByte(Utils.String.Hex2Bytes(request.parameters.block_list));
                inputStruct.block_list = blockListStructPtr.Ptr;
                blockDataStructPtr.CopyByte(Utils.String.Hex2Bytes(request.parameters.block_data));
                inputStruct.block_data = blockDataStructPtr.Ptr;
                outputStruct.status_flag_1 = statusFlag1StructPtr.Ptr;
                outputStruct.status_flag_2 = statusFlag2StructPtr.Ptr;

                // Both structure pairs are passed by ref so the call can update them; its other
                // results land in the buffers wired above.
                bool status = api.PollingAndWriteServiceWithoutEncryption(ref inputPollingStruct, ref inputStruct, ref outputPollingStruct, ref outputStruct);

                // FelicaCommandResponse
                FeliCaPollingAndWriteServiceWithoutEncryptionResponseAction response = new FeliCaPollingAndWriteServiceWithoutEncryptionResponseAction();

                if (status)
                {
                    response.status = "true";
                    response.responses.card_idm = Utils.Byte.Byte2String(cardIdmStructPtr.GetByte(0x08));
                    response.responses.card_pmm = Utils.Byte.Byte2String(cardPmmStructPtr.GetByte(0x08));
                    response.responses.block_data = Utils.Byte.Byte2String(blockDataStructPtr.GetByte(16 * numberOfBlocks));
                    // Each flag is printed as a decimal byte, so flags 0 and 0 give "0,0".
                    response.responses.status_flag = string.Format("{0},{1}", statusFlag1StructPtr.GetByte(1)[0], statusFlag2StructPtr.GetByte(1)[0]);
                }
                else
                {
                    response.status = "false";
                    // The third code is always "0" here. The first two come from the first element
                    // of the API's felicaError and rwError arrays.
                    response.responses.error_code = string.Format("{0},{1},{2}", 
                        api.felicaError[0], api.rwError[0], "0");
                }
                // Request parameters are echoed in both outcomes, while block_data, card_idm and
                // card_pmm are set only in the success branch.
                response.responses.system_code = request.parameters.system_code;
                response.responses.time_slot = request.parameters.time_slot;
                response.responses.check_card_idm = request.parameters.check_card_idm;
                response.responses.number_of_services = request.parameters.number_of_services;
                response.responses.service_code_list = request.parameters.service_code_list;
                response.responses.number_of_blocks = request.parameters.number_of_blocks;
                response.responses.block_list = request.parameters.block_list;

                // XMLに変換する処理を追加
                string xml = Utils.Xml.SerializeToXml(typeof(FeliCaPollingAndWriteServiceWithoutEncryptionResponseAction), response);

                // XML宣言とXMLスキーマを付けない
                xml = Utils.Xml.RemoveXmlDeclaration(xml);
                xml = Utils.Xml.RemoveXmlScheme(xml);

                // FeliCaProxyServiceで最後の文字列が改行でないと処理できないため改行コードを付与
                return xml + "\n";
            }
        }
    }
}
