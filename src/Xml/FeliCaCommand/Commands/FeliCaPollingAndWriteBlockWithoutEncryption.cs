/*
 * Describes the request and response XML for polling_and_write_block_without_encryption. The
 * request holds eight parameters, all stored as strings. The response repeats those eight fields
 * and adds card_idm, card_pmm, status_flag and error_code, so a reply can be matched to its
 * request. Every field starts as an empty string, except error_code ("0,0,0") and status ("true").
 * Converting the text to bytes or numbers is left to the code that uses these types.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaPollingAndWriteBlockWithoutEncryptionRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "polling_and_write_block_without_encryption";

        [XmlElement("parameters")]
        public FeliCaPollingAndWriteBlockWithoutEncryptionRequestActionParameters parameters = new FeliCaPollingAndWriteBlockWithoutEncryptionRequestActionParameters();
    }

    /// <summary>
    /// Counts, lists and block data all stay as raw text here, so a mismatch such as
    /// number_of_blocks not matching block_list is not caught by this type.
    /// </summary>
    public class FeliCaPollingAndWriteBlockWithoutEncryptionRequestActionParameters
    {
        [XmlElement("system_code")]
        public String system_code = "";
        [XmlElement("time_slot")]
        public String time_slot = "";
        [XmlElement("check_card_idm")]
        public String check_card_idm = "";
        [XmlElement("number_of_services")]
        public String number_of_services = "";
        [XmlElement("service_code_list")]
        public String service_code_list = "";
        [XmlElement("number_of_blocks")]
        public String number_of_blocks = "";
        [XmlElement("block_list")]
        public String block_list = "";
        [XmlElement("block_data")]
        public String block_data = "";
    }

    [XmlRoot("action")]
    public class FeliCaPollingAndWriteBlockWithoutEncryptionResponseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "polling_and_write_block_without_encryption";
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public FeliCaPollingAndWriteBlockWithoutEncryptionResponseParameters responses = new FeliCaPollingAndWriteBlockWithoutEncryptionResponseParameters();
    }

    /// <summary>
    /// The first eight elements repeat the request's parameters in the same order; the last four
    /// carry results.
    /// </summary>
    public class FeliCaPollingAndWriteBlockWithoutEncryptionResponseParameters
    {
        [XmlElement("system_code")]
        public String system_code = "";
        [XmlElement("time_slot")]
        public String time_slot = "";
        [XmlElement("check_card_idm")]
        public String check_card_idm = "";
        [XmlElement("number_of_services")]
        public String number_of_services = "";
        [XmlElement("service_code_list")]
        public String service_code_list = "";
        [XmlElement("number_of_blocks")]
        public String number_of_blocks = "";
        [XmlElement("block_list")]
        public String block_list = "";
        [XmlElement("block_data")]
        public String block_data = "";
        [XmlElement("card_idm")]
        public String card_idm = "";
        [XmlElement("card_pmm")]
        public String card_pmm = "";
        /// <summary>
        /// status_flag is a plain string like the other fields, so no format is enforced when it is
        /// serialized.
        /// </summary>
        [XmlElement("status_flag")]
        public String status_flag = "";
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
}
