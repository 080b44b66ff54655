/*
 * Forwards an RwActivate2 request to the reader/writer. The IDm and action flag arrive as hex
 * strings and are decoded to bytes. They go to the singleton FeliCaApi together with a one-byte
 * status buffer that the call fills. The response holds either that status or the three-part error
 * code, with both inputs echoed.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using System;

namespace FeliCaProxyService.Control
{
    class RwActivate2
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            // Check the request from js.
            RwActivate2Action request_action = (RwActivate2Action)Utils.Xml.DeserializeFromXml(typeof(RwActivate2Action), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // Convert bytes.   
            byte[] idm = Utils.String.Hex2Bytes(request_action.parameters.idm);
            byte[] action_flag = Utils.String.Hex2Bytes(request_action.parameters.action_flag);
            // One byte receives the status, which is written to the response only on success.
            byte[] status = new byte[1];

            // Back authenticaton card.
            bool ReturnValue = api.RwActivate2(idm, action_flag, status);

            RwActivate2ResponseAction response_action = new RwActivate2ResponseAction();
            if (ReturnValue)
            {
                response_action.status = "true";
                response_action.responses.status = Utils.Byte.Byte2String(status);
            }
            else
            {
                response_action.status = "false";
                // Uses the same "felica,rw,0" error format as the other handlers.
                response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            // Echoed in both branches.
            response_action.responses.idm = request_action.parameters.idm;
            response_action.responses.action_flag = request_action.parameters.action_flag;
            string responseString = Utils.Xml.SerializeToXml(typeof(RwActivate2ResponseAction), response_action);

            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
