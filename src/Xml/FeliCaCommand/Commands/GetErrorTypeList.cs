/*
 * Declares the XML shapes XmlSerializer uses for get_error_type_list. The request is an <action>
 * element with an empty parameters element. The response adds a status attribute, a count of error
 * types, one element per error type and a three-part error code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="get_error_type_list">
    </action>
    */
    [XmlRoot("action")]
    public class FeliCaGetErrorTypeListRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_error_type_list";
        [XmlElement("parameters")]
        public FeliCaGetErrorTypeListRequestParameters parameters = new FeliCaGetErrorTypeListRequestParameters();
    }

    public class FeliCaGetErrorTypeListRequestParameters
    {
    }

    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="get_error_type_list" status="true">
        <responses>
          <number_of_felica_error_types>3</number_of_felica_error_types><felica_error_type>01,Reader/Writer Module Error</felica_error_type>
          <felica_error_type>02,FeliCa Error</felica_error_type>
          <felica_error_type>03,System cord is not exist.</felica_error_type>
          <error_code>0,0,0</error_code>
        </responses>
    </action>
    */
    [XmlRoot("action")]
    public class FeliCaGetErrorTypeListResonseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_error_type_list";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaGetErrorTypeListResponseActionParameters responses = new FeliCaGetErrorTypeListResponseActionParameters();
    }

    public class FeliCaGetErrorTypeListResponseActionParameters
    {
        [XmlElement("number_of_felica_error_types")]
        public string number_of_felica_error_types = "";
        /// <summary>
        /// XmlElement on an array writes each item as its own sibling felica_error_type element,
        /// with no wrapper element, as in the sample above.
        /// </summary>
        [XmlElement("felica_error_type")]
        public string[] felica_error_type = new string[0];
        /// <summary>
        /// Defaults to "0,0,0", the same three-field layout that failing commands fill with the
        /// FeliCa and reader/writer error values.
        /// </summary>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
