/*
 * Serializes to a cross-domain-policy root with one allow-access-from element, whose defaults are
 * domain "*" and secure "false".
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.Domain
{
    [XmlRootAttribute("cross-domain-policy")]
    public class CrossDomainPolicy
    {
        [XmlElement("allow-access-from")]
        public AllowDomain domain = new AllowDomain();
    }

    public class AllowDomain
    {
        [XmlAttribute("domain")]
        public string domain = "*";

        [XmlAttribute("secure")]
        public string secure = "false";
    }
}
