/*
 * Holds url and adf for the iappli request; both start empty and always serialize.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    public class MobileFeliCaIappliRequestParameters
    {
        [XmlElement("url")]
        public string url = "";
        [XmlElement("adf")]
        public string adf = "";
    }
}
