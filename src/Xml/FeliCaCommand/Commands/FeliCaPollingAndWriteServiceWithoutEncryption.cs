/*
 * Maps polling_and_write_service_without_encryption to XML in the same request/response shape as
 * the other action types. The request's parameters carry the target system code, time slot, card
 * check value, service and block lists, and the block data to write. The response echoes all eight
 * request values and then adds card_idm, card_pmm, status_flag and error_code, so field names line
 * up one for one between the two parameter classes.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaPollingAndWriteServiceWithoutEncryptionRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_write_service_without_encryption";
        /// <summary>
        /// parameters is created with the action, so a new request always serializes a parameters
        /// element, even when no value was set.
        /// </summary>
        [XmlElement("parameters")]
        public FeliCaPollingAndWriteServiceWithoutEncryptionRequestActionParameters parameters = new FeliCaPollingAndWriteServiceWithoutEncryptionRequestActionParameters();
    }

    public class FeliCaPollingAndWriteServiceWithoutEncryptionRequestActionParameters
    {
        [XmlElement("system_code")]
        public string system_code = "";
        [XmlElement("time_slot")]
        public string time_slot = "";
        [XmlElement("check_card_idm")]
        public string check_card_idm = "";
        /// <summary>
        /// Counts stay strings apart from their lists, and no parsing or cross-checking happens in
        /// this type.
        /// </summary>
        [XmlElement("number_of_services")]
        public string number_of_services = "";
        [XmlElement("service_code_list")]
        public string service_code_list = "";
        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";
        [XmlElement("block_list")]
        public string block_list = "";
        [XmlElement("block_data")]
        public string block_data = "";
    }

    [XmlRoot("action")]
    public class FeliCaPollingAndWriteServiceWithoutEncryptionResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_write_service_without_encryption";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaPollingAndWriteServiceWithoutEncryptionResponseParameters responses = new FeliCaPollingAndWriteServiceWithoutEncryptionResponseParameters();
    }

    public class FeliCaPollingAndWriteServiceWithoutEncryptionResponseParameters
    {
        [XmlElement("system_code")]
        public string system_code = "";
        [XmlElement("time_slot")]
        public string time_slot = "";
        [XmlElement("check_card_idm")]
        public string check_card_idm = "";
        [XmlElement("number_of_services")]
        public string number_of_services = "";
        [XmlElement("service_code_list")]
        public string service_code_list = "";
        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";
        [XmlElement("block_list")]
        public string block_list = "";
        [XmlElement("block_data")]
        public string block_data = "";
        [XmlElement("card_idm")]
        public string card_idm = "";
        [XmlElement("card_pmm")]
        public string card_pmm = "";
        [XmlElement("status_flag")]
        public string status_flag = "";
        /// <summary>
        /// Defaults to three comma-separated zeros, the same three-part form GetFeliCaProxyErrorXml
        /// builds with the code in the last part.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
