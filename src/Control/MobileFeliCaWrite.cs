/*
 * Runs the mobile write action. The cpid, pin and data from the request go to MobileFeliCa.Write,
 * and the boolean result sets the status attribute, with the three error codes added on failure.
 */
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Mobile;

namespace FeliCaProxyService.Control
{
    class MobileFeliCaWrite
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            MobileFeliCaWriteAction request = (MobileFeliCaWriteAction)Utils.Xml.DeserializeFromXml(typeof(MobileFeliCaWriteAction), xmlRequestString);

            Access.MobileFeliCa mobileFeliCa = new Access.MobileFeliCa();

            // 入力データを取得
            string cpid = request.parameters.cpid;
            string pin = request.parameters.pin;
            string data = request.parameters.data;

            bool status = mobileFeliCa.Write(cpid, pin, data);

            MobileFeliCaWriteResponseAction response = new MobileFeliCaWriteResponseAction();

            if (status)
            {
                response.status = "true";
            }
            else
            {
                response.status = "false";
                // Codes are joined as FeliCa error, reader/writer error and proxy error, so values
                // 3, 0 and 0 give "3,0,0".
                response.responses.error_code = string.Format("{0},{1},{2}",
                    mobileFeliCa.FelicaError, mobileFeliCa.RwError, mobileFeliCa.FeliCaProxyError);
            }

            // Only cpid and pin are echoed back; the written data is not copied into the response
            // in either outcome.
            response.responses.cpid = request.parameters.cpid;
            response.responses.pin = request.parameters.pin;

            // XMLに変換する処理を追加
            string xml = Utils.Xml.SerializeToXml(typeof(MobileFeliCaWriteResponseAction), response);

            // XML宣言とXMLスキーマを付けない
            xml = Utils.Xml.RemoveXmlDeclaration(xml);
            xml = Utils.Xml.RemoveXmlScheme(xml);

            // FeliCaProxyServiceで最後の文字列が改行でないと処理できないため改行コードを付与
            return xml + "\n";
        }
    }
}
