using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="get_version_information">
    </action>*/
    [XmlRoot("action")]
    public class FeliCaGetVersionInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_version_information";
    }

    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="get_version_information" status="true">
        <responses>
          <version_information>RC-S202 用</version_information>
          <error_code>0,0,0</error_code>
        </responses>
    </action>*/
    [XmlRoot("action")]
    public class FeliCaGetVersionInformationReponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_version_information";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetVersionInformationResponseParameters responses = new FeliCaGetVersionInformationResponseParameters();
    }

    public class FeliCaGetVersionInformationResponseParameters
    {
        [XmlElement("version_information")]
        public string version_information = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
