/*
 * Defines the XML contract for get_version_number. The request is an "action" root with an empty
 * parameters element. The response adds a status attribute, default "true", and a responses
 * element carrying version_number and error_code. Status and version are text, not numbers or
 * booleans, so any consumer must parse them itself.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetVersionNumberRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "get_version_number";

        [XmlElement("parameters")]
        public FeliCaGetVersionNumberRequestActionParameters parameters = new FeliCaGetVersionNumberRequestActionParameters();
    }

    public class FeliCaGetVersionNumberRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaGetVersionNumberResonseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "get_version_number";
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public FeliCaGetVersionNumberResponseActionParameters responses = new FeliCaGetVersionNumberResponseActionParameters();
    }

    public class FeliCaGetVersionNumberResponseActionParameters
    {
        /// <summary>
        /// Defaults to an empty string until the response is filled.
        /// </summary>
        [XmlElement("version_number")]
        public String version_number = "";
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
}
