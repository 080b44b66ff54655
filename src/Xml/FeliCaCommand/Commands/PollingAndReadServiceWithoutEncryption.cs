/*
 * Declares the XML request and response shapes for polling_and_read_service_without_encryption.
 * Every value is carried as text (hex or numeric strings), with no conversion here. The response
 * repeats the request's parameters and adds the card's IDm and PMm, the status flags, the block
 * count and the block data.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*<action function_name="polling_and_read_service_without_encryption">
        <parameters>
	        <system_code>FFFF</system_code>
	        <time_slot>01</time_slot>
	        <check_card_idm></check_card_idm>
	        <number_of_services>01</number_of_services>
	        <service_code_list>15BC</service_code_list>
	        <number_of_blocks>01</number_of_blocks>
	        <block_list>000A</block_list>
        </parameters>
    </action>*/
    [XmlRoot("action")]
    public class FeliCaPollingAndReadServiceWithoutEncryptionRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_read_service_without_encryption";
        [XmlElement("parameters")]
        public FeliCaPollingAndReadServiceWithoutEncryptionRequestActionParameters parameters = new FeliCaPollingAndReadServiceWithoutEncryptionRequestActionParameters();
    }

    /// <summary>
    /// Every field starts as an empty string rather than null, so XmlSerializer always writes the
    /// element, empty if unset.
    /// </summary>
    public class FeliCaPollingAndReadServiceWithoutEncryptionRequestActionParameters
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
    }

    /*<action function_name="polling_and_read_service_without_encryption" status="true">
        <responses>
	        <system_code>FFFF</system_code>
	        <time_slot>01</time_slot>
	        <check_card_idm></check_card_idm>
	        <number_of_services>01</number_of_services>
	        <service_code_list>15bc</service_code_list>
	        <number_of_blocks>01</number_of_blocks>
	        <block_list>000a</block_list>
	        <card_idm>02fe935ab43de7dc</card_idm>
	        <card_pmm>0101043114090200</card_pmm>	
	        <status_flag>ff,a1</status_flag>
	        <result_number_of_blocks>01</result_number_of_blocks>	
	        <block_data>180b075c3e0104ff3b00ed00485a030b4f50454e49434100000100000000000000000000000000000000000012176bd8</block_data>	
	        <error_code>0,0,0</error_code>
        </responses>
    </action>*/
    [XmlRoot("action")]
    public class FeliCaPollingAndReadServiceWithoutEncryptionResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "polling_and_read_service_without_encryption";
        /// <summary>
        /// Defaults to "true"; a handler sets "false" itself when the card call fails.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaPollingAndReadServiceWithoutEncryptionResponseParameters responses = new FeliCaPollingAndReadServiceWithoutEncryptionResponseParameters();
    }

    /// <summary>
    /// The first seven fields mirror the request parameters so that a reply can be matched to its
    /// request.
    /// </summary>
    public class FeliCaPollingAndReadServiceWithoutEncryptionResponseParameters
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
        [XmlElement("card_idm")]
        public string card_idm = "";
        [XmlElement("card_pmm")]
        public string card_pmm = "";
        [XmlElement("status_flag")]
        public string status_flag = "";
        /// <summary>
        /// block_data is one continuous hex string for all returned blocks, as in the sample.
        /// </summary>
        [XmlElement("result_number_of_blocks")]
        public string result_number_of_blocks = "";
        [XmlElement("block_data")]
        public string block_data = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
