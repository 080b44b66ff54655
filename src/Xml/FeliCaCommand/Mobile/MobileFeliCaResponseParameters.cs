/*
 * Shared mobile response parameters; null fields are left out, but error_code is always written
 * because it defaults to "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaResponseParameters
    {
        [XmlElement("cpid")]
        public string cpid;
        [XmlElement("pin")]
        public string pin;
        [XmlElement("data")]
        public string data;
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
