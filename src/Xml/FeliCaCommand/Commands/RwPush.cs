/*
 * Request and response for rw_push, grouped in one region. The request sends idm, send_data_length
 * and send_data, and the response repeats all three with an error_code. Fields use System.String,
 * which is the same type as string, so serialization matches the other action files.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    #region rw_push

    [XmlRoot("action")]
    public class RwPushRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "rw_push";

        [XmlElement("parameters")]
        public RwPushRequestActionParameters parameters = new RwPushRequestActionParameters();
    }

    public class RwPushRequestActionParameters
    {
        [XmlElement("idm")]
        public String idm = "";
        /// <summary>
        /// Length and data are separate strings, and no link between them is enforced here.
        /// </summary>
        [XmlElement("send_data_length")]
        public String send_data_length = "";
        [XmlElement("send_data")]
        public String send_data = "";
    }

    [XmlRoot("action")]
    public class RwPushResponseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "rw_push";
        /// <summary>
        /// Written as an attribute of the action element; it stays "true" until changed.
        /// </summary>
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public RwPushResponseActionParameters responses = new RwPushResponseActionParameters();
    }

    public class RwPushResponseActionParameters
    {
        [XmlElement("idm")]
        public String idm = "";
        [XmlElement("send_data_length")]
        public String send_data_length = "";
        [XmlElement("send_data")]
        public String send_data = "";
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
    #endregion
}
