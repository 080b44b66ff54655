/*
 * XmlSerializer contracts for the clear_error_types_list command. The request is an <action> with
 * an empty <parameters> element. The response is an <action> whose status attribute defaults to
 * "true" and whose <responses> element carries error_code, defaulting to "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    // 要求
    [XmlRoot("action")]
    public class FeliCaClearErrorTypesListRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "clear_error_types_list";

        [XmlElement("parameters")]
        public FeliCaClearErrorTypesListRequestParameters parameters = new FeliCaClearErrorTypesListRequestParameters();
    }

    public class FeliCaClearErrorTypesListRequestParameters
    {
    }

    // 応答
    [XmlRoot("action")]
    public class FeliCaClearErrorTypesListResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "clear_error_types_list";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaClearErrorTypesListResponseActionParameters responses = new FeliCaClearErrorTypesListResponseActionParameters();
    }

    public class FeliCaClearErrorTypesListResponseActionParameters
    {
        /// <summary>
        /// Uses the same three-field, comma-separated shape as the error_code built by the
        /// get_last_error_types handler.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
