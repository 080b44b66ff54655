/*
 * Request and response shapes for the transaction_lock action, each under an action root with
 * function_name as an attribute. The request sends lock_timeout and unlock_timeout as text,
 * defaulting to "10" and "60". The response carries both timeouts, empty by default, plus
 * error_code and a status attribute.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRootAttribute("action")]
    public class TransactionLockStartRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "transaction_lock";

        [XmlElement("parameters")]
        public TransactionLockStartRequestParameters parameters = new TransactionLockStartRequestParameters();
    }

    public class TransactionLockStartRequestParameters
    {
        [XmlElement("lock_timeout")]
        public string lock_timeout = "10";

        [XmlElement("unlock_timeout")]
        public string unlock_timeout = "60";
    }

    [XmlRootAttribute("action")]
    public class TransactionLockStartResponseAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "transaction_lock";

        [XmlAttribute("status")]
        public string status = "true";

        [XmlElement("responses")]
        public TransactionLockResponseParameters responses = new TransactionLockResponseParameters();
    }

    public class TransactionLockResponseParameters
    {
        [XmlElement("lock_timeout")]
        public string lock_timeout = "";
        [XmlElement("unlock_timeout")]
        public string unlock_timeout = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";

    }
}
