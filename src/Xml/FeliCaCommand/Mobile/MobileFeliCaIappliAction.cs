/*
 * Request action for mobile_felica_execute_iappli. Its parameters are created with the action and
 * carry the url and adf values of MobileFeliCaIappliRequestParameters.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaIappliAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_execute_iappli";

        [XmlElement("parameters")]
        public MobileFeliCaIappliRequestParameters parameters = new MobileFeliCaIappliRequestParameters();
    }
}
