/*
 * Writes blocks without encryption to a card through the shared FeliCaApi and returns the outcome
 * as XML. The IDm, service code list, block list and block data arrive as hex and become byte
 * arrays, while the service and block counts are parsed as bytes. All of them are passed straight
 * to the API. The response echoes every request parameter and reports the two status flags whether
 * the write succeeded or not.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class RwWriteBlockWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            RwWriteBlockWithoutEncryptionRequestAction requestAction = (RwWriteBlockWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwWriteBlockWithoutEncryptionRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            byte[] idm = Utils.String.Hex2Bytes(requestAction.parameters.idm);
            // byte.Parse accepts 0-255 and throws on other text, so an out-of-range count stops
            // the command before the write.
            byte number_of_services = byte.Parse(requestAction.parameters.number_of_services);
            byte[] service_code_list = Utils.String.Hex2Bytes(requestAction.parameters.service_code_list);
            byte number_of_blocks = byte.Parse(requestAction.parameters.number_of_blocks);
            byte[] block_list = Utils.String.Hex2Bytes(requestAction.parameters.block_list);
            byte[] block_data = Utils.String.Hex2Bytes(requestAction.parameters.block_data);
            // Each status flag is one byte starting at 0, and the response shows them as
            // "flag1,flag2". If the call never writes them, the text is "0,0".
            byte[] status_flag_1 = new byte[1];
            byte[] status_flag_2 = new byte[1];
            bool ret = api.RwWriteBlockWithoutEncryption(idm, number_of_services, service_code_list, number_of_blocks, block_list, block_data, status_flag_1, status_flag_2);

            RwWriteBlockWithoutEncryptionResponseAction responseAction = new RwWriteBlockWithoutEncryptionResponseAction();
            if (ret)
            {
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            responseAction.responses.idm = requestAction.parameters.idm;
            responseAction.responses.number_of_services = requestAction.parameters.number_of_services;
            responseAction.responses.service_code_list = requestAction.parameters.service_code_list;
            responseAction.responses.number_of_blocks = requestAction.parameters.number_of_blocks;
            responseAction.responses.block_list = requestAction.parameters.block_list;
            responseAction.responses.block_data = requestAction.parameters.block_data;
            responseAction.responses.status_flag = string.Format("{0},{1}", status_flag_1[0], status_flag_2[0]);

            string response = Utils.Xml.SerializeToXml(typeof(RwWriteBlockWithoutEncryptionResponseAction), responseAction);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            return response + "\n";
        }
    }
}
