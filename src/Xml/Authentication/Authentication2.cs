/*
 * XML shapes for the second authentication step: the request carries target and action under the
 * felica_sdk_for_air root, while the response carries only the action.
 */
namespace FeliCaProxyService.Xml.Authentication
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class Authentication2 {
        
        [System.Xml.Serialization.XmlElementAttribute("target")]
        public string target = "";
        
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public Authentication2Action action = new Authentication2Action();
    }

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class Authentication2Response {
        
        /// <summary>
        /// The field is named responses but is serialized as the action element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public Authentication2ResponseAction responses = new Authentication2ResponseAction();
    }
}
