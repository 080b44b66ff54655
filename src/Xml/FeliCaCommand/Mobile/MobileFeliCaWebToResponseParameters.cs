/*
 * Response values for webto: url starts null and is omitted until set, but error_code is not.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaWebToResponseParameters
    {
        [XmlElement("url")]
        public string url;
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
