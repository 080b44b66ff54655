/*
 * Runs a combined polling and system-code request through the FeliCaApi singleton using native
 * structures. Unmanaged buffers are allocated with IntPtrMemory inside using blocks, and their
 * pointers go into the four structures passed by ref. After the call, the IDm, PMm and system code
 * list are copied back out of those buffers into the response XML. The buffers are released when
 * the using blocks end, after the response string is built.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Control
{
    class PollingAndRequestSystemCode
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaPollingAndRequestSystemCodeRequestAction requestData = (FeliCaPollingAndRequestSystemCodeRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndRequestSystemCodeRequestAction), xmlRequestString);
            FeliCaApi felica = FeliCaApi.GetInstance();

            // メモリ確保
            using (Utils.IntPtrMemory systemCode = new Utils.IntPtrMemory(typeof(byte), 2))
            using (Utils.IntPtrMemory idm = new Utils.IntPtrMemory(typeof(byte), 8))
            using (Utils.IntPtrMemory pmm = new Utils.IntPtrMemory(typeof(byte), 8))
            using (Utils.IntPtrMemory checkIdm = new Utils.IntPtrMemory(typeof(byte), 8))
            using (Utils.IntPtrMemory sysCodeList = new Utils.IntPtrMemory(typeof(UInt16), 255))
            {
                // These structures hold only pointers into the buffers above, so they are usable
                // only inside the using blocks.
                structure_polling pStructurePolling = new structure_polling();
                input_structure_request_system_code pInStructReqSysCode = new input_structure_request_system_code();
                structure_card_information pStructCardInf = new structure_card_information();
                output_structure_request_system_code pOutStructReqSysCode = new output_structure_request_system_code();

                // The target buffer is two bytes, room for one system code.
                systemCode.CopyByte(Utils.String.Hex2Bytes(requestData.parameters.system_code));
                pStructurePolling.system_code = systemCode.Ptr;
                pStructurePolling.time_slot = byte.Parse(requestData.parameters.time_slot);
                // Either way the pointer goes to the 8-byte checkIdm buffer; only a non-empty
                // check_card_idm is decoded and copied into it first.
                if (requestData.parameters.check_card_idm.Length == 0)
                {
                    pInStructReqSysCode.card_idm = checkIdm.Ptr;
                }
                else
                {
                    checkIdm.CopyByte(Utils.String.Hex2Bytes(requestData.parameters.check_card_idm));
                    pInStructReqSysCode.card_idm = checkIdm.Ptr;
                }
                pStructCardInf.card_idm = idm.Ptr;
                pStructCardInf.card_pmm = pmm.Ptr;
                // Set to zero so that the count read after the call is what the library wrote.
                pOutStructReqSysCode.number_of_system_codes = 0;
                pOutStructReqSysCode.system_code_list = sysCodeList.Ptr;

                // The structures are passed by ref, and their counts and the buffers they point to
                // hold the results once the call returns.
                bool ret = felica.PollingAndRequestSystemCode(ref pStructurePolling, ref pInStructReqSysCode, ref pStructCardInf, ref pOutStructReqSysCode);

                // 応答文字列作成
                FeliCaPollingAndRequestSystemCodeResponseAction responseData = new FeliCaPollingAndRequestSystemCodeResponseAction();
                if (ret == true)
                {
                    responseData.status = "true";
                    responseData.responses.card_idm = Utils.Byte.Byte2String(idm.GetByte(8));
                    responseData.responses.card_pmm = Utils.Byte.Byte2String(pmm.GetByte(8));
                    // The count is a byte, so at most 255 codes, which fits the 255-entry UInt16
                    // buffer.
                    byte noOfSysCode = pOutStructReqSysCode.number_of_system_codes;
                    // Each code is a UInt16, so two bytes per code; 3 codes read back 6 bytes.
                    byte[] outSysCodeList = sysCodeList.GetByte(noOfSysCode * 2);
                    responseData.responses.number_of_system_codes = System.String.Format("{0}", noOfSysCode);
                    responseData.responses.system_code_list = Utils.Byte.Byte2String(outSysCodeList);
                }
                else
                {
                    responseData.status = "false";
                    responseData.responses.error_code = System.String.Format("{0},{1},{2}", felica.felicaError[0], felica.rwError[0], 0);
                } //if (ret )
                // The request parameters are echoed on success and failure alike.
                responseData.responses.system_code = requestData.parameters.system_code;
                responseData.responses.time_slot = requestData.parameters.time_slot;
                responseData.responses.check_card_idm = requestData.parameters.check_card_idm;
                string responseString = Utils.Xml.SerializeToXml(typeof(Xml.FeliCaCommand.Commands.FeliCaPollingAndRequestSystemCodeResponseAction), responseData);
                responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
                responseString = Utils.Xml.RemoveXmlScheme(responseString);
                responseString += "\n";

                // Returning inside the using blocks still disposes every buffer, after the string
                // has been built.
                return responseString;
            }
        }
    }
}
