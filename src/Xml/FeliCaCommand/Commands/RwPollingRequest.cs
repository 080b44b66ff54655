/*
 * Polling parameters with defaults "FFFF" and "00", which stay in place when the XML leaves those
 * elements out.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    public class RwPollingRequestActionParameters
    {
        [XmlElement("system_code")]
        public string system_code = "FFFF";
        [XmlElement("time_slot")]
        public string time_slot = "00";
    }  
}
