/*
 * Request type for reader_writer_is_alive. Its parameters class has no members, so serialization
 * writes an empty parameters element beneath an action element that holds only function_name.
 */
namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class FeliCaReaderWriterIsAliveRequestAction {

        [XmlAttribute("function_name")]
        public string function_name = "reader_writer_is_alive";

        [XmlElement("parameters")]
        public FeliCaReaderWriterIsAliveRequestActionParameters parameters = new FeliCaReaderWriterIsAliveRequestActionParameters();
    }

    public class FeliCaReaderWriterIsAliveRequestActionParameters
    {}
}
