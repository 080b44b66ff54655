/*
 * Response to reader_writer_is_alive: an action element with function_name and a status attribute
 * that starts as "true". Its responses child holds alive_flag, which stays empty until set, and an
 * error_code defaulting to three zeros.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaReaderWriterIsAliveResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "reader_writer_is_alive";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaReaderWriterIsAliveResponseActionParameters responses = new FeliCaReaderWriterIsAliveResponseActionParameters();
    }

    public class FeliCaReaderWriterIsAliveResponseActionParameters
    {
        [XmlElement("alive_flag")]
        public string alive_flag = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
