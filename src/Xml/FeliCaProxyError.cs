/*
 * Generic failure response: status starts as "false", function_name starts empty, and error_code
 * defaults to "0,0,0".
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml
{
    [XmlRoot("action")]
    public class FeliCaProxyError
    {
        /// <summary>
        /// Left empty unless the caller sets it to the function that failed.
        /// </summary>
        [XmlAttributeAttribute("function_name")]
        public String function_name = "";
        [XmlAttributeAttribute("status")]
        public String status = "false";
        [XmlElement("responses")]
        public FeliCaProxyErrorParameters responses = new FeliCaProxyErrorParameters();

    }

    public class FeliCaProxyErrorParameters
    {
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
}
