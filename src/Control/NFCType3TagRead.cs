/*
 * Serves a read request for an NFC Type 3 tag. It turns the request XML into parameters and polls
 * for a card through the base class. It then reads and checksum-checks the attribute block with
 * ReadBlock8000, reads the requested blocks in batches of up to four, and returns the result as
 * XML. The FeliCaApi singleton carries state between these steps: the card IDm and PMm set by
 * polling, and the error arrays read when a step fails. CloseRw runs in a finally block once
 * polling has been attempted, so it also runs when a checksum or argument check throws; a thrown
 * exception leaves without any response string.
 */
using System;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.NFCType3Tag;
using FeliCaProxyService.Access.SDKforFeliCa;

namespace FeliCaProxyService.Control
{
    /// <summary>
    /// Relies on the base class for FromOpenToPolling, ReadBlock8000, CheckUserBlockCheckSum,
    /// GetActualLength and CloseRw.
    /// </summary>
    class NFCType3TagRead : NFCType3TagBase
    {
        /// <summary>
        /// Returns the serialized response plus a trailing newline. The status stays "false" unless
        /// polling, the attribute read and every batch read all succeed.
        /// </summary>
        public static string ExecuteCommand(string xmlRequestString)
        {
            bool ret = false;
            NFCType3TagReadRequestAction requestData = (NFCType3TagReadRequestAction)Utils.Xml.DeserializeFromXml(typeof(NFCType3TagReadRequestAction), xmlRequestString);
            NFCType3TagReadResponseAction responseData = new NFCType3TagReadResponseAction();
            responseData.status = "false";

            // FeliCaライブラリAPI
            FeliCaApi felica = FeliCaApi.GetInstance();

            //リーダー/ライター接続
            byte[] systemCode = Utils.String.Hex2Bytes(requestData.parameters.system_code);
            // Parsed before the try block, so a malformed system_code or time_slot throws before
            // polling is attempted.
            byte TimeSlot = byte.Parse(requestData.parameters.time_slot);

            ret = FromOpenToPolling(systemCode, TimeSlot);

            // The finally block calls CloseRw on every path that reaches here: failed polling, a
            // failed read or a thrown exception.
            try
            {
                // The error code has three comma-separated parts: felicaError[0], rwError[0] and a
                // constant 0.
                if (ret == false)
                {
                    //失敗
                    responseData.responses.error_code = System.String.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
                }
                else
                {
                    // データ読み出し前に属性情報ブロックを取得する
                    byte[] CardIDm = felica.CardIDm;
                    // The attribute read uses a single service, so CheckServiceCodeList only needs
                    // the first two bytes of service_code_list; the request's number_of_services
                    // is not used yet.
                    byte NumberOfServices = 1;
                    byte[] ServiceCodeList = Utils.String.Hex2Bytes(requestData.parameters.service_code_list);
                    CheckServiceCodeList(NumberOfServices, ServiceCodeList);
                    byte NumberOfBlocks = 1;
                    byte[] StatusFlag1 = new byte[1];
                    byte[] StatusFlag2 = new byte[1];
                    int ResultNumberOfBlocks = 0;
                    // 384 bytes (24 blocks of 16). The same buffer is reused by the batch reads
                    // below, and only the first 16 x readNumber bytes of each batch are taken.
                    byte[] BlockData = new byte[24 * 16];

                    // カードデータの読み込み
                    ret = ReadBlock8000(CardIDm, ServiceCodeList, ref BlockData);

                    if (ret == false)
                    {
                        //失敗
                        responseData.responses.error_code = System.String.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
                    }
                    else
                    {
                        // データチェックサム検査
                        if (CheckUserBlockCheckSum(BlockData) == false)
                        {
                            // 999005 reports a checksum mismatch. The exception passes through the
                            // finally block, so the reader is closed and no XML response is
                            // produced.
                            throw new Utils.FeliCaProxyServiceException(999005, "nfc type3 tag illegal checksum.");
                        }
                        // Taken from the attribute block and reported only as
                        // actual_block_data_size; it does not limit how many blocks are read.
                        UInt32 actualLength = GetActualLength(BlockData);

                        // Now the request's own number_of_services applies, and the list must hold
                        // two bytes per service; for example, 3 services need at least 6 bytes.
                        NumberOfServices = byte.Parse(requestData.parameters.number_of_services);
                        ServiceCodeList = Utils.String.Hex2Bytes(requestData.parameters.service_code_list);
                        CheckServiceCodeList(NumberOfServices, ServiceCodeList);
                        NumberOfBlocks = byte.Parse(requestData.parameters.number_of_blocks);
                        byte[] currentBlockList = Utils.String.Hex2Bytes(requestData.parameters.block_list);
                        int totalNumberOfBlocks = 0;

                        responseData.responses.block_data = "";
                        // Reads in batches of at most four. For number_of_blocks = 10, i runs 0,
                        // 4, 8 with readNumber 4, 4, 2. With 0 blocks the loop is skipped, and
                        // success is reported with empty block_data and a count of 0.
                        for (int i = 0; i < NumberOfBlocks; i += 4)
                        {
                            int readNumber = (NumberOfBlocks - i) < 4 ? (NumberOfBlocks - i) : 4;
                            // 取得したいブロック要素（指定されたブロック要素から4ブロック分 or 残り分）を取得する
                            byte[] currentBlockList_area = Utils.String.Hex2Bytes(requestData.parameters.block_list, i * 4, readNumber * 4);
                            // The slice passed to Hex2Bytes starts at i*4 and spans readNumber*4,
                            // four per block entry. The result must give two bytes per block; for
                            // example, readNumber 2 needs 4 bytes.
                            if (currentBlockList_area == null || currentBlockList_area.Length < readNumber * 2)
                            {
                                throw new ArgumentException("block_list is shorter than number_of_blocks.");
                            }
                            // ResultNumberOfBlocks and both status flags are overwritten by each
                            // batch.
                            ret = felica.RwReadBlockWithoutEncryption(CardIDm, NumberOfServices, ServiceCodeList, readNumber, currentBlockList_area, StatusFlag1, StatusFlag2, ref ResultNumberOfBlocks, BlockData);
                            // A failed batch stops the loop; block data appended by earlier
                            // batches stays in the response.
                            if (ret == false)
                            {
                                // 途中で失敗したら抜ける
                                break;
                            }
                            responseData.responses.block_data += Utils.Byte.Byte2String(BlockData, (16 * readNumber));
                            // Sums the counts the library reports, not readNumber.
                            totalNumberOfBlocks += ResultNumberOfBlocks;
                        }

                        if (ret == true)
                        {
                            //成功
                            responseData.status = "true";

                            responseData.responses.card_idm = Utils.Byte.Byte2String(felica.CardIDm);
                            responseData.responses.card_pmm = Utils.Byte.Byte2String(felica.CardPMm);
                            // The status flags come from the last batch only.
                            responseData.responses.status_flag = System.String.Format("{0},{1}", StatusFlag1[0], StatusFlag2[0]);
                            responseData.responses.result_number_of_blocks = System.String.Format("{0}", totalNumberOfBlocks);
                            responseData.responses.actual_block_data_size = System.String.Format("{0}", actualLength);
                        }
                        else
                        {
                            //失敗
                            responseData.status = "false";
                            responseData.responses.error_code = System.String.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
                        }// if (ret == true)

                        // The request parameters are echoed only when the attribute read
                        // succeeded. After a polling or attribute-read failure, only status and
                        // error_code are filled.
                        responseData.responses.system_code = requestData.parameters.system_code;
                        responseData.responses.time_slot = requestData.parameters.time_slot;
                        responseData.responses.number_of_services = requestData.parameters.number_of_services;
                        responseData.responses.service_code_list = requestData.parameters.service_code_list;
                        responseData.responses.number_of_blocks = requestData.parameters.number_of_blocks;
                        responseData.responses.block_list = requestData.parameters.block_list;

                    }

                }//if (ret )
            }
            finally
            {
                // openモードに戻す
                CloseRw();
            }

            // 応答メッセージ戻し処理
            string responseString = Utils.Xml.SerializeToXml(typeof(NFCType3TagReadResponseAction), responseData);
            // Drops the declaration and schema parts with the Utils.Xml helpers and appends a
            // newline, the same finish the other handlers use.
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);
            responseString += "\n";

            return responseString;
        }

        /// <summary>
        /// Throws ArgumentException when the list is null or holds fewer than two bytes per
        /// service; extra bytes are accepted.
        /// </summary>
        private static void CheckServiceCodeList(byte numberOfServices, byte[] serviceCodeList)
        {
            if (serviceCodeList == null || serviceCodeList.Length < numberOfServices * 2)
            {
                throw new ArgumentException("service_code_list is shorter than number_of_services.");
            }
        }
    }
}
