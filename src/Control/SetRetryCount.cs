/*
 * Handles a set-retry-count command. It parses the XML request, converts its retry_count to an
 * unsigned integer, passes it to SetRetryCount on the shared FeliCaApi instance, and returns a
 * serialized response whose status reflects the call. The text passes through RemoveXmlDeclaration
 * and RemoveXmlScheme and ends with a newline.
 */
using System;
using FeliCaProxyService;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class SetRetryCount
    {
        public static string ExecuteCommand(string xmlRequestString )
        {
            // リクエストの解析
            Xml.FeliCaCommand.Commands.FeliCaSetRetryCountRequestAction request = 
                (Xml.FeliCaCommand.Commands.FeliCaSetRetryCountRequestAction)Utils.Xml.DeserializeFromXml(
                    typeof(Xml.FeliCaCommand.Commands.FeliCaSetRetryCountRequestAction),xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // リトライ回数の設定命令を実行
            UInt32 retry_count = UInt32.Parse(request.parameters.retry_count);
            // UInt32.Parse above throws for text that is null, empty, negative, non-numeric or
            // above 4294967295, and that exception leaves this method before the API is called.
            bool lastResult = api.SetRetryCount(retry_count);

            // レスポンスを実行
            Xml.FeliCaCommand.Commands.FeliCaSetRetryCountResponseAction response = new FeliCaSetRetryCountResponseAction ();
            if (lastResult)
            {
                response.status = "true";
            }
            else
            {
                response.status = "false";
            }
            // The requested count string is echoed back whether or not the API call succeeded, and
            // no error code is set on failure.
            response.responses.retry_count = request.parameters.retry_count;

            string result = Utils.Xml.SerializeToXml(typeof(Xml.FeliCaCommand.Commands.FeliCaSetRetryCountResponseAction), response);
            result = Utils.Xml.RemoveXmlDeclaration(result);
            result = Utils.Xml.RemoveXmlScheme(result);
            return result + "\n";
        }
    }
}
