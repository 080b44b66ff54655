/*
 * XmlSerializer contracts for rw_activate2. The request passes idm, action_flag and send_data
 * under <parameters>. The response carries idm, action_flag, status and error_code under
 * <responses>.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    // rw_activate2 
    // 要求
    [XmlRoot("action")]
    public class RwActivate2Action
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_activate2";

        [XmlElement("parameters")]
        public RwActivate2ARequestActionParameters parameters = new RwActivate2ARequestActionParameters();
    }

    public class RwActivate2ARequestActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";

        [XmlElement("action_flag")]
        public string action_flag = "";

        /// <summary>
        /// Has no attribute but still serializes, as an element named send_data.
        /// </summary>
        public string send_data = "";
    }

    // 応答
    [XmlRoot("action")]
    public class RwActivate2ResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_activate2";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public RwActivate2ResponseActionParameters responses = new RwActivate2ResponseActionParameters();
    }

    public class RwActivate2ResponseActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";

        [XmlElement("action_flag")]
        public string action_flag = "";

        /// <summary>
        /// This status element sits inside &lt;responses&gt; and is separate from the status
        /// attribute on &lt;action&gt;, which defaults to "true".
        /// </summary>
        [XmlElement("status")]
        public string status = "";

        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }

}
