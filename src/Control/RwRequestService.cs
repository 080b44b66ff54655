/*
 * Asks the card identified by an IDm for the key versions of a list of services. The hex IDm and
 * service code list are decoded, and RwRequestService fills a result count and a key version
 * buffer. On success the response carries the request values plus the key versions trimmed to the
 * returned count. On failure only the status and error code are set, with no parameters echoed.
 */
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using System;

namespace FeliCaProxyService.Control
{
    class RwRequestService
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            RwRequestServiceRequestAction request_action = (RwRequestServiceRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwRequestServiceRequestAction), xmlRequestString);

            // IDm
            byte[] idm = Utils.String.Hex2Bytes(request_action.parameters.idm);

            // services
            byte number_of_services = byte.Parse(request_action.parameters.number_of_services);
            // Passed as decoded bytes alongside the separately parsed count; the two are not
            // checked against each other here.
            byte[] service_code_list = Utils.String.Hex2Bytes(request_action.parameters.service_code_list);
            byte[] result_number_of_services = new byte[1];

            // key_versions
            byte[] service_key_version_list = new byte[510];

            FeliCaApi api = FeliCaApi.GetInstance();
            bool ReturnValue = api.RwRequestService(idm, number_of_services, service_code_list, ref result_number_of_services, ref service_key_version_list);

            RwRequestServiceResponseAction response_action = new RwRequestServiceResponseAction();
            if (ReturnValue)
            {
                response_action.status = "true";

                response_action.responses.idm = request_action.parameters.idm;
                response_action.responses.number_of_services = request_action.parameters.number_of_services;
                response_action.responses.service_code_list = request_action.parameters.service_code_list;
                response_action.responses.result_number_of_services = Utils.Byte.Byte2String(result_number_of_services);
                // Two bytes per returned service, so 3 services give the first 6 bytes of the
                // buffer.
                response_action.responses.service_key_version_list = Utils.Byte.Byte2String(service_key_version_list, result_number_of_services[0] * 2);
            }
            else
            {
                response_action.status = "false";

                response_action.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
            }
            string responseString = Utils.Xml.SerializeToXml(typeof(RwRequestServiceResponseAction), response_action);

            // normal method not use
            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
