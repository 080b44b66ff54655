/*
 * Request and response for rw_request_service inside one region. The request gives idm, a service
 * count and service_code_list. The response echoes them and adds result_number_of_services,
 * service_key_version_list and an error_code.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    #region rw_request_service

    [XmlRoot("action")]
    public class RwRequestServiceRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "rw_request_service";

        [XmlElement("parameters")]
        public RwRequestServiceRequestActionParameters parameters = new RwRequestServiceRequestActionParameters();
    }

    public class RwRequestServiceRequestActionParameters
    {
        [XmlElement("idm")]
        public String idm = "";
        [XmlElement("number_of_services")]
        public String number_of_services = "";
        [XmlElement("service_code_list")]
        public String service_code_list = "";
    }

    [XmlRoot("action")]
    public class RwRequestServiceResponseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "rw_request_service";
        /// <summary>
        /// Attribute on the action element, starting as "true".
        /// </summary>
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public RwRequestServiceResponseActionParameters responses = new RwRequestServiceResponseActionParameters();
    }

    public class RwRequestServiceResponseActionParameters
    {
        [XmlElement("idm")]
        public String idm = "";
        [XmlElement("number_of_services")]
        public String number_of_services = "";
        [XmlElement("service_code_list")]
        public String service_code_list = "";
        /// <summary>
        /// Held apart from the requested number_of_services, so the reply's count of key versions
        /// is reported on its own; both are plain text.
        /// </summary>
        [XmlElement("result_number_of_services")]
        public String result_number_of_services = "";
        [XmlElement("service_key_version_list")]
        public String service_key_version_list = "";
        /// <summary>
        /// Defaults to three comma-separated zero parts, the form GetFeliCaProxyErrorXml builds
        /// with a code in the last part.
        /// </summary>
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
    #endregion
}
