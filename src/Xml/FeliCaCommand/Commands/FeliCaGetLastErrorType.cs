/*
 * Request and response shapes for get_last_error_type. The request's parameters element is empty;
 * the response returns `error_type` as text, with status "true" and `error_code` "0,0,0" as
 * defaults.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetLastErrorTypeRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_last_error_type";
        [XmlElement("parameters")]
        public FeliCaGetLastErrorTypeRequestActionParameters parameters = new FeliCaGetLastErrorTypeRequestActionParameters();
    }

    /// <summary>
    /// Having no fields, this class serializes as an empty parameters element.
    /// </summary>
    public class FeliCaGetLastErrorTypeRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaGetLastErrorTypeResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_last_error_type";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetLastErrorTypeResponseActionParameters responses = new FeliCaGetLastErrorTypeResponseActionParameters();
    }

    public class FeliCaGetLastErrorTypeResponseActionParameters
    {
        [XmlElement("error_type")]
        public string error_type = "";
        /// <summary>
        /// Unchanged defaults mean success, so a handler must overwrite this value on failure.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
