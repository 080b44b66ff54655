/*
 * Input layout made of two buffer sizes and an index offset, with no pointer fields, so it needs
 * no System import.
 */
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct input_structure_search_service_code
	{
		public uint buffer_size_of_area_codes;			// エリアコードのバッファサイズ
		public uint buffer_size_of_service_codes;		// サービスコードのバッファサイズ
		public ushort offset_of_area_service_index;		// エリア／サービスインデックスのオフセット
	}
}
