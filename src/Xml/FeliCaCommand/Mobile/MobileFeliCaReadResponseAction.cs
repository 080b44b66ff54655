/*
 * Defines the XML response for mobile_felica_read. It has an action root with function_name and a
 * status that defaults to "true", plus a responses element of the shared
 * MobileFeliCaResponseParameters type.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaReadResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_read";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public MobileFeliCaResponseParameters responses = new MobileFeliCaResponseParameters();
    }
}
