/*
 * Looks up, by card_index, the IDm and PMm of a card the reader last found and returns them as XML
 * with the index echoed. A failed lookup gives status false and the library's error code.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;

namespace FeliCaProxyService.Control
{
    class RwGetLastCardInformation
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
			Xml.FeliCaCommand.Commands.RwGetLastCardInformationRequestAction requestData = (Xml.FeliCaCommand.Commands.RwGetLastCardInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(Xml.FeliCaCommand.Commands.RwGetLastCardInformationRequestAction), xmlRequestString);
            FeliCaApi felica = FeliCaApi.GetInstance();

            // card_index must parse as a byte (0 to 255); otherwise byte.Parse throws and no
            // response is returned.
            byte cardIndex = byte.Parse(requestData.parameters.card_index);
			// These eight-byte buffers are passed by ref, so the library may fill or replace them.
			Byte[] cardIDm = new byte[8];	//返却用
            Byte[] cardPMm = new byte[8];   //返却用
			bool ret = felica.RwGetLastCardInformation(cardIndex, ref cardIDm, ref cardPMm);

			Xml.FeliCaCommand.Commands.RwGetLastCardInformationResponseAction responseData = new Xml.FeliCaCommand.Commands.RwGetLastCardInformationResponseAction();
            if (ret == true)
            {
				responseData.status = "true";
				responseData.responses.card_idm = Utils.Byte.Byte2String(cardIDm);
                responseData.responses.card_pmm = Utils.Byte.Byte2String(cardPMm);

            }
            else
            {
				responseData.status = "false";
				// Three parts: felicaError[0], rwError[0], then a constant 0.
				responseData.responses.error_code = System.String.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
            } //if (ret )

			// Echoed whether or not the lookup succeeded.
			responseData.responses.card_index = requestData.parameters.card_index;

            String responseString = Utils.Xml.SerializeToXml(typeof(Xml.FeliCaCommand.Commands.RwGetLastCardInformationResponseAction), responseData);
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            responseString += "\n";

            return responseString;

        }
    }
}
