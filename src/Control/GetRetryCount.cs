/*
 * Handles a get-retry-count request. The XML request is deserialized, the singleton FeliCaApi is
 * asked for the retry count, and the outcome is serialized into a response action whose text ends
 * with a newline.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetRetryCount
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetRetryCountRequestAction request_action = (FeliCaGetRetryCountRequestAction)
                Utils.Xml.DeserializeFromXml(typeof(FeliCaGetRetryCountRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // GetRetryCount fills element 0 of this one-element array; on success it is written in
            // decimal, so a count of 3 becomes "3".
            uint[] RetryCount = new uint[1];
            bool ReturnValue = api.GetRetryCount(ref RetryCount);

            FeliCaGetRetryCountResponseAction response_action = new FeliCaGetRetryCountResponseAction();
            if (ReturnValue)
            {
                response_action.status = "true";
                response_action.responses.retry_count = string.Format("{0}", RetryCount[0]);
            }
            else
            {
                // On failure only the status attribute changes, and responses keeps its defaults.
                response_action.status = "false";
            }
            string responseString = Utils.Xml.SerializeToXml(typeof(FeliCaGetRetryCountResponseAction), response_action);

            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
