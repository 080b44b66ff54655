using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetCopyrightInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_copyright_information";
        [XmlElement("parameters")]
        public FeliCaGetCopyrightInformationRequestActionParameters parameters = new FeliCaGetCopyrightInformationRequestActionParameters();
    }

    /// <summary>
    /// Having no fields, this class serializes as an empty parameters element.
    /// </summary>
    public class FeliCaGetCopyrightInformationRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaGetCopyrightInformationResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_copyright_information";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetCopyrightInformationResponseActionParameters responses = new FeliCaGetCopyrightInformationResponseActionParameters();
    }

    public class FeliCaGetCopyrightInformationResponseActionParameters
    {
        [XmlElement("copyright_information")]
        public string copyright_information = "";
        /// <summary>
        /// Unchanged defaults mean success, so a handler must overwrite this value on failure.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
