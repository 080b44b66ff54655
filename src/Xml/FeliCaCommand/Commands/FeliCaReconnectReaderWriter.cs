/*
 * Request and response for reconnect_reader_writer. Neither side carries data beyond
 * function_name, the response's status attribute and its single error_code element.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaReconnectReaderWriterRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "reconnect_reader_writer";
        [XmlElement("parameters")]
        public FeliCaReconnectReaderWriterRequestParameters parameters = new FeliCaReconnectReaderWriterRequestParameters();
    }

    /// <summary>
    /// With no members, the request still serializes an empty parameters child.
    /// </summary>
    public class FeliCaReconnectReaderWriterRequestParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaReconnectReaderWriterResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "reconnect_reader_writer";
        /// <summary>
        /// Stays "true" unless a caller overwrites it, since nothing else in this type changes it.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaReconnectReaderWriterResponseParameters responses = new FeliCaReconnectReaderWriterResponseParameters();
    }

    public class FeliCaReconnectReaderWriterResponseParameters
    {
        [XmlElement("error_code")]
        public string error_code = "0,0,0";  // エラー
    }
}
