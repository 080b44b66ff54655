using System;

using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Access.SDKforFeliCa;


namespace FeliCaProxyService.Control
{
    class GetCopyrightInformation
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetCopyrightInformationRequestAction reqXML
                = (FeliCaGetCopyrightInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetCopyrightInformationRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            byte[] CopyrightInformation = new byte[255];
            bool ret = api.GetCopyrightInformation(ref CopyrightInformation);

            FeliCaGetCopyrightInformationResonseAction resXML = new FeliCaGetCopyrightInformationResonseAction();

            if (ret)
            {
                // The whole 255-byte buffer is passed to the conversion, not just the part the API
                // filled.
                resXML.responses.copyright_information = Utils.Byte.Byte2ShiftJIS(CopyrightInformation);
                resXML.status = "true";
            }
            else
            {
                resXML.status = "false";
                // The error code lists the FeliCa error, then the reader/writer error, then a
                // fixed 0; only the first entry of each array is used.
                resXML.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaGetCopyrightInformationResonseAction), resXML);

            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);

            return response + "\n";
        }
    }
}
