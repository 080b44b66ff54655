/*
 * Reads blocks without encryption through FeliCaApi.RwReadBlockWithoutEncryption. The hex and
 * decimal request fields are converted to bytes, and the call fills caller-owned arrays for the
 * status flags, block count and block data. The result is serialized as a response that always
 * includes the status flags.
 */
using System;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class RwReadBlockWithoutEncryption
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            RwReadBlockWithoutEncryptionRequestAction request = (RwReadBlockWithoutEncryptionRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwReadBlockWithoutEncryptionRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // 入力データを取得
            byte[] idm = Utils.String.Hex2Bytes(request.parameters.idm);
            // byte.Parse throws on text that is not a decimal number from 0 to 255.
            byte numberOfServices = byte.Parse(request.parameters.number_of_services);
            byte[] serviceCodeList = Utils.String.Hex2Bytes(request.parameters.service_code_list);
            byte numberOfBlocks = byte.Parse(request.parameters.number_of_blocks);
            byte[] blockList = Utils.String.Hex2Bytes(request.parameters.block_list);

            // FelicaCommand.RwReadBlockWithoutEncryption
            byte[] statusFlag1 = new byte[1];
            byte[] statusFlag2 = new byte[1];
            int resultNumberOfBlocks = 0;
            // Fixed at 384 bytes, room for 24 blocks of 16 bytes, whatever number_of_blocks asks
            // for.
            byte[] blockData = new byte[16 * 24];
            bool status = api.RwReadBlockWithoutEncryption(idm, numberOfServices, serviceCodeList, numberOfBlocks, blockList, statusFlag1, statusFlag2, ref resultNumberOfBlocks, blockData);

            // FelicaCommandResponse
            RwReadBlockWithoutEncryptionResponseAction response = new RwReadBlockWithoutEncryptionResponseAction();

            // Success needs both a true return and status flag 1 equal to 0. A nonzero flag 1 is
            // reported as failure even when the call returned true.
            if (status && statusFlag1[0] == 0)
            {
                response.status = "true";
                // The IDm comes from api.CardIDm, not from the request's idm.
                response.responses.idm = Utils.Byte.Byte2String(api.CardIDm);
                response.responses.number_of_services = request.parameters.number_of_services;
                response.responses.service_code_list = request.parameters.service_code_list;
                response.responses.number_of_blocks = request.parameters.number_of_blocks;
                response.responses.block_list = request.parameters.block_list;
                response.responses.result_number_of_blocks = string.Format("{0}", resultNumberOfBlocks);
                // Only the returned blocks are converted: 3 result blocks give the first 48 bytes
                // of blockData as hex.
                response.responses.block_data = Utils.Byte.Byte2String(blockData, resultNumberOfBlocks * 16);
            }
            else
            {
                response.status = "false";
                response.responses.error_code = string.Format("{0},{1},{2}", 
                    api.felicaError[0], api.rwError[0], "0");
            }

            // Status flags are written in both outcomes, so a failure caused by flag 1 still
            // reports both flag values.
            response.responses.status_flag = string.Format("{0},{1}", statusFlag1[0], statusFlag2[0]);

            // XMLに変換する処理を追加
            string xml = Utils.Xml.SerializeToXml(typeof(RwReadBlockWithoutEncryptionResponseAction), response);

            // XML宣言とXMLスキーマを付けない
            xml = Utils.Xml.RemoveXmlDeclaration(xml);
            xml = Utils.Xml.RemoveXmlScheme(xml);

            // FeliCaProxyServiceで最後の文字列が改行でないと処理できないため改行コードを付与
            return xml + "\n";
        }
    }
}
