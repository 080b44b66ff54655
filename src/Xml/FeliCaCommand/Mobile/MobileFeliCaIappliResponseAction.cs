/*
 * Response action for mobile_felica_execute_iappli. It has a status attribute starting as "true"
 * and a responses element created with the action.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaIappliResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_execute_iappli";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public MobileFeliCaIappliResponseParameters responses = new MobileFeliCaIappliResponseParameters();
    }
}
