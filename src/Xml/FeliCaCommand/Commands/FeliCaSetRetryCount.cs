/*
 * Request and response for set_retry_count, with the using directive placed inside the namespace.
 * The request's parameters carry retry_count as text, and the response echoes it beside
 * error_code.
 */
namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class FeliCaSetRetryCountRequestAction {
        
        [XmlAttribute("function_name")]
        public string function_name = "set_retry_count";
        
        [XmlElement("parameters")]
        public FeliCaSetRetryCountRequestActionParameters parameters = new FeliCaSetRetryCountRequestActionParameters();
    }

    public class FeliCaSetRetryCountRequestActionParameters {
        /// <summary>
        /// Text, not a number, so any string passes through serialization unchanged; no parsing or
        /// range check happens in these types.
        /// </summary>
        [XmlElement("retry_count")]
        public string retry_count = "";
    }

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class FeliCaSetRetryCountResponseAction {
        
        [XmlAttribute("function_name")]
        public string function_name = "set_retry_count";
        
        /// <summary>
        /// Defaults to "true" and is written as an attribute of the action element.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";
        
        [XmlElement("responses")]
        public FeliCaSetRetryCountResponseParameters responses = new FeliCaSetRetryCountResponseParameters();
    }


    public class FeliCaSetRetryCountResponseParameters {
        [XmlElement("retry_count")]
        public string retry_count = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
