/*
 * Defines the XML request for mobile_felica_read: an action root whose parameters element uses the
 * shared MobileFeliCaRequestParameters type.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaReadAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_read";

        [XmlElement("parameters")]
        public MobileFeliCaRequestParameters parameters = new MobileFeliCaRequestParameters();
    }
}
