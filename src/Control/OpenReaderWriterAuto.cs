/*
 * Opens the reader/writer through the shared FeliCaApi instance, always issuing a close first.
 * Only the open call's result is reported. That result sets status "true" or "false", and a failed
 * open adds a three-field error code from the first felicaError and rwError entries. The response
 * is serialized without declaration or schema text and ends in a newline.
 */
using System;
using System.Xml;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class OpenReaderWriterAuto
    {
        public static String ExecuteCommand(String xmlRequestString)
        {
            FeliCaOpenReaderWriterAutoRequestAction xmlRequestData;
            xmlRequestData = (FeliCaOpenReaderWriterAutoRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaOpenReaderWriterAutoRequestAction), xmlRequestString);

            FeliCaApi felicaObject = FeliCaApi.GetInstance();
            // 多重起動の防止
            felicaObject.CloseReaderWriter();

            // 実行
            bool returnCode;
            // The close call's return value is discarded, so only this call decides the status and
            // error code.
            returnCode = felicaObject.OpenReaderWriterAuto();

            FeliCaOpenReaderWriterAutoResponseAction xmlResponseData;
            xmlResponseData = new FeliCaOpenReaderWriterAutoResponseAction();

            if (returnCode == true)
            {
                xmlResponseData.status = "true";
            }
            else
            {
                xmlResponseData.status = "false";
                xmlResponseData.responses.error_code = String.Format("{0},{1},{2}", felicaObject.felicaError[0], felicaObject.rwError[0], "0");
            }

            String responseString = Utils.Xml.SerializeToXml(typeof(FeliCaOpenReaderWriterAutoResponseAction), xmlResponseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            return responseString + "\n";
        }
    }
}
