/*
 * Polls for a card with a given system code and time slot and requests key versions for a list of
 * services, both in one FeliCaApi call. It returns the card's IDm, PMm and key versions as XML.
 * Request hex strings are copied into unmanaged buffers whose pointers fill four structures:
 * polling input, request-service input, card information output and request-service output. All
 * seven buffers live only inside the using block, so every read of the results happens there. The
 * request parameters are echoed in the response on both outcomes.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class PollingAndRequestService
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaPollingAndRequestServiceRequestAction requestAction = (FeliCaPollingAndRequestServiceRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaPollingAndRequestServiceRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // byte.Parse limits the service count to 0-255 and throws on non-numeric text before
            // any memory is allocated.
            byte number_of_services = byte.Parse(requestAction.parameters.number_of_services);
            // Each service code is two bytes, or four hex characters. A list whose length equals
            // number_of_services times 4 is therefore laid out as UInt16 elements, and any other
            // length selects UInt64 elements. For example, 2 services with 8 hex characters use
            // UInt16.
            Type type = (number_of_services * 2 * 2) == requestAction.parameters.service_code_list.Length ? typeof(UInt16) : typeof(UInt64);

            using (IntPtrMemory system_code = new IntPtrMemory(typeof(byte), 2))
            using (IntPtrMemory card_idm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory card_pmm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory check_card_idm = new IntPtrMemory(typeof(byte), 8))
            using (IntPtrMemory service_code_list = new IntPtrMemory(type, number_of_services))
            using (IntPtrMemory result_number_of_services = new IntPtrMemory(typeof(byte), 1))
            using (IntPtrMemory service_key_version_list = new IntPtrMemory(typeof(UInt16), number_of_services))
            {
                structure_polling polling = new structure_polling();
                input_structure_request_service input = new input_structure_request_service();
                structure_card_information card_information = new structure_card_information();
                output_structure_request_service output = new output_structure_request_service();

                system_code.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.system_code));
                polling.system_code = system_code.Ptr;
                polling.time_slot = byte.Parse(requestAction.parameters.time_slot);
                // check_card_idm is copied only when the request supplies one; for an empty
                // string, the 8-byte buffer is passed as allocated.
                if (requestAction.parameters.check_card_idm.Length != 0)
                {
                    check_card_idm.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.check_card_idm));
                }
                input.card_idm = check_card_idm.Ptr;
                input.number_of_services = number_of_services;
                service_code_list.CopyByte(Utils.String.Hex2Bytes(requestAction.parameters.service_code_list));
                input.service_code_list = service_code_list.Ptr;
                card_information.card_idm = card_idm.Ptr;
                card_information.card_pmm = card_pmm.Ptr;
                output.result_number_of_services = result_number_of_services.Ptr;
                output.service_key_version_list = service_key_version_list.Ptr;

                bool ret = api.PollingAndRequestService(ref polling, ref input, ref card_information, ref output);

                FeliCaPollingAndRequestServiceResponseAction responseAction = new FeliCaPollingAndRequestServiceResponseAction();
                if (ret)
                {
                    responseAction.status = "true";
                    // IDm and PMm are each read back as 8 bytes and rendered by Byte2String.
                    responseAction.responses.card_idm = Utils.Byte.Byte2String(card_idm.GetByte(8));
                    responseAction.responses.card_pmm = Utils.Byte.Byte2String(card_pmm.GetByte(8));
                    responseAction.responses.result_number_of_services = Utils.Byte.Byte2String(result_number_of_services.GetByte(1));
                    // The key version list is read as two bytes per service actually returned; for
                    // example, a result count of 3 reads 6 bytes.
                    responseAction.responses.service_key_version_list = Utils.Byte.Byte2String(service_key_version_list.GetByte(result_number_of_services.GetByte(1)[0] * 2));
                }
                else
                {
                    responseAction.status = "false";
                    responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }
                responseAction.responses.system_code = requestAction.parameters.system_code;
                responseAction.responses.time_slot = requestAction.parameters.time_slot;
                responseAction.responses.check_card_idm = requestAction.parameters.check_card_idm;
                responseAction.responses.number_of_services = requestAction.parameters.number_of_services;
                responseAction.responses.service_code_list = requestAction.parameters.service_code_list;

                string response = Utils.Xml.SerializeToXml(typeof(FeliCaPollingAndRequestServiceResponseAction), responseAction);
                response = Utils.Xml.RemoveXmlDeclaration(response);
                response = Utils.Xml.RemoveXmlScheme(response);
                return response + "\n";
            }
        }
    }
}
