/*
 * Runs a mobile FeliCa request that takes a url and an adf. Both are wrapped in an IAppliParameter
 * and passed to Execute on a fresh MobileFeliCa controller. The response echoes url and adf in all
 * cases. On failure, its error code holds three fields read from the controller.
 */
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Mobile;
using FeliCaProxyService.Access;
using FeliCaProxyService.Access.Mobile;

namespace FeliCaProxyService.Control
{
    class MobileFeliCaIappli
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            MobileFeliCaIappliAction action = (MobileFeliCaIappliAction)Utils.Xml.DeserializeFromXml(typeof(MobileFeliCaIappliAction), xmlRequestString);

            MobileFeliCa ctrl = new MobileFeliCa();
            IAppliParameter p = new IAppliParameter(action.parameters.url, action.parameters.adf);
            bool success = ctrl.Execute(p);

            MobileFeliCaIappliResponseAction responseAction = new MobileFeliCaIappliResponseAction();
            if (success)
            {
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                // Here the third field is the controller's proxy error rather than the fixed 0
                // used by the SDK-based handlers.
                responseAction.responses.error_code = string.Format("{0},{1},{2}", ctrl.FelicaError, ctrl.RwError, ctrl.FeliCaProxyError);
            }

            responseAction.responses.url = action.parameters.url;
            responseAction.responses.adf = action.parameters.adf;

            string responseString = Utils.Xml.SerializeToXml(typeof(MobileFeliCaIappliResponseAction), responseAction);

            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
