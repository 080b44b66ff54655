/*
 * Sends a raw card command packet through the shared FeliCaApi and returns the card's reply as
 * XML. Timeout, retry count, packet bytes and packet length come from the request. The packet is
 * copied into unmanaged memory, and the reply buffers are handed to the API as pointers in the
 * output structure. All three buffers are released when the using block ends, so every read of the
 * reply happens inside it. The request parameters are echoed in the response whether or not the
 * call succeeded.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class Dumb
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaDumbRequestAction requestAction = (FeliCaDumbRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaDumbRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // Two hex characters make one byte, so the command buffer holds half the string
            // length; for example, 8 hex characters give 4 bytes. The reply buffer allows 255
            // bytes, and its length slot is a single byte.
            using (IntPtrMemory card_command_packet_data = new IntPtrMemory(typeof(byte), requestAction.parameters.card_command_packet_data.Length / 2))
            using (IntPtrMemory card_response_packet_data = new IntPtrMemory(typeof(byte), 255))
            using (IntPtrMemory card_response_packet_length = new IntPtrMemory(typeof(byte), 1))
            {
                input_structure_dumb input = new input_structure_dumb();
                output_structure_dumb output = new output_structure_dumb();

                // Parse throws on non-numeric or out-of-range text, so a bad timeout, retry count
                // or a packet length above 255 stops the command before any card access.
                input.time_out = UInt16.Parse(requestAction.parameters.time_out);
                input.retry_count = UInt16.Parse(requestAction.parameters.retry_count);
                card_command_packet_data.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.card_command_packet_data));
                input.card_command_packet_data = card_command_packet_data.Ptr;
                input.card_command_packet_length = byte.Parse(requestAction.parameters.card_command_packet_length);
                output.card_response_packet_data = card_response_packet_data.Ptr;
                output.card_response_packet_length = card_response_packet_length.Ptr;

                bool ret = api.Dumb(ref input, ref output);

                FeliCaDumbResponseAction responseAction = new FeliCaDumbResponseAction();
                if (ret)
                {
                    // The length comes from the one-byte length buffer, and GetByte is asked for
                    // one byte fewer; for example, a length of 18 yields 17 bytes rendered as hex.
                    byte length = card_response_packet_length.GetByte(1)[0];
                    responseAction.status = "true";
                    responseAction.responses.card_response_packet_data = Utils.Byte.Byte2String(card_response_packet_data.GetByte(length - 1));
                    responseAction.responses.card_response_packet_length = string.Format("{0}", length);
                }
                else
                {
                    responseAction.status = "false";
                    responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }
                responseAction.responses.time_out = requestAction.parameters.time_out;
                responseAction.responses.retry_count = requestAction.parameters.retry_count;
                responseAction.responses.card_command_packet_data = requestAction.parameters.card_command_packet_data;
                responseAction.responses.card_command_packet_length = requestAction.parameters.card_command_packet_length;

                string response = Utils.Xml.SerializeToXml(typeof(FeliCaDumbResponseAction), responseAction);
                response = Utils.Xml.RemoveXmlDeclaration(response);
                response = Utils.Xml.RemoveXmlScheme(response);
                return response + "\n";
            }
        }
    }
}
