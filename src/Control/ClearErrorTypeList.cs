/*
 * Handles the clear-error-type-list command. It parses the XML request and asks the shared
 * FeliCaApi instance to clear its error type list. It then returns an XML response with status
 * "true" or "false", stripped of its XML declaration and schema attributes and ending in a
 * newline.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class ClearErrorTypeList
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaClearErrorTypeListRequestAction requestAction = (FeliCaClearErrorTypeListRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaClearErrorTypeListRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            bool ret = api.ClearErrorTypeList();

            FeliCaClearErrorTypeListResonseAction responseAction = new FeliCaClearErrorTypeListResonseAction();
            if (ret)
            {
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                // The error code has three comma-separated fields: the API's stored FeliCa error,
                // its reader/writer error and a fixed 0.
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaClearErrorTypeListResonseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
