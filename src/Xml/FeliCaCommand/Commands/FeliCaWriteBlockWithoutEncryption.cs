/*
 * Defines the request and response XML for writing blocks without encryption to a card chosen by
 * its IDm. The request adds block_data, the hex data to write, to the usual service and block
 * lists. The response echoes every request field and adds the status flags and error code.
 * Initializers preset the action name, a status of "true" and an error code of "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    //<action function_name="write_block_without_encryption">
    [XmlRoot("action")]
    public class FeliCaWriteBlockWithoutEncryptionRequestAction
    {
        /// <summary>
        /// The initializer names the action for outgoing messages; incoming XML can replace it.
        /// </summary>
        [XmlAttribute("function_name")]
        public string function_name = "write_block_without_encryption";

        //    <parameters>
        [XmlElement("parameters")]
        public FeliCaWriteBlockWithoutEncryptionRequestActionParameters parameters = new FeliCaWriteBlockWithoutEncryptionRequestActionParameters();
    }

    /// <summary>
    /// Every field defaults to an empty string, including block_data, so an omitted element reaches
    /// the handler as "".
    /// </summary>
    public class FeliCaWriteBlockWithoutEncryptionRequestActionParameters
    {
        //      <card_idm></card_idm>
        [XmlElement("card_idm")]
        public string card_idm = "";

        //      <number_of_services></number_of_services>
        [XmlElement("number_of_services")]
        public string number_of_services = "";

        //      <service_code_list></service_code_list>
        [XmlElement("service_code_list")]
        public string service_code_list = "";

        //      <number_of_blocks></number_of_blocks>
        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";

        //      <block_list></block_list>
        [XmlElement("block_list")]
        public string block_list = "";

        //      <block_data></block_data>
        [XmlElement("block_data")]
        public string block_data = "";
        //    </parameters>
    }

    //<action function_name="write_block_without_encryption" status="">
    [XmlRoot("action")]
    public class FeliCaWriteBlockWithoutEncryptionResponseAction
    {
        /// <summary>
        /// The initializer names the action for the response.
        /// </summary>
        [XmlAttribute("function_name")]
        public string function_name = "write_block_without_encryption";

        /// <summary>
        /// Defaults to "true", so a failure response must overwrite it.
        /// </summary>
        [XmlAttribute("status")]
        public string status = "true";

        //    <responses>
        [XmlElement("responses")]
        public FeliCaWriteBlockWithoutEncryptionResponseParameters responses = new FeliCaWriteBlockWithoutEncryptionResponseParameters();

    }

    /// <summary>
    /// Unlike the read responses, there is no result_number_of_blocks, and block_data here echoes
    /// the data sent for writing.
    /// </summary>
    public class FeliCaWriteBlockWithoutEncryptionResponseParameters
    {
        //      <card_idm>カードIDｍ</card_idm>
        [XmlElement("card_idm")]
        public string card_idm = "";

        //      <number_of_services>サービス数</number_of_services>
        [XmlElement("number_of_services")]
        public string number_of_services = "";

        //      <service_code_list>サービスコードリスト</service_code_list>
        [XmlElement("service_code_list")]
        public string service_code_list = "";

        //      <number_of_blocks>ブロック数</number_of_blocks>
        [XmlElement("number_of_blocks")]
        public string number_of_blocks = "";

        //      <block_list>ブロックリスト</block_list>
        [XmlElement("block_list")]
        public string block_list = "";

        //      <block_data>ブロックデータ</block_data>
        [XmlElement("block_data")]
        public string block_data = "";

        //      <status_flag>ステータスフラグ1,2</status_flag>
        [XmlElement("status_flag")]
        public string status_flag = "";

        //      <error_code>[status_flag1の値],[FeliCaライブラリユーザ固有のエラーコード],[Pusoriエラー]</error_code>
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
        //    </responses>
    }
}
