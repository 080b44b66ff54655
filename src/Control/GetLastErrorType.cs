/*
 * Handles a last-error-type request: the API fills a one-element array, and its value becomes
 * error_type in the XML reply; error codes are returned instead when the call fails.
 */
using System;

using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Access.SDKforFeliCa;


namespace FeliCaProxyService.Control
{
    class GetLastErrorType
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetLastErrorTypeRequestAction reqXML
                = (FeliCaGetLastErrorTypeRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetLastErrorTypeRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            int[] errorType = new int[1];
            bool ret = api.GetLastErrorType(ref errorType);

            FeliCaGetLastErrorTypeResonseAction resXML = new FeliCaGetLastErrorTypeResonseAction();

            if (ret)
            {
                // Only element 0 is read, matching the single slot allocated above.
                resXML.responses.error_type = string.Format("{0}", errorType[0]);
                resXML.status = "true";
            }
            else
            {
                resXML.status = "false";
                // Uses the same three-part error code as the other handlers: FeliCa error,
                // reader/writer error, then 0.
                resXML.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaGetLastErrorTypeResonseAction), resXML);

            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);

            return response + "\n";
        }
    }
}
