/*
 * Response for get_device_information: function_name and status are attributes, and a responses
 * element carries device type, connection and error code strings.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetDeviceInformationResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_device_information";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetDeviceInformationResponseParameters responses = new FeliCaGetDeviceInformationResponseParameters();
    }
    public class FeliCaGetDeviceInformationResponseParameters
    {
        [XmlElement("device_info_type")]
        public string device_info_type = "";
        [XmlElement("device_info_connect")]
        public string device_info_connect = "";
        /// <summary>
        /// Defaults to "0,0,0", the same three-part form that handlers write on failure.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
