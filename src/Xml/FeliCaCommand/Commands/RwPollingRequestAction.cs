/*
 * Request for rw_polling. The parameters field is created with the action, so a parameters element
 * is written on every serialization.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class RwPollingRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_polling";
        [XmlElement("parameters")]
        public RwPollingRequestActionParameters parameters = new RwPollingRequestActionParameters();
    }
}
