/*
 * Declares the XML shapes for rw_request_response. The request names a card by IDm, and the
 * response echoes it together with a mode value and an error code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*
     <action function_name="rw_request_response">
		<parameters>
			<idm>02FE935AB43DE7DC</idm>
		</parameters>
	</action>
	*/
    [XmlRoot("action")]
    public class RwRequestResponseRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_request_response";
        [XmlElement("parameters")]
        public RwRequestResponseRequestActionParameters parameters = new RwRequestResponseRequestActionParameters();
    }

    public class RwRequestResponseRequestActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";
    }

    /*
    <action function_name="rw_request_response" status="true">
        <responses>
          <idm>02FE935AB43DE7DC</idm>
          <mode>03</mode>
          <error_code>0,0,0</error_code>
        </responses>
    </action>
	*/
    [XmlRoot("action")]
    public class RwRequestResponseResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_request_response";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwRequestResponseResponseActionParameters responses = new RwRequestResponseResponseActionParameters();
    }

    public class RwRequestResponseResponseActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";
        /// <summary>
        /// Kept as text, so a value such as "03" keeps its leading zero.
        /// </summary>
        [XmlElement("mode")]
        public string mode = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
