/*
 * Maps the polling_and_request_system_code call to XML for XmlSerializer. A request is an action
 * element, named by its function_name attribute, with a parameters child. A response adds a status
 * attribute and a responses child, which repeats the three request values and adds the card
 * fields, the system code count and list, and error_code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRootAttribute("action")]
    public class FeliCaPollingAndRequestSystemCodeRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_request_system_code";

        [XmlElement("parameters")]
        public FeliCaPollingAndRequestSystemCodeRequestActionParameters parameters = new FeliCaPollingAndRequestSystemCodeRequestActionParameters();
    }

    public class FeliCaPollingAndRequestSystemCodeRequestActionParameters
    {
        /// <summary>
        /// Every value, numbers included, is carried as text, and an empty string still writes an
        /// empty element rather than being left out.
        /// </summary>
        [XmlElement("system_code")]
        public string system_code = "";

        [XmlElement("time_slot")]
        public string time_slot = "";

        [XmlElement("check_card_idm")]
        public string check_card_idm = "";
    }

    [XmlRootAttribute("action")]
    public class FeliCaPollingAndRequestSystemCodeResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_request_system_code";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaPollingAndRequestSystemCodeResponseParameters responses = new FeliCaPollingAndRequestSystemCodeResponseParameters();
    }

    public class FeliCaPollingAndRequestSystemCodeResponseParameters
    {
        [XmlElement("system_code")]
        public string system_code = "";

        [XmlElement("time_slot")]
        public string time_slot = "";

        [XmlElement("check_card_idm")]
        public string check_card_idm = "";


        [XmlElement("card_idm")]
        public string card_idm = "";
        
        [XmlElement("card_pmm")]
        public string card_pmm = "";

        /// <summary>
        /// Kept as text apart from system_code_list, and nothing here checks that the count matches
        /// the list.
        /// </summary>
        [XmlElement("number_of_system_codes")]
        public string number_of_system_codes = "";

        [XmlElement("system_code_list")]
        public string system_code_list = "";

        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
