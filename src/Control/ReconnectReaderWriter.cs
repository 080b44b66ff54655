/*
 * Handles a reconnect request by calling ReconnectReaderWriter on the shared FeliCaApi instance
 * and reporting the outcome as XML. Success leaves the response's default error code in place.
 * Failure sets status "false" and builds the error code from the first felicaError and rwError
 * values plus a fixed "0". Declaration and schema text are removed before the newline-terminated
 * string is returned.
 */
using System;
using System.Xml;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class ReconnectReaderWriter
    {
        public static String ExecuteCommand(String xmlRequestString)
        {
            FeliCaReconnectReaderWriterRequestAction xmlRequestData;
            xmlRequestData = (FeliCaReconnectReaderWriterRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaReconnectReaderWriterRequestAction), xmlRequestString);

            FeliCaApi felicaObject = FeliCaApi.GetInstance();
            bool returnCode;
            returnCode = felicaObject.ReconnectReaderWriter();

            FeliCaReconnectReaderWriterResponseAction xmlResponseData;
            xmlResponseData = new FeliCaReconnectReaderWriterResponseAction();

            if (returnCode == true)
            {
                xmlResponseData.status = "true";
            }
            else
            {
                xmlResponseData.status = "false";
                // These arrays are read after the failed call, so they reflect the instance's
                // error state at that moment.
                xmlResponseData.responses.error_code = String.Format("{0},{1},{2}", felicaObject.felicaError[0], felicaObject.rwError[0], "0");
            }

            String responseString = Utils.Xml.SerializeToXml(typeof(FeliCaReconnectReaderWriterResponseAction), xmlResponseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            return responseString + "\n";
        }
    }
}
