/*
 * Executes a write-without-encryption request by decoding the hex parameter strings into unmanaged
 * buffers and wiring their pointers into the input and output structures for
 * `FeliCaApi.WriteBlockWithoutEncryption`. The buffers live in nested using blocks, so they are
 * freed once the response string is built or when any step inside throws. Status flags are read
 * back only on success; on failure the error code comes from the API's error arrays. Either way
 * the response echoes every request parameter.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class WriteBlockWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaWriteBlockWithoutEncryptionRequestAction requestAction = (FeliCaWriteBlockWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaWriteBlockWithoutEncryptionRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // `byte.Parse` limits both counts to 0..255; out-of-range or non-numeric text throws
            // before any unmanaged memory is allocated.
            byte number_of_blocks = byte.Parse(requestAction.parameters.number_of_blocks);
            byte number_of_services = byte.Parse(requestAction.parameters.number_of_services);
            // The element width follows the hex length: 2 services with an 8-character list
            // (2*2*2) use UInt16, 2 bytes each, while the same 2 services with a 16-character list
            // fall to UInt64, 8 bytes each, so 16 bytes are allocated.
            Type type = (number_of_services * 2 * 2) == requestAction.parameters.service_code_list.Length ? typeof(UInt16) : typeof(UInt64);

            // The IDm buffer is fixed at 8 bytes; `CopyByte` truncates longer hex input, and
            // shorter input leaves the remaining bytes zero.
            using (IntPtrMemory card_idm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory service_code_list = new IntPtrMemory(type, number_of_services))
            using (IntPtrMemory block_list = new IntPtrMemory(typeof(byte), requestAction.parameters.block_list.Length / 2))
            using (IntPtrMemory block_data = new IntPtrMemory(typeof(byte), 16 * number_of_blocks))
            using (IntPtrMemory status_flag_1 = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory status_flag_2 = new IntPtrMemory(typeof(byte), 1))
            {
                input_structure_write_block_without_encryption input = new input_structure_write_block_without_encryption();
                output_structure_write_block_without_encryption output = new output_structure_write_block_without_encryption();

                card_idm.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.card_idm));
                input.card_idm = card_idm.Ptr;
                input.number_of_services = number_of_services;
                service_code_list.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.service_code_list));
                input.service_code_list = service_code_list.Ptr;
                input.number_of_blocks = number_of_blocks;
                block_list.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.block_list));
                input.block_list = block_list.Ptr;
                block_data.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.block_data));
                input.block_data = block_data.Ptr;
                // The native call writes the two status flags through these pointers, which is why
                // the buffers must outlive the call.
                output.status_flag_1 = status_flag_1.Ptr;
                output.status_flag_2 = status_flag_2.Ptr;

                bool ret = api.WriteBlockWithoutEncryption(ref input, ref output);

                FeliCaWriteBlockWithoutEncryptionResponseAction responseAction = new FeliCaWriteBlockWithoutEncryptionResponseAction();
                if (ret)
                {
                    responseAction.status = "true";
                    // Each flag is formatted as a decimal byte value, for example "0,0".
                    responseAction.responses.status_flag = string.Format("{0},{1}", status_flag_1.GetByte(1)[0], status_flag_2.GetByte(1)[0]);
                }
                else
                {
                    responseAction.status = "false";
                    responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }
                // The request values are copied back unchanged, whatever the outcome of the write.
                responseAction.responses.card_idm = requestAction.parameters.card_idm;
                responseAction.responses.number_of_services = requestAction.parameters.number_of_services;
                responseAction.responses.service_code_list = requestAction.parameters.service_code_list;
                responseAction.responses.number_of_blocks = requestAction.parameters.number_of_blocks;
                responseAction.responses.block_list = requestAction.parameters.block_list;
                responseAction.responses.block_data = requestAction.parameters.block_data;

                string response = Utils.Xml.SerializeToXml(typeof(FeliCaWriteBlockWithoutEncryptionResponseAction), responseAction);
                response = Utils.Xml.RemoveXmlDeclaration(response);
                response = Utils.Xml.RemoveXmlScheme(response);
                return response + "\n";
            }
        }
    }
}
