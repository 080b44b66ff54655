/*
 * Runs a mobile FeliCa web-to request. The URL from the parsed XML is wrapped in a WebToParameter
 * and executed by a new MobileFeliCa controller. The controller's success flag and error
 * properties are then turned into the XML response text.
 */
using System.Xml.Serialization;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Mobile;
using FeliCaProxyService.Access;
using FeliCaProxyService.Access.Mobile;

namespace FeliCaProxyService.Control
{
    class MobileFeliCaWebTo
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            // Parse the request.
            MobileFeliCaWebToAction action = (MobileFeliCaWebToAction)Utils.Xml.DeserializeFromXml(typeof(MobileFeliCaWebToAction), xmlRequestString);

            // Run command.
            MobileFeliCa ctrl = new MobileFeliCa();
            string url = action.parameters.url;
            WebToParameter p = new WebToParameter(url);
            bool success = ctrl.Execute(p);

            // Request status to xml.
            MobileFeliCaWebToResponseAction responseAction = new MobileFeliCaWebToResponseAction();
            if (success)
            {
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                // The third field comes from the controller's FeliCaProxyError, where the other
                // handlers put a literal 0. For example, errors 1, 2 and 5 give "1,2,5".
                responseAction.responses.error_code = string.Format("{0},{1},{2}", ctrl.FelicaError, ctrl.RwError, ctrl.FeliCaProxyError);
            }

            // The requested URL is echoed whether or not execution succeeded.
            responseAction.responses.url = action.parameters.url;

            // 応答メッセージ作成
            string responseString = Utils.Xml.SerializeToXml(typeof(MobileFeliCaWebToResponseAction), responseAction);

            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
