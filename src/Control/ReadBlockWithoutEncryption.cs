/*
 * Handles a plain read of card blocks. Request fields arrive as hex strings and are copied into
 * native buffers, and pointers to those buffers are placed in input and output structures for the
 * API's read, which fills the output buffers. On success the reply carries the number of blocks
 * read, their data and both status flags; on failure it carries error codes. In both cases the
 * request's own fields are echoed back.
 */
using System;

using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Utils;


namespace FeliCaProxyService.Control
{
    class ReadBlockWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaReadBlockWithoutEncryptionRequestAction reqXML
                = (FeliCaReadBlockWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaReadBlockWithoutEncryptionRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // byte.Parse limits both counts to 0–255 and throws on non-numeric or larger values.
            byte num_of_blocks = byte.Parse(reqXML.parameters.number_of_blocks);
            byte num_of_services = byte.Parse(reqXML.parameters.number_of_services);
            // Element width is inferred from the hex string length. Each 16-bit code takes 4 hex
            // digits, so 2 services with "090F1A8B" (8 digits = 2*2*2) select UInt16; any other
            // length selects UInt64.
            Type type = (num_of_services * 2 * 2) == reqXML.parameters.service_code_list.Length ? typeof(UInt16) : typeof(UInt64);

            // Each buffer is disposed when the using block ends, after the reply is serialized.
            // Sizes are 8 bytes for the IDm, one byte per flag, one byte per two hex digits of the
            // block list, and 16 bytes per requested block.
            using (IntPtrMemory card_idm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory status_flag_1 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory status_flag_2 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory service_code_list = new IntPtrMemory(type, num_of_services))
            using (IntPtrMemory block_list = new IntPtrMemory(typeof(byte), reqXML.parameters.block_list.Length / 2))
            using (IntPtrMemory result_number_of_blocks = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory block_data = new IntPtrMemory(typeof(byte), 16 * num_of_blocks))
            {
                input_structure_read_block_without_encryption input = new input_structure_read_block_without_encryption();
                output_structure_read_block_without_encryption output = new output_structure_read_block_without_encryption();

                card_idm.CopyByte(Utils.String.Hex2Bytes(reqXML.parameters.card_idm));
                input.card_idm = card_idm.Ptr;
                input.number_of_services = num_of_services;
                service_code_list.CopyByte(Utils.String.Hex2Bytes(reqXML.parameters.service_code_list));
                input.service_code_list = service_code_list.Ptr;
                input.number_of_blocks = num_of_blocks;
                block_list.CopyByte(Utils.String.Hex2Bytes(reqXML.parameters.block_list));
                input.block_list = block_list.Ptr;
                output.status_flag_1 = status_flag_1.Ptr;
                output.status_flag_2 = status_flag_2.Ptr;
                output.result_number_of_blocks = result_number_of_blocks.Ptr;
                output.block_data = block_data.Ptr;

                bool ret = api.ReadBlockWithoutEncryption(ref input, ref output);

                FeliCaReadBlockWithoutEncryptionResponseAction resXML = new FeliCaReadBlockWithoutEncryptionResponseAction();

                if (ret)
                {
                    resXML.status = "true";
                    resXML.responses.result_number_of_blocks = Utils.Byte.Byte2String(result_number_of_blocks.GetByte(1));
                    // Only result_number_of_blocks * 16 bytes are returned: if 3 of 4 requested
                    // blocks come back, 48 of the 64 allocated bytes are read.
                    resXML.responses.block_data = Utils.Byte.Byte2String(block_data.GetByte(result_number_of_blocks.GetByte(1)[0] * 16));
                    // Each flag is written as a decimal byte value, so the field looks like "0,0".
                    resXML.responses.status_flag = string.Format("{0},{1}", status_flag_1.GetByte(1)[0], status_flag_2.GetByte(1)[0]);
                }
                else
                {
                    resXML.status = "false";
                    resXML.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }

                // These request fields are copied into both success and failure replies.
                resXML.responses.card_idm = reqXML.parameters.card_idm;
                resXML.responses.number_of_services = reqXML.parameters.number_of_services;
                resXML.responses.service_code_list = reqXML.parameters.service_code_list;
                resXML.responses.number_of_blocks = reqXML.parameters.number_of_blocks;
                resXML.responses.block_list = reqXML.parameters.block_list;

                string response = Utils.Xml.SerializeToXml(typeof(FeliCaReadBlockWithoutEncryptionResponseAction), resXML);

                response = Utils.Xml.RemoveXmlDeclaration(response);
                response = Utils.Xml.RemoveXmlScheme(response);

                return response + "\n";
            }
        }
    }
}
