/*
 * Maps rw_write_block_without_encryption. The request names the card by idm and gives service and
 * block lists with their counts, plus the block_data to write. The response echoes all six request
 * values and adds status_flag and error_code, so unlike the read response it returns no block
 * count or data of its own.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class RwWriteBlockWithoutEncryptionRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_write_block_without_encryption";
        [XmlElement("parameters")]
        public RwWriteBlockWithoutEncryptionRequestActionParameters parameters = new RwWriteBlockWithoutEncryptionRequestActionParameters();
    }

    public class RwWriteBlockWithoutEncryptionRequestActionParameters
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
        /// Block data travels as one string, and its link to number_of_blocks and block_list is not
        /// checked in this type.
        /// </summary>
        [XmlElement("block_data")]
        public string block_data = "";
    }

    [XmlRoot("action")]
    public class RwWriteBlockWithoutEncryptionResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_write_block_without_encryption";
        /// <summary>
        /// Attribute of the action element; it stays "true" unless overwritten.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwWriteBlockWithoutEncryptionResponseActionParameters responses = new RwWriteBlockWithoutEncryptionResponseActionParameters();
    }

    public class RwWriteBlockWithoutEncryptionResponseActionParameters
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
        [XmlElement("block_data")]
        public string block_data = "";
        /// <summary>
        /// Empty until set, so a response built without it writes an empty status_flag element.
        /// </summary>
        [XmlElement("status_flag")]
        public string status_flag = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
