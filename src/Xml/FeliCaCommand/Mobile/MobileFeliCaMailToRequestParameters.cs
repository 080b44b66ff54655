/*
 * Request values for the mailto action: to, cc, subject, body and popup. All are text that starts
 * empty, so each is written as an element.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaMailToRequestParameters
    {
        [XmlElement("to")]
        public string to = "";
        [XmlElement("cc")]
        public string cc = "";
        [XmlElement("subject")]
        public string subject = "";
        [XmlElement("body")]
        public string body = "";
        [XmlElement("popup")]
        public string popup = "";
    }
}
