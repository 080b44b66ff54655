/*
 * Response for rw_polling that echoes the system code and time slot and carries the card count,
 * idm, pmm and error code as strings.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class RwPollingResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_polling";
        /// <summary>
        /// Starts as "true", so a handler must set it for a failure; error_code likewise starts as
        /// "0,0,0".
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwPollingResponseParameters responses = new RwPollingResponseParameters();
    }

    public class RwPollingResponseParameters
    {
        [XmlElement("system_code")]
        public string system_code = "";
        [XmlElement("time_slot")]
        public string time_slot = "";
        [XmlElement("number_of_cards")]
        public string number_of_cards = "";
        [XmlElement("idm")]
        public string idm = "";
        [XmlElement("pmm")]
        public string pmm = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
