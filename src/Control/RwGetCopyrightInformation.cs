using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.RwCommand.Commands;
using System;

namespace FeliCaProxyService.Control
{
    class RwGetCopyrightInformation
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            // Check the request from js.
            RwGetCopyrightInformationRequestAction request_action = (RwGetCopyrightInformationRequestAction)
                Utils.Xml.DeserializeFromXml(typeof(RwGetCopyrightInformationRequestAction), xmlRequestString);

            // Get copyright information.
            FeliCaApi api = FeliCaApi.GetInstance();
            // A fixed 255-byte buffer. The whole buffer goes to Byte2ShiftJIS, since the call
            // reports no length.
            byte[] information = new byte[255];
            bool returnValue = api.RwGetCopyrightInformation(ref information);

            // Request status to xml.
            RwGetCopyrightInformationResonseAction response_action = new RwGetCopyrightInformationResonseAction();
            if (returnValue)
            {
                response_action.responses.copyright_information = Utils.Byte.Byte2ShiftJIS(information);
                response_action.status = "true";
            }
            else
            {
                response_action.status = "false";
                // The parts are the felica error, the reader/writer error and a literal 0.
                response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            string responseString = Utils.Xml.SerializeToXml(typeof(RwGetCopyrightInformationResonseAction), response_action);

            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
