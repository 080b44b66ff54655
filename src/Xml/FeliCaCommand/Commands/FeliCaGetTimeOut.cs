/*
 * Request and response shapes for get_time_out: the request carries an empty parameters element,
 * and the response returns `time_out` as text with a default `error_code` of "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetTimeOutRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_time_out";
        [XmlElement("parameters")]
        public FeliCaGetTimeOutRequestActionParameters parameters = new FeliCaGetTimeOutRequestActionParameters();
    }

    public class FeliCaGetTimeOutRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaGetTimeOutResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_time_out";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetTimeOutResponseParameters responses = new FeliCaGetTimeOutResponseParameters();
    }

    public class FeliCaGetTimeOutResponseParameters
    {
        /// <summary>
        /// The value is written as a string; any numeric conversion is done by the command code.
        /// </summary>
        [XmlElement("time_out")]
        public string time_out = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
