/*
 * Polls for a card using a system code and time slot taken from the request, then returns the
 * card's IDm, PMm and card count. The system code and the two 8-byte card fields live in unmanaged
 * buffers that the `using` blocks free when the method exits. Pointers to those buffers travel to
 * the API inside the polling and card-information structs. All results are read back and
 * serialized while the buffers are still alive.
 */
using System;
using System.Xml;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class PollingAndGetCardInformation
    {
        public static String ExecuteCommand(String xmlRequestString)
        {
            FeliCaPollingAndGetCardInformationRequestAction xmlRequestData;
            xmlRequestData = (FeliCaPollingAndGetCardInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndGetCardInformationRequestAction), xmlRequestString);

            FeliCaApi felicaObject = FeliCaApi.GetInstance();

            // Buffer sizes are 2 bytes for the system code and 8 bytes each for IDm and PMm; the
            // reads below take exactly 8 bytes, matching these sizes.
            using (Utils.IntPtrMemory winSystemCode = new Utils.IntPtrMemory(typeof(byte), 2))
            using (Utils.IntPtrMemory winCardIdm = new Utils.IntPtrMemory(typeof(byte), 8))
            using (Utils.IntPtrMemory winCardPmm = new Utils.IntPtrMemory(typeof(byte), 8))
            {
                // 引数用構造体、戻り値用構造体、戻り値用バッファの作成
                structure_polling structPolling = new structure_polling();
                structure_card_information structCardInformation = new structure_card_information();
                byte[] numberOfCards = new byte[1];

                bool returnCode;
                // The request's system_code string is turned into bytes by Hex2Bytes and copied
                // into the 2-byte buffer whose pointer goes into the polling struct.
                winSystemCode.CopyByte(Utils.String.Hex2Bytes(xmlRequestData.parameters.system_code));
                structPolling.system_code = winSystemCode.Ptr;
                // Byte.Parse reads decimal text, so "3" becomes 3; a non-numeric value throws
                // FormatException and a value above 255 throws OverflowException, before any
                // polling happens.
                structPolling.time_slot = Byte.Parse(xmlRequestData.parameters.time_slot);
                // The card struct holds only pointers, so the API writes IDm and PMm into the
                // unmanaged buffers, not into managed arrays.
                structCardInformation.card_idm = winCardIdm.Ptr;
                structCardInformation.card_pmm = winCardPmm.Ptr;

                returnCode = felicaObject.PollingAndGetCardInformation(ref structPolling, ref numberOfCards, ref structCardInformation);

                FeliCaPollingAndGetCardInformationResponseAction xmlResponseData;
                xmlResponseData = new FeliCaPollingAndGetCardInformationResponseAction();


                if (returnCode == true)
                {
                    xmlResponseData.status = "true";
                    // The card values are read only on success; on failure card_idm, card_pmm and
                    // number_of_cards keep whatever defaults the response type gives them.
                    xmlResponseData.responses.card_idm = Utils.Byte.Byte2String(winCardIdm.GetByte(8));
                    xmlResponseData.responses.card_pmm = Utils.Byte.Byte2String(winCardPmm.GetByte(8));
                    xmlResponseData.responses.number_of_cards = Utils.Byte.Byte2String(numberOfCards);
                }
                else
                {
                    xmlResponseData.status = "false";
                    xmlResponseData.responses.error_code = String.Format("{0},{1},{2}", felicaObject.felicaError[0], felicaObject.rwError[0], "0");
                }

                // system_code and time_slot are echoed from the request on both the success and
                // the failure path.
                xmlResponseData.responses.system_code = xmlRequestData.parameters.system_code;
                xmlResponseData.responses.time_slot = xmlRequestData.parameters.time_slot;

                String responseString;
                responseString = Utils.Xml.SerializeToXml(typeof(FeliCaPollingAndGetCardInformationResponseAction), xmlResponseData);
                responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
                responseString = Utils.Xml.RemoveXmlScheme(responseString);
                return responseString + "\n";
            }
        }
    }
}
