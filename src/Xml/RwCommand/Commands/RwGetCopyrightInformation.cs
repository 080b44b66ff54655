using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.RwCommand.Commands
{
    [XmlRoot("action")]
    public class RwGetCopyrightInformationRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "rw_get_copyright_information";

        [XmlElement("parameters")]
        public RwGetCopyrightInformationRequestActionParameters parameters = new RwGetCopyrightInformationRequestActionParameters();
    }

    /// <summary>
    /// Empty, yet parameters is still written because the field is non-null by default.
    /// </summary>
    public class RwGetCopyrightInformationRequestActionParameters
    {
    }

    /// <summary>
    /// A response missing status or error_code still deserializes as "true" and "0,0,0", because
    /// the field initializers run before elements are applied.
    /// </summary>
    [XmlRoot("action")]
    public class RwGetCopyrightInformationResonseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "rw_get_copyright_information";
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public RwGetCopyrightInformationResponseActionParameters responses = new RwGetCopyrightInformationResponseActionParameters();
    }

    public class RwGetCopyrightInformationResponseActionParameters
    {
        [XmlElement("copyright_information")]
        public String copyright_information = "";
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
}
