/*
 * Maps rw_read_block_without_encryption. The request addresses a card by idm and lists the
 * services and blocks to read, sending each count beside its list. The response echoes the five
 * request values and adds status_flag, result_number_of_blocks and the read block_data, with
 * error_code last.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class RwReadBlockWithoutEncryptionRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_read_block_without_encryption";
        [XmlElement("parameters")]
        public RwReadBlockWithoutEncryptionRequestActionParameters parameters = new RwReadBlockWithoutEncryptionRequestActionParameters();
    }

    public class RwReadBlockWithoutEncryptionRequestActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";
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
    public class RwReadBlockWithoutEncryptionResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_read_block_without_encryption";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwReadBlockWithoutEncryptionResponseActionParameters responses = new RwReadBlockWithoutEncryptionResponseActionParameters();
    }

    public class RwReadBlockWithoutEncryptionResponseActionParameters
    {
        [XmlElement("idm")]
        public string idm = "";
        [XmlElement("number_of_services")]
        public string number_of_services = "";
        [XmlElement("service_code_list")]
        public string service_code_list = "";
        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";
        [XmlElement("block_list")]
        public string block_list = "";
        /// <summary>
        /// Starts empty and is written as an empty element when not set.
        /// </summary>
        [XmlElement("status_flag")]
        public string status_flag = "";
        /// <summary>
        /// Kept separate from number_of_blocks, so the response can report a block count that
        /// differs from the count requested; both stay text.
        /// </summary>
        [XmlElement("result_number_of_blocks")]
        public string result_number_of_blocks = "";
        [XmlElement("block_data")]
        public string block_data = "";
        /// <summary>
        /// Three zero parts by default, the same form the error builder fills.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
