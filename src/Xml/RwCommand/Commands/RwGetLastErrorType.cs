/*
 * Request shape for rw_get_last_error_type with an empty parameters element. It has no XmlRoot
 * attribute, so its root element takes the class name.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.RwCommand.Commands
{
    public class RwGetLastErrorTypeRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "rw_get_last_error_type";

        [XmlElement("parameters")]
        public RwGetLastErrorTypeRequestParameters parameters = new RwGetLastErrorTypeRequestParameters();
    }

    public class RwGetLastErrorTypeRequestParameters
    {
    }
}
