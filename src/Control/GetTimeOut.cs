/*
 * Reads the current timeout from the shared FeliCaApi and reports it as XML. On success, element 0
 * of a one-element uint array, filled by the API through a ref parameter, is formatted in decimal.
 * On failure, status is "false" and the error code lists the FeliCa error, the reader/writer error
 * and a fixed 0.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetTimeOut
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetTimeOutRequestAction requestAction = (FeliCaGetTimeOutRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetTimeOutRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            // The API's result is read from element 0 of this array.
            uint[] time_out = new uint[1];
            bool ret = api.GetTimeOut(ref time_out);

            FeliCaGetTimeOutResponseAction responseAction = new FeliCaGetTimeOutResponseAction();
            if (ret)
            {
                responseAction.status = "true";
                responseAction.responses.time_out = string.Format("{0}", time_out[0]);
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaGetTimeOutResponseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
