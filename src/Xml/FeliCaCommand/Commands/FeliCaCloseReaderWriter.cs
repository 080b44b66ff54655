/*
 * Defines the XML shapes of the close_reader_writer request and response. Both types use the root
 * element "action" and carry function_name as an attribute. The response adds a status attribute
 * that defaults to "true" and a responses element whose error_code defaults to "0,0,0".
 * CloseReaderWriter.ExecuteCommand overwrites these defaults when the call fails.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    #region close_reader_writer

    [XmlRoot("action")]
    public class FeliCaCloseReaderWriterRequestAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "close_reader_writer";

        [XmlElement("parameters")]
        public FeliCaCloseReaderWriterRequestActionParameters parameters = new FeliCaCloseReaderWriterRequestActionParameters();
    }

    /// <summary>
    /// The request carries no parameters, yet the non-null field still serializes as an empty
    /// parameters element.
    /// </summary>
    public class FeliCaCloseReaderWriterRequestActionParameters
    {
    }

    [XmlRoot("action")]
    public class FeliCaCloseReaderWriterResponseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "close_reader_writer";
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public FeliCaCloseReaderWriterResponseParameters responses = new FeliCaCloseReaderWriterResponseParameters();
    }

    public class FeliCaCloseReaderWriterResponseParameters
    {
        /// <summary>
        /// A successful close sends this default unchanged, since only the failure path assigns
        /// error_code.
        /// </summary>
        [XmlElement("error_code")]
        public String error_code = "0,0,0";
    }
    #endregion
}
