/*
 * Response root named felica_sdk_for_air holding one action element, created along with the
 * object.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.Authentication
{
    [XmlRoot("felica_sdk_for_air")]
    public class Authentication1Response
    {
        [XmlElement("action")]
        public Authentication1ResponseAction responses = new Authentication1ResponseAction();
    }
}
