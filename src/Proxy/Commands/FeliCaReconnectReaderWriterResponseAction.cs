using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    public class FeliCaReconnectReaderWriterResponseParameters
    {
        [XmlElement("error_code")]
        public string error_code = "0,0,0";  // エラー
    }
}
