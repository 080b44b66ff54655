/*
 * Handles a clear-error-types-list command. It parses the XML request, runs ClearErrorTypesList on
 * the shared FeliCaApi instance, and serializes a response whose status is "true" or "false",
 * adding an error code on failure. The text then passes through RemoveXmlDeclaration and
 * RemoveXmlScheme and ends with a newline.
 */
using FeliCaProxyService;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class ClearErrorTypesList
    {
        public static string ExecuteCommand(string xmlRequestString )
        {
            // リクエストの解析
            Xml.FeliCaCommand.Commands.FeliCaClearErrorTypesListRequestAction parameter =
                (Xml.FeliCaCommand.Commands.FeliCaClearErrorTypesListRequestAction)Utils.Xml.DeserializeFromXml(
                    typeof(Xml.FeliCaCommand.Commands.FeliCaClearErrorTypesListRequestAction),xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // 設定命令を実行
            bool lastResult = api.ClearErrorTypesList();

            // レスポンスを実行
            Xml.FeliCaCommand.Commands.FeliCaClearErrorTypesListResonseAction action = new FeliCaClearErrorTypesListResonseAction ();
            if (lastResult)
            {
                action.status = "true";
            }
            else
            {
                action.status = "false";
                // On failure the code joins the first entries of felicaError and rwError with a
                // fixed 0; for example, values 1 and 2 give "1,2,0".
                action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], 0);
            }
            string result = Utils.Xml.SerializeToXml(typeof(Xml.FeliCaCommand.Commands.FeliCaClearErrorTypesListResonseAction), action);
            result = Utils.Xml.RemoveXmlDeclaration(result);
            result = Utils.Xml.RemoveXmlScheme(result);
            return result + "\n";
        }
    }
}
