/*
 * Passes a check-IDm flag from the request to FeliCaApi.SetCheckIDmFlag and reports the result.
 * The check_idm_flag text becomes 1 or 0, and the reply echoes that text, with error codes added
 * on failure.
 */
using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class SetCheckIDmFlag
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaSetCheckIDmFlagRequestAction request = (FeliCaSetCheckIDmFlagRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaSetCheckIDmFlagRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // Only the exact lowercase "true" gives 1; "True", "1" or an empty value all give 0.
            int flag = (request.parameters.check_idm_flag == "true") ? 1 : 0;
            bool status = api.SetCheckIDmFlag(flag);

            FeliCaSetCheckIDmFlagResponseAction response = new FeliCaSetCheckIDmFlagResponseAction();

            if (status)
            {
                response.status = "true";
            }
            else
            {
                response.status = "false";
                response.responses.error_code = string.Format("{0},{1},{2}", 
                    api.felicaError[0], api.rwError[0], "0");
            }

            // The original text is echoed, not the converted number, so "True" comes back as
            // "True" even though 0 was applied.
            response.responses.check_idm_flag = request.parameters.check_idm_flag;

            // XMLに変換する処理を追加
            string xml = Utils.Xml.SerializeToXml(typeof(FeliCaSetCheckIDmFlagResponseAction), response);

            // XML宣言とXMLスキーマを付けない
            xml = Utils.Xml.RemoveXmlDeclaration(xml);
            xml = Utils.Xml.RemoveXmlScheme(xml);

            // FeliCaProxyServiceで最後の文字列が改行でないと処理できないため改行コードを付与
            return xml + "\n";
        }
    }
}
