/*
 * Defines the XML shape of a polling_and_request_service response. It is an action root with
 * function_name and status attributes and a responses element. That element echoes the request
 * parameters and adds the card IDm, PMm, returned service count and key version list.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaPollingAndRequestServiceResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_request_service";

        /// <summary>
        /// Defaults to "true", so whatever builds the response must set "false" explicitly on
        /// failure.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaPollingAndRequestServiceResponseParameters responses = new FeliCaPollingAndRequestServiceResponseParameters();
    }

    public class FeliCaPollingAndRequestServiceResponseParameters
    {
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

        [XmlElement("card_idm")]
        public string card_idm = "";

        [XmlElement("card_pmm")]
        public string card_pmm = "";

        [XmlElement("result_number_of_services")]
        public string result_number_of_services = "";

        [XmlElement("service_key_version_list")]
        public string service_key_version_list = "";

        /// <summary>
        /// Defaults to "0,0,0", the three-part error format used by the command handlers with every
        /// part zero.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
