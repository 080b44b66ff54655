/*
 * Request and response shapes for polling_and_get_card_information. The request carries
 * `system_code` and `time_slot` as strings. The response echoes both and adds the card count, IDm
 * and PMm, with status "true" and `error_code` "0,0,0" by default. Every value travels as text, so
 * hex codes and numbers are parsed or formatted by the command code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRootAttribute("action")]
    public class FeliCaPollingAndGetCardInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_get_card_information";

        [XmlElement("parameters")]
        public FeliCaPollingAndGetCardInformationRequestActionParameters parameters = new FeliCaPollingAndGetCardInformationRequestActionParameters();
    }

    public class FeliCaPollingAndGetCardInformationRequestActionParameters
    {
        /// <summary>
        /// Like every field here, an absent element leaves the empty-string default in place.
        /// </summary>
        [XmlElement("system_code")]
        public string system_code = "";

        [XmlElement("time_slot")]
        public string time_slot = "";
    }

    [XmlRootAttribute("action")]
    public class FeliCaPollingAndGetCardInformationResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_get_card_information";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaPollingAndGetCardInformationResponseParameters responses = new FeliCaPollingAndGetCardInformationResponseParameters();
    }

    /// <summary>
    /// These fields serialize inside the responses element in the order declared.
    /// </summary>
    public class FeliCaPollingAndGetCardInformationResponseParameters
    {
        [XmlElement("system_code")]
        public string system_code = "";

        [XmlElement("time_slot")]
        public string time_slot = "";

        [XmlElement("number_of_cards")]
        public string number_of_cards = "";

        [XmlElement("card_idm")]
        public string card_idm = "";

        [XmlElement("card_pmm")]
        public string card_pmm = "";

        /// <summary>
        /// Unchanged defaults mean success, so a handler must overwrite this value on failure.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
