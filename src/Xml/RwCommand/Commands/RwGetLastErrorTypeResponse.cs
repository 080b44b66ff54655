/*
 * Response shape for rw_get_last_error_type under an action root. It has a status attribute and a
 * responses element holding error_type, empty by default, and error_code, which defaults to
 * "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.RwCommand.Commands
{
    [XmlRootAttribute("action")]
    public class RwGetLastErrorTypeResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_last_error_type";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public RwGetLastErrorTypeResponseActionParameters responses = new RwGetLastErrorTypeResponseActionParameters();
    }

    public class RwGetLastErrorTypeResponseActionParameters
    {
        [XmlElement("error_type")]
        public string error_type = "";

        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
