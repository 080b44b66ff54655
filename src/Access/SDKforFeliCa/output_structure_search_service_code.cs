/*
 * Search output in which the counts are inline uint values paired with pointers to the service and
 * area code lists, while end_service_code_list has no count field of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_search_service_code
	{
		public uint number_of_service_codes;	// サービスコードリストのサービスコード数
		public IntPtr service_code_list;		// サービスコードリストの先頭アドレス
		public uint number_of_area_codes;		// エリアコードリストのエリアコード数
		public IntPtr area_code_list;			// エリアコードリストの先頭アドレス
		public IntPtr end_service_code_list;	// エンドサービスコードリストの先頭アドレス
	}
}
