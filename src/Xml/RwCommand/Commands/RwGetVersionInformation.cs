/*
 * Request and response for rw_get_version_information, in the RwCommand namespace. The request
 * carries an empty parameters element, and the response returns version_information with an
 * error_code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.RwCommand.Commands
{
    // rw_get_vesion_information関連
    // 要求
    [XmlRoot("action")]
    public class RwGetVersionInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_version_information";

        [XmlElement("parameters")]
        public RwGetVersionInformationRequestActionParameters parameters = new RwGetVersionInformationRequestActionParameters();
    }

    /// <summary>
    /// Has no members, so the request's parameters element is written empty.
    /// </summary>
    public class RwGetVersionInformationRequestActionParameters
    {
    }

    // 応答
    [XmlRoot("action")]
    public class RwGetVersionInformationReponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_version_information";

        /// <summary>
        /// Attribute of the action element; it stays "true" until overwritten.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public RwGetVersionInformationResponseActionParameters responses = new RwGetVersionInformationResponseActionParameters();
    }

    public class RwGetVersionInformationResponseActionParameters
    {
        /// <summary>
        /// Starts empty, so an unset value still writes an empty version_information element.
        /// </summary>
        [XmlElement("version_information")]
        public string version_information = "";

        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
