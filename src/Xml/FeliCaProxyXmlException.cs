/*
 * Builds the reply text for a failed call. It fills a FeliCaProxyError, serializes it, passes the
 * text through two stripping helpers and appends a newline.
 */
namespace FeliCaProxyService.Xml
{
    class FeliCaProxyXmlException
    {
        public static string GetFeliCaProxyErrorXml(string function_name, string status, string code)
        {
            FeliCaProxyError error = new FeliCaProxyError();
            error.function_name = function_name;
            error.status = status;
            // The code becomes the third part; for code "12" the value is "0,0,12".
            error.responses.error_code = "0,0," + code;

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaProxyError), error);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);

            return response + "\n";
        }
    }
}
