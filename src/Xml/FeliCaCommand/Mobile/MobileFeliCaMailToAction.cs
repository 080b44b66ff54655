/*
 * Request action for mobile_felica_mailto. Its parameters are created with it and hold the mail
 * fields in MobileFeliCaMailToRequestParameters.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaMailToAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_mailto";

        [XmlElement("parameters")]
        public MobileFeliCaMailToRequestParameters parameters = new MobileFeliCaMailToRequestParameters();
    }
}
