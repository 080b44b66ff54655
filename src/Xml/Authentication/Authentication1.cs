/*
 * Maps the felica_sdk_for_air XML root to an object holding a target string and a nested action
 * element, both initialized non-null.
 */
namespace FeliCaProxyService.Xml.Authentication
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class Authentication1 {
        
        [System.Xml.Serialization.XmlElementAttribute("target")]
        public string target = "";
        
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public Authentication1Action action = new Authentication1Action();
    }
}
