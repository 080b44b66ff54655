/*
 * Request and response for rw_get_version_number. The request has no parameter values, and the
 * response returns version_number as text with error_code, under a status attribute that starts as
 * "true".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.RwCommand.Commands
{
    [XmlRoot("action")]
    public class RwGetVersionNumberRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_version_number";
        [XmlElement("parameters")]
        public RwGetVersionNumberRequestActionParameters parameters = new RwGetVersionNumberRequestActionParameters();
    }

    /// <summary>
    /// Has no members, yet its element is still written because the parameters field is set when
    /// the action is created.
    /// </summary>
    public class RwGetVersionNumberRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class RwGetVersionNumberResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_version_number";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwGetVersionNumberResponseActionParameters responses = new RwGetVersionNumberResponseActionParameters();
    }

    public class RwGetVersionNumberResponseActionParameters
    {
        /// <summary>
        /// Empty until set.
        /// </summary>
        [XmlElement("version_number")]
        public string version_number = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
