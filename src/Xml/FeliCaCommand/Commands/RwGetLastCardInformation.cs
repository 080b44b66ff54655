/*
 * Request and response for rw_get_last_card_information. The request names a card_index, and the
 * response returns that index with the card's card_idm and card_pmm values and an error_code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class RwGetLastCardInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_last_card_information";
        [XmlElement("parameters")]
        public RwGetLastCardInformationRequestActionParameters parameters = new RwGetLastCardInformationRequestActionParameters();
    }

    public class RwGetLastCardInformationRequestActionParameters
    {
        /// <summary>
        /// A text index whose range is not checked here; an empty string serializes as an empty
        /// element.
        /// </summary>
        [XmlElement("card_index")]
        public string card_index = "";
    }

    [XmlRoot("action")]
    public class RwGetLastCardInformationResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_last_card_information";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwGetLastCardInformationResponseActionParameters responses = new RwGetLastCardInformationResponseActionParameters();
    }

    public class RwGetLastCardInformationResponseActionParameters
    {
        [XmlElement("card_index")]
        public string card_index = "";
        /// <summary>
        /// Both identifiers start empty, so a response filled only with the index still writes
        /// card_idm and card_pmm as empty elements.
        /// </summary>
        [XmlElement("card_idm")]
        public string card_idm = "";
        [XmlElement("card_pmm")]
        public string card_pmm = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
