/*
 * XML shapes for the nfc_type3_tag_read action. The request carries the system code, time slot,
 * and service and block lists as plain strings. The response echoes them and adds card
 * identifiers, status flags, returned block data and a three-part error code, starting from
 * defaults that a handler overwrites.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.NFCType3Tag
{
    [XmlRoot("action")]
    public class NFCType3TagReadRequestAction
    {
        /// <summary>
        /// This default matches the name NFCType3TagCommand dispatches on for reads.
        /// </summary>
        [XmlAttribute("function_name")]
        public string function_name = "nfc_type3_tag_read";

        [XmlElement("parameters")]
        public NFCType3TagReadActionParameters parameters = new NFCType3TagReadActionParameters();
    }

    public class NFCType3TagReadActionParameters
    {
        /// <summary>
        /// Every parameter is text; an element missing from the request leaves its empty-string
        /// default.
        /// </summary>
        [XmlElement("system_code")]
        public string system_code = "";

        [XmlElement("time_slot")]
        public string time_slot = "";

        [XmlElement("number_of_services")]
        public string number_of_services = "";

        [XmlElement("service_code_list")]
        public string service_code_list = "";

        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";

        [XmlElement("block_list")]
        public string block_list = "";
    }

    [XmlRoot("action")]
    public class NFCType3TagReadResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "nfc_type3_tag_read";

        /// <summary>
        /// Starts as "true"; NFCType3TagCommand records an access error only when a reply's status
        /// reads exactly "false".
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public NFCType3TagReadResponseParameters responses = new NFCType3TagReadResponseParameters();
    }

    /// <summary>
    /// status_flag defaults to "0,0" and error_code to "0,0,0", so replies that never set them
    /// still carry two flag values and three error codes.
    /// </summary>
    public class NFCType3TagReadResponseParameters
    {
        // System Code
        [XmlElement("system_code")]
        public string system_code = "";

        // Time Slot
        [XmlElement("time_slot")]
        public string time_slot = "";

        // Number of Services
        [XmlElement("number_of_services")]
        public string number_of_services = "";

        // Service Code List
        [XmlElement("service_code_list")]
        public string service_code_list = "";

        // Number of Blocks
        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";

        // Block List
        [XmlElement("block_list")]
        public string block_list = "";

        // IDm
        [XmlElement("card_idm")]
        public string card_idm = "";

        // PMm
        [XmlElement("card_pmm")]
        public string card_pmm = "";

        // Status Flag
        [XmlElement("status_flag")]
        public string status_flag = "0,0";

        // Number of Response Blocks
        [XmlElement("result_number_of_blocks")]
        public string result_number_of_blocks = "";

        // Response Block
        [XmlElement("block_data")]
        public string block_data = "";

        // Block Data Size
        [XmlElement("actual_block_data_size")]
        public string actual_block_data_size = "";

        /// <summary>
        /// Holds the FeliCa, reader/writer and proxy codes, comma-separated in that order, as the
        /// other handlers format them.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
