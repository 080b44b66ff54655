/*
 * Handles a close request by parsing the request XML and asking the shared FeliCaApi instance to
 * close the reader/writer. The boolean result becomes the response status. On failure, the
 * response also gets an error code taken from the instance's first felicaError and rwError
 * entries. The response is serialized, stripped of its XML declaration and schema text, and
 * returned with a trailing newline.
 */
using System;
using System.Xml;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class CloseReaderWriter
    {
        public static String ExecuteCommand(String xmlRequestString)
        {
            FeliCaCloseReaderWriterRequestAction xmlRequestData;
            xmlRequestData = (FeliCaCloseReaderWriterRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaCloseReaderWriterRequestAction), xmlRequestString);

            FeliCaApi felicaObject = FeliCaApi.GetInstance();
            bool returnCode;
            returnCode = felicaObject.CloseReaderWriter();

            FeliCaCloseReaderWriterResponseAction xmlResponseData;
            xmlResponseData = new FeliCaCloseReaderWriterResponseAction();

            if (returnCode == true)
            {
                xmlResponseData.status = "true";
            }
            else
            {
                xmlResponseData.status = "false";
                // The error code has three comma-separated fields, and the third is always "0"
                // here; with felicaError[0] = 5 and rwError[0] = 3 it reads "5,3,0".
                xmlResponseData.responses.error_code = String.Format("{0},{1},{2}", felicaObject.felicaError[0], felicaObject.rwError[0], "0");
            }

            String responseString = Utils.Xml.SerializeToXml(typeof(FeliCaCloseReaderWriterResponseAction), xmlResponseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            return responseString + "\n";
        }
    }
}
