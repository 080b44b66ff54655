/*
 * Request and response shapes for the transaction_unlock action under an action root. The request
 * has an empty parameters element. The response has a status attribute defaulting to "true" and a
 * responses element whose error_code defaults to "0,0,0".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRootAttribute("action")]
    public class TransactionUnLockStartRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "transaction_unlock";

        /// <summary>
        /// The instance is created up front so the parameters element is written even though it has
        /// no content.
        /// </summary>
        [XmlElement("parameters")]
        public TransactionUnLockStartRequestParameters parameters = new TransactionUnLockStartRequestParameters();
    }

    public class TransactionUnLockStartRequestParameters
    {
    }

    [XmlRootAttribute("action")]
    public class TransactionUnLockStartResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "transaction_unlock";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public TransactionUnLockResponseParameters responses = new TransactionUnLockResponseParameters();
    }

    public class TransactionUnLockResponseParameters
    {
        [XmlElement("error_code")]
        public string error_code = "0,0,0";

    }
}
