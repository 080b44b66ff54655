using System.Xml.Serialization;

namespace RwProxyService.Xml.RwCommand.Commands
{
    [XmlRoot("action")]
    public class RwGetVersionNumberRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_version_number";
        [XmlElement("parameters")]
        public RwGetVersionNumberRequestActionParameters parameters = new RwGetVersionNumberRequestActionParameters();
    }

    public class RwGetVersionNumberRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class RwGetVersionNumberResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_version_number";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwGetVersionNumberResponseActionParameters responses = new RwGetVersionNumberResponseActionParameters();
    }
}
