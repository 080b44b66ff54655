/*
 * Request and response for set_time_out. The request passes time_out as text, and the response
 * repeats that value with an error_code under an action element whose status starts as "true".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaSetTimeOutRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "set_time_out";
        [XmlElement("parameters")]
        public FeliCaSetTimeOutRequestActionParameters parameters = new FeliCaSetTimeOutRequestActionParameters();
    }

    public class FeliCaSetTimeOutRequestActionParameters
    {
        [XmlElement("time_out")]
        public string time_out = "";
    }

    [XmlRoot("action")]
    public class FeliCaSetTimeOutResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "set_time_out";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaSetTimeOutResponseParameters responses = new FeliCaSetTimeOutResponseParameters();
    }

    public class FeliCaSetTimeOutResponseParameters
    {
        /// <summary>
        /// Starts empty, so a response built without copying the request value writes an empty
        /// time_out element.
        /// </summary>
        [XmlElement("time_out")]
        public string time_out = "";
        /// <summary>
        /// Three zero parts by default.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
