/*
 * XML shapes for the open_reader_writer_auto action: an empty request parameter type and a
 * response that defaults to status "true" and error_code "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    public class FeliCaOpenReaderWriterAutoRequestActionParameters { }

    [XmlRoot("action")]
    public class FeliCaOpenReaderWriterAutoResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "open_reader_writer_auto";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public FeliCaOpenReaderWriterAutoResponseParameters responses = new FeliCaOpenReaderWriterAutoResponseParameters();
    }

    public class FeliCaOpenReaderWriterAutoResponseParameters
    {
        /// <summary>
        /// Three comma-separated codes; the default "0,0,0" stays unless a handler overwrites it.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
