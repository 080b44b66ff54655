/*
 * Polls the reader with the requested system code and time slot. It reports the card count, IDm
 * and PMm held by the FeliCaApi singleton after the poll, or status false and the error code when
 * the poll fails. The request parameters are echoed in both cases.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;

namespace FeliCaProxyService.Control
{
    class RwPolling
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
			Xml.FeliCaCommand.Commands.RwPollingRequestAction requestData = (Xml.FeliCaCommand.Commands.RwPollingRequestAction)Utils.Xml.DeserializeFromXml(typeof(Xml.FeliCaCommand.Commands.RwPollingRequestAction), xmlRequestString);
            FeliCaApi felica = FeliCaApi.GetInstance();

            Byte[] systemCode = Utils.String.Hex2Bytes(requestData.parameters.system_code);
            byte TimeSlot = byte.Parse(requestData.parameters.time_slot);
            // Success is signalled only by this flag; the results are read from the singleton's
            // fields below.
            bool ret = felica.RwPolling(systemCode, TimeSlot);

            Xml.FeliCaCommand.Commands.RwPollingResponseAction responseData = new Xml.FeliCaCommand.Commands.RwPollingResponseAction();
            if (ret == true)
            {
                responseData.status = "true";
                // ucaNumberOfCards, CardIDm and CardPMm are shared singleton state, so they
                // reflect the latest operation on that instance.
                responseData.responses.number_of_cards = Utils.Byte.Byte2String(felica.ucaNumberOfCards);
                responseData.responses.idm = Utils.Byte.Byte2String(felica.CardIDm);
                responseData.responses.pmm = Utils.Byte.Byte2String(felica.CardPMm);
            }
            else
            {
                responseData.status = "false";
                // Three parts: felicaError[0], rwError[0], then a constant 0.
                responseData.responses.error_code = System.String.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
            } //if (ret )

            responseData.responses.system_code = requestData.parameters.system_code;
            responseData.responses.time_slot = requestData.parameters.time_slot;

            String responseString = Utils.Xml.SerializeToXml(typeof(Xml.FeliCaCommand.Commands.RwPollingResponseAction), responseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            responseString += "\n";

            return responseString;

        }
    }
}
