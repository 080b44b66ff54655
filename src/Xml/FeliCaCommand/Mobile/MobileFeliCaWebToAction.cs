/*
 * Request action for mobile_felica_webto. Its parameters are created with it and carry a single
 * url.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaWebToAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_webto";

        [XmlElement("parameters")]
        public MobileFeliCaWebToRequestParameters parameters = new MobileFeliCaWebToRequestParameters();
    }
}
