/*
 * Declares the XML shapes for set_check_idm_flag. The request carries the flag as text, and the
 * response echoes the flag with an error code.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="set_check_idm_flag">
        <parameters>
          <check_idm_flag>00</check_idm_flag>
        </parameters>
    </action>
    */
    [XmlRoot("action")]
    public class FeliCaSetCheckIDmFlagRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "set_check_idm_flag";
        [XmlElement("parameters")]
        public FeliCaSetCheckIDmFlagRequestActionParameters parameters = new FeliCaSetCheckIDmFlagRequestActionParameters();
    }

    public class FeliCaSetCheckIDmFlagRequestActionParameters
    {
        [XmlElement("check_idm_flag")]
        public string check_idm_flag = "";
    }

    /*<?xml version="1.0" encoding="shift-jis"?>
    <action function_name="set_check_idm_flag" status="true">
        <responses>
          <check_idm_flag>00</check_idm_flag>
          <error_code>0,0,0</error_code>
        </responses>
    </action>
    */
    [XmlRoot("action")]
    public class FeliCaSetCheckIDmFlagResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "set_check_idm_flag";
        [XmlAttribute("status")]
        public string status = "true";
        [XmlElement("responses")]
        public FeliCaSetCheckIDmFlagResponseParameters responses = new FeliCaSetCheckIDmFlagResponseParameters();
    }

    public class FeliCaSetCheckIDmFlagResponseParameters
    {
        /// <summary>
        /// Echoes the value that was sent, for example "00", so the caller can confirm which
        /// setting was applied.
        /// </summary>
        [XmlElement("check_idm_flag")]
        public string check_idm_flag = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}
