/*
 * Declares the XML shapes for rw_get_container_issue_information. The request carries a card IDm,
 * and the response echoes that IDm with the container issue information and an error code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*
    <?xml version="1.0" encoding="shift-jis"?>
    <action function_name="rw_get_container_issue_information">
        <parameters>
          <idm>02FE935AB43DE7DC</idm>
        </parameters>
    </action>
    */
    [XmlRoot("action")]
    public class RwGetContainerIssueInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_container_issue_information";
        [XmlElement("parameters")]
        public RwGetContainerIssueInformationRequestActionParameters parameters = new RwGetContainerIssueInformationRequestActionParameters();
    }

    public class RwGetContainerIssueInformationRequestActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";
    }

    /*
    <action function_name="rw_get_container_issue_information" status="true">
        <responses>
          <idm>02FE935AB43DE7DC</idm>
          <container_issue_informaion>0000000000001111</container_issue_informaion>
          <error_code>0,0,0</error_code>
        </responses>
    </action>
    */
    [XmlRoot("action")]
    public class RwGetContainerIssueInformationResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_container_issue_information";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwGetContainerIssueInformationResponseActionParameters responses = new RwGetContainerIssueInformationResponseActionParameters();
    }

    public class RwGetContainerIssueInformationResponseActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";
        /// <summary>
        /// The element name is spelled exactly as written here; it must stay identical to the name
        /// the client sends and reads.
        /// </summary>
        [XmlElement("container_issue_informaion")]
        public string container_issue_informaion = "";
        /// <summary>
        /// Defaults to "0,0,0" so that a successful reply always carries a complete error code.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
