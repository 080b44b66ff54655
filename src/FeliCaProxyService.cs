namespace FeliCaProxyService.Xml
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class XmlHeader {
        
        [System.Xml.Serialization.XmlElementAttribute("target")]
        public string target = "";
        
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public XmlHeaderParameters action = new XmlHeaderParameters();
    }


    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class XmlAction {
        
        [XmlAttribute("function_name")]
        public string function_name = "";
    }

    public class XmlHeaderParameters
    {
        [XmlAttribute("function_name")]
        public string function_name = "";
    }

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class XmlResponseAction
    {
        
        [XmlAttribute("function_name")]
        public string function_name = "";

        [XmlAttribute("status")]
        public string status = "true";
    }
}

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class FeliCaSetRetryCountRequestAction {
        
        [XmlAttribute("function_name")]
        public string function_name = "set_retry_count";
        
        [XmlElement("parameters")]
        public FeliCaSetRetryCountRequestActionParameters parameters = new FeliCaSetRetryCountRequestActionParameters();
    }

    public class FeliCaSetRetryCountRequestActionParameters {
        [XmlElement("retry_count")]
        public string retry_count = "";
    }

    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class FeliCaSetRetryCountResponseAction {
        
        [XmlAttribute("function_name")]
        public string function_name = "set_retry_count";
        
        [XmlAttribute("status")]
        public string status = "true";
        
        [XmlElement("responses")]
        public FeliCaSetRetryCountResponseParameters responses = new FeliCaSetRetryCountResponseParameters();
    }


    public class FeliCaSetRetryCountResponseParameters {
        [XmlElement("retry_count")]
        public string retry_count = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }


    [System.Xml.Serialization.XmlRootAttribute("action")]
    public class FeliCaReaderWriterIsAliveRequestAction {

        [XmlAttribute("function_name")]
        public string function_name = "reader_writer_is_alive";

        [XmlElement("parameters")]
        public FeliCaReaderWriterIsAliveRequestActionParameters parameters = new FeliCaReaderWriterIsAliveRequestActionParameters();
    }

    public class FeliCaReaderWriterIsAliveRequestActionParameters
    {}

    public class FeliCaGetLastErrorTypeResponseActionParameters
    {
        [XmlElement("error_type")]
        public string error_type = "";
        [XmlElement("error_code")]
        public string error_code = "0,0,0";
    }
}

namespace FeliCaProxyService.Xml.Authentication
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class Authentication2 {
        
        [System.Xml.Serialization.XmlElementAttribute("target")]
        public string target = "";
        
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public Authentication2Action action = new Authentication2Action();
    }

    [System.Xml.Serialization.XmlRootAttribute("felica_sdk_for_air")]
    public class Authentication2Response {
        
        [System.Xml.Serialization.XmlElementAttribute("action")]
        public Authentication2ResponseAction responses = new Authentication2ResponseAction();
    }
}
