/*
 * Response for get_retry_count: a status attribute defaulting to "true" and a responses element
 * holding the retry count and the error code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetRetryCountResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_retry_count";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetRetryCountResponseParameters responses = new FeliCaGetRetryCountResponseParameters();
    }
    public class FeliCaGetRetryCountResponseParameters
    {
        [XmlElement("retry_count")]
        public string retry_count = "";
        /// <summary>
        /// Stays "0,0,0" unless a handler writes the three-part error text.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
