/*
 * Reads data from a mobile FeliCa device using the cpid and pin from the XML request and returns
 * it as XML. A fresh Access.MobileFeliCa instance performs the read, and the cpid and pin are
 * echoed in the response on both outcomes.
 */
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Mobile;

namespace FeliCaProxyService.Control
{
    class MobileFeliCaRead
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            MobileFeliCaReadAction request = (MobileFeliCaReadAction)Utils.Xml.DeserializeFromXml(typeof(MobileFeliCaReadAction), xmlRequestString);

            Access.MobileFeliCa mobileFeliCa = new Access.MobileFeliCa();

            string cpid = request.parameters.cpid;
            string pin = request.parameters.pin;

            string data = mobileFeliCa.Read(cpid, pin);

            MobileFeliCaReadResponseAction response = new MobileFeliCaReadResponseAction();

            // Success is judged only by the returned string. Anything other than an empty string
            // is reported as data. An empty string yields status "false" with an error code whose
            // three fields come from the instance.
            if (data != "")
            {
                response.status = "true";
                response.responses.data = data;
            }
            else
            {
                response.status = "false";
                response.responses.error_code = string.Format("{0},{1},{2}",
                    mobileFeliCa.FelicaError, mobileFeliCa.RwError, mobileFeliCa.FeliCaProxyError);
            }

            response.responses.cpid = request.parameters.cpid;
            response.responses.pin = request.parameters.pin;

            string xml = Utils.Xml.SerializeToXml(typeof(MobileFeliCaReadResponseAction), response);

            xml = Utils.Xml.RemoveXmlDeclaration(xml);
            xml = Utils.Xml.RemoveXmlScheme(xml);

            return xml + "\n";
        }
    }
}
