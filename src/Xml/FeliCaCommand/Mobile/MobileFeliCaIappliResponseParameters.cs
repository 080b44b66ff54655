/*
 * Response values for iappli: url and adf start null and are left out of the XML until set, unlike
 * error_code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaIappliResponseParameters
    {
        [XmlElement("url")]
        public string url;
        [XmlElement("adf")]
        public string adf;
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
