/*
 * Asks the shared FeliCaApi whether the reader/writer is open and reports it as XML. The
 * one-element int array is passed without ref, which still lets the callee write element 0 because
 * arrays are reference types. On failure, the error code lists FeliCa error, reader/writer error
 * and 0.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class ReaderWriterIsOpen
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaReaderWriterIsOpenRequestAction requestAction = (FeliCaReaderWriterIsOpenRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaReaderWriterIsOpenRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();
            int[] open_flag = new int[1];
            bool ret = api.ReaderWriterIsOpen(open_flag);

            FeliCaReaderWriterIsOpenResponseAction responseAction = new FeliCaReaderWriterIsOpenResponseAction();
            if (ret)
            {
                responseAction.status = "true";
                // open_flag is reported only when the query succeeded; any nonzero value maps to
                // "true", and 0 maps to "false".
                responseAction.responses.open_flag = (open_flag[0] != 0) ? "true" : "false";
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }

            string response = Utils.Xml.SerializeToXml(typeof(FeliCaReaderWriterIsOpenResponseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
