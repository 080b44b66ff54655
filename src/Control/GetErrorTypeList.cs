/*
 * Fetches the list of FeliCa error types from the shared FeliCaApi and returns it as XML. A count
 * slot and an entry array live in unmanaged memory, and their pointers go into the structure
 * passed to the API. After a successful call, the count and entries are read back and turned into
 * decimal strings. On failure, only the status and the three-part error code are set.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetErrorTypeList
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetErrorTypeListRequestAction requestAction = (FeliCaGetErrorTypeListRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetErrorTypeListRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // The entry buffer has room for 256 four-byte values.
            using (IntPtrMemory number_of_felica_error_types = new IntPtrMemory(typeof(UInt32), 1))
            using (IntPtrMemory felica_error_type = new IntPtrMemory(typeof(Int32), 256))
            {
                structure_all_felica_error_type all_felica_error_type = new structure_all_felica_error_type();
                all_felica_error_type.number_of_felica_error_types = number_of_felica_error_types.Ptr;
                all_felica_error_type.felica_error_type = felica_error_type.Ptr;

                bool ret = api.GetErrorTypeList(ref all_felica_error_type);

                FeliCaGetErrorTypeListResonseAction responseAction = new FeliCaGetErrorTypeListResonseAction();
                if (ret)
                {
                    // The count is the first four bytes as a UInt32, and the entries follow as
                    // four-byte integers. For example, a count of 3 reads 12 bytes and decodes
                    // offsets 0, 4 and 8. BitConverter uses the machine's byte order.
                    int number = (int)BitConverter.ToUInt32(number_of_felica_error_types.GetByte(4), 0);
                    byte[] types = felica_error_type.GetByte(number * 4);
                    string[] list = new string[number];
                    for (int i = 0; i < number; i++)
                    {
                        list[i] = string.Format("{0}", BitConverter.ToInt32(types, i * 4));
                    }
                    responseAction.status = "true";
                    responseAction.responses.number_of_felica_error_types = string.Format("{0}", number);
                    responseAction.responses.felica_error_type = list;
                }
                else
                {
                    responseAction.status = "false";
                    responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }

                string response = Utils.Xml.SerializeToXml(typeof(FeliCaGetErrorTypeListResonseAction), responseAction);
                response = Utils.Xml.RemoveXmlDeclaration(response);
                response = Utils.Xml.RemoveXmlScheme(response);
                return response + "\n";
            }
        }
    }
}
