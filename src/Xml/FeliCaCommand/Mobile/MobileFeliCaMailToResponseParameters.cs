/*
 * Response values for mailto. The five mail fields start null and are omitted from the XML until
 * set, while error_code defaults to three zeros.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaMailToResponseParameters
    {
        [XmlElement("to")]
        public string to;
        [XmlElement("cc")]
        public string cc;
        [XmlElement("subject")]
        public string subject;
        [XmlElement("body")]
        public string body;
        [XmlElement("popup")]
        public string popup;
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
