/*
 * Request values for the webto action: one url, starting empty.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaWebToRequestParameters
    {
        [XmlElement("url")]
        public string url = "";
    }
}
