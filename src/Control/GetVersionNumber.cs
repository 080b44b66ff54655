/*
 * Queries the version number from the shared FeliCaApi and returns it as XML. On success, element
 * 0 of a one-element uint array is reported in decimal. On failure, the response carries status
 * "false" and an error code of FeliCa error, reader/writer error and 0.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetVersionNumber
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetVersionNumberRequestAction requestAction = (FeliCaGetVersionNumberRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetVersionNumberRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            // The array is passed without ref, which still lets the callee write its element
            // because arrays are reference types.
            uint[] version_number = new uint[1];
            bool ret = api.GetVersionNumber(version_number);

            FeliCaGetVersionNumberResonseAction responseAction = new FeliCaGetVersionNumberResonseAction();
            if (ret)
            {
                responseAction.status = "true";
                responseAction.responses.version_number = string.Format("{0}", version_number[0]);
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaGetVersionNumberResonseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
