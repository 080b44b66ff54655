/*
 * Converts the request's IDm from hex, passes it to FeliCaApi.RwRequestResponse, and returns the
 * one-byte mode as rendered by Byte2String. The IDm string is echoed in the response on both
 * outcomes. On failure, status is "false" and the error code lists FeliCa error, reader/writer
 * error and 0.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class RwRequestResponse
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            RwRequestResponseRequestAction requestAction = (RwRequestResponseRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwRequestResponseRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            byte[] idm = Utils.String.Hex2Bytes(requestAction.parameters.idm);
            // mode starts as a single zeroed byte and is reported only when the call succeeds.
            byte[] mode = new byte[1];
            bool ret = api.RwRequestResponse(idm, mode);

            RwRequestResponseResponseAction responseAction = new RwRequestResponseResponseAction();
            if (ret)
            {
                responseAction.status = "true";
                responseAction.responses.mode = Utils.Byte.Byte2String(mode);
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            responseAction.responses.idm = requestAction.parameters.idm;

            string response = Utils.Xml.SerializeToXml(typeof(RwRequestResponseResponseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
