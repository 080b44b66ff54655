/*
 * Fetches both the FeliCa and the reader/writer error type lists in one FeliCaApi call and returns
 * them as XML. Each list gets its own unmanaged count slot and entry buffer, whose pointers go
 * into two structures passed by reference. After success, each count is read as a UInt32, and that
 * many four-byte entries are decoded into decimal strings. On failure, only the status and error
 * code are filled. The buffers are freed when the using block ends, after the response has been
 * serialized.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class GetErrorTypesList
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            FeliCaGetErrorTypesListRequestAction requestAction = (FeliCaGetErrorTypesListRequestAction)Utils.Xml.DeserializeFromXml(typeof(FeliCaGetErrorTypesListRequestAction), xmlRequestString);

            FeliCaApi api = FeliCaApi.GetInstance();

            // There are four buffers: a UInt32 count and room for 256 Int32 entries for each of
            // the two lists.
            using (IntPtrMemory number_of_felica_error_types = new IntPtrMemory(typeof(UInt32), 1))
            using (IntPtrMemory felica_error_type = new IntPtrMemory(typeof(Int32), 256))
            using (IntPtrMemory number_of_rw_error_types = new IntPtrMemory(typeof(UInt32), 1))
            using (IntPtrMemory rw_error_type = new IntPtrMemory(typeof(Int32), 256))
            {
                structure_all_felica_error_type all_felica_error_type = new structure_all_felica_error_type();
                structure_all_rw_error_type all_rw_error_type = new structure_all_rw_error_type();
                all_felica_error_type.number_of_felica_error_types = number_of_felica_error_types.Ptr;
                all_felica_error_type.felica_error_type = felica_error_type.Ptr;
                all_rw_error_type.number_of_rw_error_types = number_of_rw_error_types.Ptr;
                all_rw_error_type.rw_error_type = rw_error_type.Ptr;

                bool ret = api.GetErrorTypesList(ref all_felica_error_type, ref all_rw_error_type);

                FeliCaGetErrorTypesListResonseAction responseAction = new FeliCaGetErrorTypesListResonseAction();
                if (ret)
                {
                    // Decode the FeliCa list: the count comes from the first four bytes, then
                    // count times four bytes of entries follow. For example, a count of 2 reads 8
                    // bytes and decodes offsets 0 and 4 in machine byte order.
                    int felicaNumber = (int)BitConverter.ToUInt32(number_of_felica_error_types.GetByte(4), 0);
                    byte[] felicaTypes = felica_error_type.GetByte(felicaNumber * 4);
                    string[] felicaList = new string[felicaNumber];
                    for (int i = 0; i < felicaNumber; i++)
                    {
                        felicaList[i] = string.Format("{0}", BitConverter.ToInt32(felicaTypes, i * 4));
                    }
                    // The reader/writer list is decoded the same way from its own buffers; a count
                    // of 0 gives an empty array.
                    int rwNumber = (int)BitConverter.ToUInt32(number_of_rw_error_types.GetByte(4), 0);
                    byte[] rwTypes = rw_error_type.GetByte(rwNumber * 4);
                    string[] rwList = new string[rwNumber];
                    for (int i = 0; i < rwNumber; i++)
                    {
                        rwList[i] = string.Format("{0}", BitConverter.ToInt32(rwTypes, i * 4));
                    }
                    responseAction.status = "true";
                    responseAction.responses.number_of_felica_error_types = string.Format("{0}", felicaNumber);
                    responseAction.responses.felica_error_type = felicaList;
                    responseAction.responses.number_of_rw_error_types = string.Format("{0}", rwNumber);
                    responseAction.responses.rw_error_type = rwList;
                }
                else
                {
                    responseAction.status = "false";
                    responseAction.responses.error_code = string.Format("{0},{1},{2}", api.felicaError[0], api.rwError[0], "0");
                }

                string response = Utils.Xml.SerializeToXml(typeof(FeliCaGetErrorTypesListResonseAction), responseAction);
                response = Utils.Xml.RemoveXmlDeclaration(response);
                response = Utils.Xml.RemoveXmlScheme(response);
                return response + "\n";
            }
        }
    }
}
