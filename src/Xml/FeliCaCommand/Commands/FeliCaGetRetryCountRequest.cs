/*
 * Request for get_retry_count with an empty parameters element, because the parameters class
 * declares no members.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetRetryCountRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_retry_count";
        [XmlElement("parameters")]
        public FeliCaGetRetryCountRequestActionParameters parameters = new FeliCaGetRetryCountRequestActionParameters();
    }
    public class FeliCaGetRetryCountRequestActionParameters
    {
    }
}
