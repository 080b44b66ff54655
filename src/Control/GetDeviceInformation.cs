/*
 * Reads two one-byte device values from the shared FeliCaApi instance and reports them as decimal
 * strings in the response XML. If the call fails, the response instead carries status "false" and
 * a three-field error code built from the instance's error arrays. The serialized response has its
 * XML declaration and schema text removed and ends in a newline.
 */
using System;
using System.Xml;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetDeviceInformation
    {
        public static String ExecuteCommand(String xmlRequestString)
        {
            FeliCaGetDeviceInformationRequestAction xmlRequestData;
            xmlRequestData = (FeliCaGetDeviceInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetDeviceInformationRequestAction), xmlRequestString);

            FeliCaApi felicaObject = FeliCaApi.GetInstance();
            // 戻り値用バッファの作成
            byte[] deviceInfoType = new byte[1];
            // Both buffers are passed by ref, so the API may fill them or swap in new arrays; only
            // element 0 of each is read afterwards.
            byte[] deviceInfoConnect = new byte[1];

            bool returnCode;
            returnCode = felicaObject.GetDeviceInformation(ref deviceInfoType, ref deviceInfoConnect);
            
            FeliCaGetDeviceInformationResponseAction xmlResponseData;
            xmlResponseData = new FeliCaGetDeviceInformationResponseAction();

            if (returnCode == true)
            {
                // "{0}" formats the byte in decimal, so a value of 0x1A is written as "26", not as
                // hex.
                xmlResponseData.responses.device_info_type = String.Format("{0}", deviceInfoType[0]);
                xmlResponseData.responses.device_info_connect = String.Format("{0}", deviceInfoConnect[0]);
                xmlResponseData.status = "true";
            }
            else
            {
                xmlResponseData.status = "false";
                xmlResponseData.responses.error_code = String.Format("{0},{1},{2}", felicaObject.felicaError[0], felicaObject.rwError[0], "0");
            }

            String responseString = Utils.Xml.SerializeToXml(typeof(FeliCaGetDeviceInformationResponseAction), xmlResponseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            return responseString + "\n";
        }
    }
}
