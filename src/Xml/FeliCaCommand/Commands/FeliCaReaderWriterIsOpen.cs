/*
 * Request and response pair for reader_writer_is_open. The request carries no parameters, and the
 * response reports open_flag with an error_code under a status that starts as "true".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaReaderWriterIsOpenRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "reader_writer_is_open";
        [XmlElement("parameters")]
        public FeliCaReaderWriterIsOpenRequestActionParameters parameters = new FeliCaReaderWriterIsOpenRequestActionParameters();
    }

    /// <summary>
    /// Has no members, yet a parameters element is still written because the field holding it is
    /// set at construction.
    /// </summary>
    public class FeliCaReaderWriterIsOpenRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaReaderWriterIsOpenResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "reader_writer_is_open";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaReaderWriterIsOpenResponseActionParameters responses = new FeliCaReaderWriterIsOpenResponseActionParameters();
    }

    public class FeliCaReaderWriterIsOpenResponseActionParameters
    {
        /// <summary>
        /// Starts empty, so an unset flag serializes as an empty element rather than being omitted.
        /// </summary>
        [XmlElement("open_flag")]
        public string open_flag = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
