/*
 * Request and response action shapes for the dumb command, which carries a card command packet
 * with a timeout and a retry count. Every value is a string, so numbers and hex travel as text and
 * parsing is left to the command code. The response echoes the request fields and adds the card
 * response packet and its length. Status defaults to "true" and `error_code` to "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaDumbRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "dumb";
        [XmlElement("parameters")]
        public FeliCaDumbRequestActionParameters parameters = new FeliCaDumbRequestActionParameters();
    }

    /// <summary>
    /// These fields serialize as children of the parameters element; an unset field is written as
    /// an empty element.
    /// </summary>
    public class FeliCaDumbRequestActionParameters
    {
        [XmlElement("time_out")]
        public string time_out = "";
        [XmlElement("retry_count")]
        public string retry_count = "";
        [XmlElement("card_command_packet_data")]
        public string card_command_packet_data = "";
        [XmlElement("card_command_packet_length")]
        public string card_command_packet_length = "";
    }

    [XmlRoot("action")]
    public class FeliCaDumbResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "dumb";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaDumbResponseParameters responses = new FeliCaDumbResponseParameters();
    }

    public class FeliCaDumbResponseParameters
    {
        [XmlElement("time_out")]
        public string time_out = "";
        [XmlElement("retry_count")]
        public string retry_count = "";
        [XmlElement("card_command_packet_data")]
        public string card_command_packet_data = "";
        [XmlElement("card_command_packet_length")]
        public string card_command_packet_length = "";
        /// <summary>
        /// The response packet and its length are added alongside the echoed request values.
        /// </summary>
        [XmlElement("card_response_packet_data")]
        public string card_response_packet_data = "";
        [XmlElement("card_response_packet_length")]
        public string card_response_packet_length = "";
        /// <summary>
        /// Three comma-separated numbers, matching the handlers' "felicaError,rwError,0" format.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
