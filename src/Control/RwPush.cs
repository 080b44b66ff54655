/*
 * Sends data to a card identified by idm through the shared FeliCaApi instance. First it parses
 * the idm, the declared length and the payload from the request and checks the length against the
 * decoded data. The result sets the status and, on failure, the error code. All three request
 * values are echoed into the response, whatever the outcome, before the newline-terminated XML is
 * returned.
 */
using System;
using System.Xml;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    #region RwPush

    class RwPush
    {
        public static String ExecuteCommand(String xmlRequestString)
        {
            RwPushRequestAction xmlRequestData;
            xmlRequestData = (RwPushRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwPushRequestAction), xmlRequestString);

            FeliCaApi felicaObject = FeliCaApi.GetInstance();

            byte[] idm = Utils.String.Hex2Bytes(xmlRequestData.parameters.idm);
            // The length is decimal text limited to a byte, so it must be 0 through 255 or
            // Byte.Parse throws.
            byte send_data_length = Byte.Parse(xmlRequestData.parameters.send_data_length);
            byte[] send_data = Utils.String.Hex2Bytes(xmlRequestData.parameters.send_data);
            // The declared length may not exceed the decoded bytes; with "5" and four bytes of
            // data this throws, while "3" with four bytes passes and both values go to RwPush
            // unchanged.
            if (send_data == null || send_data_length > send_data.Length)
            {
                // This exception leaves ExecuteCommand, so no XML response is produced for such a
                // request.
                throw new ArgumentOutOfRangeException("send_data_length");
            }

            bool returnCode;
            returnCode = felicaObject.RwPush(idm, send_data_length, send_data);

            RwPushResponseAction xmlResponseData;
            xmlResponseData = new RwPushResponseAction();

            if (returnCode == true)
            {
                xmlResponseData.status = "true";
            }
            else
            {
                xmlResponseData.status = "false";
                xmlResponseData.responses.error_code = String.Format("{0},{1},{2}", felicaObject.felicaError[0], felicaObject.rwError[0], "0");
            }
            // The echoed values are the original request strings, not the parsed bytes.
            xmlResponseData.responses.idm = xmlRequestData.parameters.idm;
            xmlResponseData.responses.send_data_length = xmlRequestData.parameters.send_data_length;
            xmlResponseData.responses.send_data = xmlRequestData.parameters.send_data;

            String responseString = Utils.Xml.SerializeToXml(typeof(RwPushResponseAction), xmlResponseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
    #endregion
}
