/*
 * XmlSerializer contracts for get_last_error_types. The request holds only an empty <parameters>
 * element. The response carries felica_error_type, rw_error_type and error_code inside
 * <responses>, with function_name and status as attributes of <action>.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    // 要求
    [XmlRoot("action")]
    public class FeliCaGetLastErrorTypesRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_last_error_types";

        [XmlElement("parameters")]
        public FeliCaGetLastErrorTypesRequestParameters parameters = new FeliCaGetLastErrorTypesRequestParameters();
    }

    public class FeliCaGetLastErrorTypesRequestParameters
    {
    }

    // 応答
    [XmlRoot("action")]
    public class FeliCaGetLastErrorTypesResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_last_error_types";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaGetLastErrorTypesResponseActionParameters responses = new FeliCaGetLastErrorTypesResponseActionParameters();
    }

    /// <summary>
    /// The handler leaves some fields at their defaults: on failure, the two type elements
    /// serialize as empty elements, and on success, error_code stays "0,0,0".
    /// </summary>
    public class FeliCaGetLastErrorTypesResponseActionParameters
    {
        [XmlElement("felica_error_type")]
        public string felica_error_type = "";

        [XmlElement("rw_error_type")]
        public string rw_error_type = "";

        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
