/*
 * Response action for mobile_felica_webto. Status begins as "true" and responses is created with
 * the action, so both always serialize.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaWebToResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_webto";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public MobileFeliCaWebToResponseParameters responses = new MobileFeliCaWebToResponseParameters();
    }
}
