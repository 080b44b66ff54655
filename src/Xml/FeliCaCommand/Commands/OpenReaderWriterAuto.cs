/*
 * Declares the XML request shape for open_reader_writer_auto: an <action> root with a
 * function_name attribute and a nested parameters element.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="open_reader_writer_auto">
        <parameters>
          <company_code></company_code>
        </parameters>
    </action>
    */
    [XmlRoot("action")]
    public class FeliCaOpenReaderWriterAutoRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "open_reader_writer_auto";
        [XmlElement("parameters")]
        public FeliCaOpenReaderWriterAutoRequestActionParameters parameters = new FeliCaOpenReaderWriterAutoRequestActionParameters();
    }
}
