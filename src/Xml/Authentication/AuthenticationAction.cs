/*
 * Action element shapes for the two-step proxy authentication: step one sends license and url and
 * gets k2 back, and step two sends k3 and gets k4. `function_name` and `status` are attributes.
 * The defaults match the step names and report success, so a response built without changes reads
 * as status "true".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.Authentication
{
    [XmlRoot("action")]
    public class Authentication1Action
    {
        /// <summary>
        /// This attribute value is what `CommandProxy` matches to route the request to
        /// authentication.
        /// </summary>
        [XmlAttribute("function_name")]
        public string function_name = "proxy_authentication1";
        [XmlElement("license")]
        public string license = "";
        [XmlElement("url")]
        public string url = "";
    }

    [XmlRoot("action")]
    public class Authentication1ResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "proxy_authentication1";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("k2")]
        public string k2 = "";
    }

    [XmlRoot("action")]
    public class Authentication2Action
    {
        [XmlAttribute("function_name")]
        public string function_name = "proxy_authentication2";
        [XmlElement("k3")]
        public string k3 = "";
    }

    [XmlRoot("action")]
    public class Authentication2ResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "proxy_authentication2";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("k4")]
        public string k4 = "";
    }
}
