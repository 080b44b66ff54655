/*
 * Handles the get-version request: it asks the FeliCa API for its version bytes and returns the
 * result as XML, stripped of its declaration and schema attributes, with a trailing newline. On
 * failure, error_code becomes "felicaError,rwError,0" from the first element of each API error
 * array.
 */
using System;

using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetVersionInformation
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetVersionInformationRequestAction requestAction = (FeliCaGetVersionInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetVersionInformationRequestAction), xmlRequestString);
            FeliCaApi api = FeliCaApi.GetInstance();
            byte[] version;

            // Fixed 255-byte buffer that the API fills; on success it is decoded as Shift-JIS
            // text.
            version = new byte[255];
            bool ret = api.GetVersionInformation(ref version);
            FeliCaGetVersionInformationReponseAction responseAction = new FeliCaGetVersionInformationReponseAction();
            if (ret)
            {
                responseAction.responses.version_information = Utils.Byte.Byte2ShiftJIS(version);
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}",
                                                        api.felicaError[0], api.rwError[0], "0");
            }
            string xmlResponseString = Utils.Xml.SerializeToXml(typeof(FeliCaGetVersionInformationReponseAction), responseAction);
            xmlResponseString = Utils.Xml.RemoveXmlDeclaration(xmlResponseString);
            xmlResponseString = Utils.Xml.RemoveXmlScheme(xmlResponseString);
            return (xmlResponseString + "\n");
        }
    }
}
