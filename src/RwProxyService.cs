namespace RwProxyService.Xml.RwCommand.Commands
{
    using System.Xml.Serialization;

    public class RwGetVersionNumberResponseActionParameters
    {
        [XmlElement("version_number")]
        public string version_number = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
