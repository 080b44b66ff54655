/*
 * Handles the get_last_error_types XML command. The request is deserialized, the FeliCa API
 * singleton is asked for its last error types, and the answer is serialized back to XML.
 * RemoveXmlDeclaration and RemoveXmlScheme are applied to the output, and a newline is appended.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Control
{
    class GetLastErrorTypes
    {
        // FeliCaCommandIF用	
        public static string ExecuteCommand(string xmlRequestString)
        {
            // リクエスト Deserialize
            FeliCaGetLastErrorTypesRequestAction requestAction = (FeliCaGetLastErrorTypesRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetLastErrorTypesRequestAction), xmlRequestString);

            // レスポンス作成
            FeliCaApi felica = FeliCaApi.GetInstance();
            int[] FelicaError = new int[1];
            int[] RwError = new int[1];
            bool result = felica.GetLastErrorTypes(FelicaError, RwError);

            FeliCaGetLastErrorTypesResonseAction responseAction = new FeliCaGetLastErrorTypesResonseAction();
            // On success, the two error types are returned as decimal strings with status "true".
            // Otherwise status is "false" and error_code is built from the API's felicaError and
            // rwError fields plus a trailing 0, for example "3,5,0".
            if ( result )
            {
                responseAction.responses.felica_error_type = string.Format("{0}", FelicaError[0]);
                responseAction.responses.rw_error_type = string.Format("{0}", RwError[0]);
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
            }

            // レスポンス Serialize
            string xmlResponseString = Utils.Xml.SerializeToXml(typeof(FeliCaGetLastErrorTypesResonseAction), responseAction);
            xmlResponseString = Utils.Xml.RemoveXmlDeclaration(xmlResponseString);
            xmlResponseString = Utils.Xml.RemoveXmlScheme(xmlResponseString);
            xmlResponseString = xmlResponseString + "\n";
            return xmlResponseString;
        }
    }
}
