/*
 * Response action for mobile_felica_mailto. Its status starts as "true", and its responses element
 * is built at construction.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaMailToResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "mobile_felica_mailto";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public MobileFeliCaMailToResponseParameters responses = new MobileFeliCaMailToResponseParameters();
    }
}
