/*
 * Request for get_device_information; its parameters class has no members, so it serializes as an
 * empty parameters element.
 */
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml.FeliCaCommand.Commands
{
    [XmlRoot("action")]
    public class FeliCaGetDeviceInformationRequestAction
    {
        [XmlAttribute("function_name")]
        public string function_name = "get_device_information";
        [XmlElement("parameters")]
        public FeliCaGetDeviceInformationRequestActionParameters parameters = new FeliCaGetDeviceInformationRequestActionParameters();
    }
    public class FeliCaGetDeviceInformationRequestActionParameters
    {
    }
}
