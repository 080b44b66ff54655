/*
 * Types for the outer XML envelope and for reading an action's name. The felica_sdk_for_air root
 * holds a target element and an action element whose only mapped value is function_name. XmlAction
 * and XmlResponseAction map an action root to just function_name, plus status for responses.
 * XmlSerializer skips unmapped children by default, so these can read any action element.
 */
namespace FeliCaProxyService.Xml
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class XmlHeader {
        
        [System.Xml.Serialization.XmlElementAttribute("target")]
        public string target = "";
        
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public XmlHeaderParameters action = new XmlHeaderParameters();
    }


    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class XmlAction {
        
        [XmlAttribute("function_name")]
        public string function_name = "";
    }

    public class XmlHeaderParameters
    {
        [XmlAttribute("function_name")]
        public string function_name = "";
    }

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class XmlResponseAction
    {
        
        [XmlAttribute("function_name")]
        public string function_name = "";

        [XmlAttribute("status")]
        public string status = "true";
    }
}
