/*
 * Handles a set-timeout request by parsing `time_out` as an unsigned integer, passing it to the
 * shared `FeliCaApi` instance, and serializing an action response that echoes the requested value
 * along with a `"true"` or `"false"` status.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class SetTimeOut
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaSetTimeOutRequestAction requestAction = (FeliCaSetTimeOutRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaSetTimeOutRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            // `uint.Parse` throws on empty, negative or non-numeric text, and nothing here catches
            // it, so the exception reaches the caller before the API is touched.
            uint time_out = uint.Parse(requestAction.parameters.time_out);
            bool ret = api.SetTimeOut(time_out);

            FeliCaSetTimeOutResponseAction responseAction = new FeliCaSetTimeOutResponseAction();
            if (ret)
            {
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                // On failure the code is built as "felicaError,rwError,0" from the first element
                // of each API error array, matching the three-part `error_code` default "0,0,0".
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            // `time_out` is echoed on both success and failure.
            responseAction.responses.time_out = requestAction.parameters.time_out;

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaSetTimeOutResponseAction), responseAction);
            // The returned text is the bare action element after the Xml helpers strip the
            // declaration and schema parts, followed by a newline.
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
