/*
 * Shared parameter element for mobile requests. These fields have no initial value, so
 * XmlSerializer leaves out any field that is null.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaRequestParameters
    {
        [XmlElement("cpid")]
        public string cpid;
        [XmlElement("pin")]
        public string pin;
        [XmlElement("data")]
        public string data;
    }
}
