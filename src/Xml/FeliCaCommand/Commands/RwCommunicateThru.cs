/*
 * Maps rw_communicate_thru, which carries a raw card command packet with its length, plus a
 * receive timeout and a retry count. The response echoes those four request values and adds the
 * card response packet with its length and an error_code, so both packets appear in one reply.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class RwCommunicateThruRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_communicate_thru";
        [XmlElement("parameters")]
        public RwCommunicateThruRequestActionParameters parameters = new RwCommunicateThruRequestActionParameters();
    }

    public class RwCommunicateThruRequestActionParameters
    {
        [XmlElement("receive_timeout")]
        public string receive_timeout = "";
        [XmlElement("retry_count")]
        public string retry_count = "";
        /// <summary>
        /// Packet data and length are separate strings, and nothing in this type computes one from
        /// the other or checks that they agree.
        /// </summary>
        [XmlElement("card_command_packet_data")]
        public string card_command_packet_data = "";
        [XmlElement("card_command_packet_length")]
        public string card_command_packet_length = "";
    }

    [XmlRoot("action")]
    public class RwCommunicateThruResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_communicate_thru";
        /// <summary>
        /// Attribute on the action element; it stays "true" until overwritten.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public RwCommunicateThruResponseActionParameters responses = new RwCommunicateThruResponseActionParameters();
    }

    public class RwCommunicateThruResponseActionParameters
    {
        [XmlElement("receive_timeout")]
        public string receive_timeout = "";
        [XmlElement("retry_count")]
        public string retry_count = "";
        [XmlElement("card_command_packet_data")]
        public string card_command_packet_data = "";
        [XmlElement("card_command_packet_length")]
        public string card_command_packet_length = "";
        /// <summary>
        /// Stays empty unless set, so a reply without card data still carries an empty element
        /// beside the echoed command.
        /// </summary>
        [XmlElement("card_response_packet_data")]
        public string card_response_packet_data = "";
        [XmlElement("card_response_packet_length")]
        public string card_response_packet_length = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
