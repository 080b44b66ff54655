/*
 * Request and response shapes for the clear_error_type_list action, both rooted at an action
 * element with function_name as an attribute. The request sends an empty parameters element. The
 * response adds a status attribute and a responses element holding error_code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRootAttribute("action")]
    public class FeliCaClearErrorTypeListRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "clear_error_type_list";

        [XmlElement("parameters")]
        public FeliCaClearErrorTypeListRequestParameters parameters = new FeliCaClearErrorTypeListRequestParameters();
    }

    public class FeliCaClearErrorTypeListRequestParameters
    {
    }

    [XmlRootAttribute("action")]
    public class FeliCaClearErrorTypeListResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "clear_error_type_list";

        /// <summary>
        /// status is a string, not a bool, so it serializes as the literal text "true" unless
        /// reassigned.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaClearErrorTypeListResponseActionParameters responses = new FeliCaClearErrorTypeListResponseActionParameters();
    }

    public class FeliCaClearErrorTypeListResponseActionParameters
    {
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
