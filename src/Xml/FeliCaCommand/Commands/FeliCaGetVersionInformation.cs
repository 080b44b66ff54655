/*
 * Defines the request and response XML for get_version_information, both rooted at "action" with a
 * function_name attribute. The request's parameters element is empty. The response adds a status
 * string and a responses element holding version_information and error_code. Their defaults are an
 * empty string and "0,0,0", and they stay that way unless the code filling the response assigns
 * them.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetVersionInformationRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "get_version_information";

        [XmlElement("parameters")]
        public FeliCaGetVersionInformationRequestActionParameters parameters = new FeliCaGetVersionInformationRequestActionParameters();
    }

    /// <summary>
    /// No fields, so the parameters element is always written empty.
    /// </summary>
    public class FeliCaGetVersionInformationRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaGetVersionInformationReponseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "get_version_information";
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public FeliCaGetVersionInformationResponseActionParameters responses = new FeliCaGetVersionInformationResponseActionParameters();
    }

    public class FeliCaGetVersionInformationResponseActionParameters
    {
        /// <summary>
        /// An empty default still serializes as an empty version_information element rather than
        /// being left out.
        /// </summary>
        [XmlElement("version_information")]
        public String version_information = "";
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
}
