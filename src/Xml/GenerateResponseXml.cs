/*
 * Builds a response document as a plain string. Open writes the declaration, the
 * felica_sdk_for_air root and the target element, AddElement appends fragments, and Close ends the
 * root, so the calls must come in that order.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml
{
    class GenerateResponseXml
    {
        public string ReturnXmlString
        {
            get { return returnXmlString; }
            set { returnXmlString = value; }
        }
        private string returnXmlString = "";
        public GenerateResponseXml()
        {
        }
        public void Open(string target)
        {
            // Open assigns rather than appends, so calling it again discards anything built
            // before.
            returnXmlString =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<felica_sdk_for_air>\n" +
                "<target>" + target +"</target>\n";
        }
        public void AddElement(string element)
        {
            returnXmlString += element;
        }
        public void Close()
        {
            returnXmlString += "</felica_sdk_for_air>";
        }
    }
}
