/*
 * Defines the XML shape of a polling_and_request_service request: an action root with a
 * function_name attribute and a parameters element of five string fields.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaPollingAndRequestServiceRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_request_service";

        [XmlElement("parameters")]
        public FeliCaPollingAndRequestServiceRequestActionParameters parameters = new FeliCaPollingAndRequestServiceRequestActionParameters();
    }

    public class FeliCaPollingAndRequestServiceRequestActionParameters
    {
        /// <summary>
        /// All values stay strings, such as hex codes and decimal counts. They default to empty, so
        /// elements absent from the XML deserialize as empty strings.
        /// </summary>
        [XmlElement("system_code")]
        public string system_code = "";

        [XmlElement("time_slot")]
        public string time_slot = "";

        [XmlElement("check_card_idm")]
        public string check_card_idm = "";

        [XmlElement("number_of_services")]
        public string number_of_services = "";

        [XmlElement("service_code_list")]
        public string service_code_list = "";
    }
}
