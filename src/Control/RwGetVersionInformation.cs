/*
 * Reads the reader/writer's version information from the shared FeliCaApi and returns it as XML. A
 * 255-byte buffer is handed to the API by ref and, on success, converted to text by Byte2ShiftJIS.
 * On failure, status is "false" with an error code of FeliCa error, reader/writer error and 0.
 */
using System;
using FeliCaProxyService.Xml.RwCommand.Commands;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;

namespace FeliCaProxyService.Control
{
    class RwGetVersionInformation
    {

        // FeliCaCommandIF用	
        public static string ExecuteCommand(string xmlRequestString)
        {
            // リクエスト Deserialize
            RwGetVersionInformationRequestAction RequestAction = (RwGetVersionInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwGetVersionInformationRequestAction), xmlRequestString);

            // レスポンス作成
            FeliCaApi felica = FeliCaApi.GetInstance();
            byte[] version = new byte[255];
            bool result = felica.RwGetVersionInformation( ref version );

            RwGetVersionInformationReponseAction ResponseAction = new RwGetVersionInformationReponseAction();
            if ( result )
            {
                // The whole buffer is converted rather than a measured length, so any handling of
                // unused trailing bytes is left to that helper.
                ResponseAction.responses.version_information = Utils.Byte.Byte2ShiftJIS(version);
                ResponseAction.status = "true";
            }
            else
            {
                ResponseAction.status = "false";
                ResponseAction.responses.error_code = string.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
            }

            // レスポンス Serialize
            string xmlResponseString = Utils.Xml.SerializeToXml(typeof(RwGetVersionInformationReponseAction), ResponseAction);
            xmlResponseString = Utils.Xml.RemoveXmlDeclaration(xmlResponseString);
            xmlResponseString = Utils.Xml.RemoveXmlScheme(xmlResponseString);
            xmlResponseString = xmlResponseString + "\n";
            return xmlResponseString;
        }
    }
}
