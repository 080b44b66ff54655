/*
 * Sends a raw card command packet through the reader/writer and returns the card's reply. Timeout,
 * retry count, packet bytes and packet length are parsed from the request. RwCommunicateThru then
 * fills a reply buffer and its length, and the response carries the reply plus every request
 * parameter echoed back.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using System;

namespace FeliCaProxyService.Control
{
    class RwCommunicationThru
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            RwCommunicateThruRequestAction request_action = (RwCommunicateThruRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwCommunicateThruRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            uint receive_timeout = uint.Parse(request_action.parameters.receive_timeout);
            uint retry_count = uint.Parse(request_action.parameters.retry_count);
            byte[] data = Utils.String.Hex2Bytes(request_action.parameters.card_command_packet_data);
            // The length comes from its own parameter rather than from the decoded data, so the
            // two are passed separately. Being a byte, it must be 0 to 255 or parsing throws.
            byte data_size = byte.Parse(request_action.parameters.card_command_packet_length);
            // 255 bytes covers the largest length a one-byte size can report.
            byte[] result_data = new byte[255];
            byte[] result_size = new byte[1];

            bool ReturnValue = api.RwCommunicateThru(receive_timeout, retry_count, data, data_size, ref result_data, ref result_size);

            RwCommunicateThruResponseAction response_action = new RwCommunicateThruResponseAction();
            if (ReturnValue)
            {
                response_action.status = "true";
                response_action.responses.card_response_packet_data = Utils.Byte.Byte2String(result_data, result_size[0] - 1);
                // The reply length is written in decimal, so 18 becomes "18".
                response_action.responses.card_response_packet_length = string.Format("{0}", result_size[0]);
            }
            else
            {
                response_action.status = "false";
                response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            // These echoes run whether or not the call succeeded.
            response_action.responses.receive_timeout = request_action.parameters.receive_timeout;
            response_action.responses.retry_count = request_action.parameters.retry_count;
            response_action.responses.card_command_packet_length = request_action.parameters.card_command_packet_length;
            response_action.responses.card_command_packet_data = request_action.parameters.card_command_packet_data;

            string responseString = Utils.Xml.SerializeToXml(typeof(RwCommunicateThruResponseAction), response_action);
            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
