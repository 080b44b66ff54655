/*
 * Defines the XML message shapes for auto polling: start and stop requests, their responses, and
 * auto_polling notifications for a card found, a card lost, or an error. Each class maps to an
 * action root element, and field initializers preset its function_name and status attributes. A
 * new object therefore already serializes as the intended message, and callers only fill the
 * variable fields.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    //<action function_name="start_auto_polling">
    [XmlRoot("action")]
    public class AutoPollingStartRequestAction
    {
        /// <summary>
        /// The initializer supplies the name for outgoing messages; when deserializing, a
        /// function_name attribute in the XML replaces it.
        /// </summary>
        [XmlAttribute("function_name")]
        public string function_name = "start_auto_polling";

        //    <parameters>
        [XmlElement("parameters")]
        public AutoPollingStartRequestParameters parameters = new AutoPollingStartRequestParameters();
    }

    /// <summary>
    /// A request with no system_code element keeps "FFFF" from the initializer.
    /// </summary>
    public class AutoPollingStartRequestParameters
    {
        //        <system_code>FFFF</system_code>
        [XmlElement("system_code")]
        public string system_code = "FFFF";
        //    </parameters>
    }

    //<action function_name="start_auto_polling" status="">
    [XmlRoot("action")]
    public class AutoPollingStartResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "start_auto_polling";

        /// <summary>
        /// Defaults to "true", so a failure response must overwrite it.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        //    <responses>
        [XmlElement("responses")]
        public AutoPollingStartResponseParameters responses = new AutoPollingStartResponseParameters();

    }

    /// <summary>
    /// error_code defaults to "0,0,0", matching the three comma-separated parts of the handlers'
    /// error format.
    /// </summary>
    public class AutoPollingStartResponseParameters
    {
        //      <system_code>システムコード</system_code>
        [XmlElement("system_code")]
        public string system_code = "";

        //      <error_code>エラーコード種別（始まりが0の場合　FeliCaライブラリ固有のエラー、始まりが1の場合　Pasoriのエラー）
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
        //    </responses>
    }

    //<action function_name="stop_auto_polling">
    [XmlRoot("action")]
    public class AutoPollingStopRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "stop_auto_polling";

        //    <parameters>
        [XmlElement("parameters")]
        public AutoPollingStopRequestParameters parameters = new AutoPollingStopRequestParameters();
    }

    /// <summary>
    /// Has no members, so the request serializes with an empty parameters element.
    /// </summary>
    public class AutoPollingStopRequestParameters
    {
    }

    //<action function_name="stop_auto_polling" status="">
    [XmlRoot("action")]
    public class AutoPollingStopResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "stop_auto_polling";

        /// <summary>
        /// Defaults to "true", like the start response.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        //    <responses>
        [XmlElement("responses")]
        public AutoPollingStopResponseParameters responses = new AutoPollingStopResponseParameters();

    }

    public class AutoPollingStopResponseParameters
    {
        //      <error_code>エラーコード種別（始まりが0の場合　FeliCaライブラリ固有のエラー、始まりが1の場合　Pasoriのエラー）
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
        //    </responses>
    }

    //<action function_name="auto_polling" status="">
    [XmlRoot("action")]
    public class AutoPollingFindResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "auto_polling";

        /// <summary>
        /// Preset to "find"; together with function_name auto_polling it marks a card-found
        /// notification.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "find";

        //    <responses>
        [XmlElement("responses")]
        public AutoPollingFindResponseParameters responses = new AutoPollingFindResponseParameters();

    }

    /// <summary>
    /// idm and pmm are strings that stay empty until filled.
    /// </summary>
    public class AutoPollingFindResponseParameters
    {
        //      <system_code>システムコード</system_code>
        [XmlElement("system_code")]
        public string system_code = "";

        //      <idm></idm>
        [XmlElement("idm")]
        public string idm = "";

        //      <pmm>[カードPMm = polling応答データ(010B) + カードのICコード(F011)</pmm>
        [XmlElement("pmm")]
        public string pmm = "";

        //      <error_code>エラーコード種別（始まりが0の場合　FeliCaライブラリ固有のエラー、始まりが1の場合　Pasoriのエラー）
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
        //    </responses>
    }
    //<action function_name="auto_polling" status="">
    [XmlRoot("action")]
    public class AutoPollingLostResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "auto_polling";

        /// <summary>
        /// Preset to "lost" for a card-lost notification.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "lost";

        //    <responses>
        [XmlElement("responses")]
        public AutoPollingLostResponseParameters responses = new AutoPollingLostResponseParameters();
        
    }

    public class AutoPollingLostResponseParameters
    {
        //      <error_code>エラーコード種別（始まりが0の場合　FeliCaライブラリ固有のエラー、始まりが1の場合　Pasoriのエラー）
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
        //    </responses>
    }

    //<action function_name="auto_polling" status="">
    [XmlRoot("action")]
    public class AutoPollingErrorResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "auto_polling";

        /// <summary>
        /// Also preset to "lost", so an error notification serializes exactly like a lost one
        /// unless status is set.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "lost";

        //    <responses>
        [XmlElement("responses")]
        public AutoPollingErrorResponseParameters responses = new AutoPollingErrorResponseParameters();
        
    }

    /// <summary>
    /// Holds only error_code, the same shape as the lost and stop responses.
    /// </summary>
    public class AutoPollingErrorResponseParameters
    {
        //      <error_code>エラーコード種別（始まりが0の場合　FeliCaライブラリ固有のエラー、始まりが1の場合　Pasoriのエラー）
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
        //    </responses>
    }
}
