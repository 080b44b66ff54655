/*
 * XML shapes for get_error_types_list: a request with an empty parameters element, and a response
 * carrying counts and lists of FeliCa and reader/writer error types.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetErrorTypesListRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_error_types_list";

        [XmlElement("parameters")]
        public FeliCaGetErrorTypesListRequestParameters parameters = new FeliCaGetErrorTypesListRequestParameters();
    }

    public class FeliCaGetErrorTypesListRequestParameters { }

    [XmlRoot("action")]
    public class FeliCaGetErrorTypesListResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_error_types_list";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaGetErrorTypesListResponseActionParameters responses = new FeliCaGetErrorTypesListResponseActionParameters();
    }

    public class FeliCaGetErrorTypesListResponseActionParameters
    {
        /// <summary>
        /// The count is a separate string that nothing here derives from the array below.
        /// </summary>
        [XmlElement("number_of_felica_error_types")]
        public string number_of_felica_error_types = "";

        /// <summary>
        /// XmlElement on an array writes each entry as its own repeated felica_error_type element
        /// with no wrapper element; an empty array writes none.
        /// </summary>
        [XmlElement("felica_error_type")]
        public string[] felica_error_type = new string[0];

        [XmlElement("number_of_rw_error_types")]
        public string number_of_rw_error_types = "";

        /// <summary>
        /// Serialized the same way as felica_error_type.
        /// </summary>
        [XmlElement("rw_error_type")]
        public string[] rw_error_type = new string[0];

        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }

}
