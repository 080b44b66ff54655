/*
 * Asks the shared FeliCaApi whether the reader/writer is alive and reports it as XML. The API
 * fills element 0 of a one-element int array, and alive_flag is set from it only when the call
 * succeeded. Otherwise, status is "false" with an error code of FeliCa error, reader/writer error
 * and 0.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class ReaderWriterIsAlive
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaReaderWriterIsAliveRequestAction requestAction = (FeliCaReaderWriterIsAliveRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaReaderWriterIsAliveRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            int[] alive_flag = new int[1];
            bool ret = api.ReaderWriterIsAlive(ref alive_flag);

            FeliCaReaderWriterIsAliveResponseAction responseAction = new FeliCaReaderWriterIsAliveResponseAction();
            if (ret)
            {
                responseAction.status = "true";
                // Any nonzero value counts as alive; for example, 1 and -1 both give "true", and
                // only 0 gives "false".
                responseAction.responses.alive_flag = (alive_flag[0] != 0) ? "true" : "false";
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaReaderWriterIsAliveResponseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
