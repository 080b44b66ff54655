/*
 * Pairs a request and a response for mobile_felica_write, both serialized with root "action". The
 * request wraps a MobileFeliCaRequestParameters element. The response adds a status attribute,
 * default "true", and a MobileFeliCaResponseParameters element.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Mobile
{
    [XmlRoot("action")]
    public class MobileFeliCaWriteAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "mobile_felica_write";

        [XmlElement("parameters")]
        public MobileFeliCaRequestParameters parameters = new MobileFeliCaRequestParameters();
    }

    /// <summary>
    /// Shares its root name with the request, so the root alone does not tell a request from a
    /// response.
    /// </summary>
    [XmlRoot("action")]
    public class MobileFeliCaWriteResponseAction
    {
        [XmlAttributeAttribute("function_name")]
        public String function_name = "mobile_felica_write";
        [XmlAttributeAttribute("status")]
        public String status = "true";
        [XmlElement("responses")]
        public MobileFeliCaResponseParameters responses = new MobileFeliCaResponseParameters();
    }

}
