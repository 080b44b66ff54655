/*
 * Unlike most output layouts here, the system code count is an inline byte, while the list itself
 * is reached by pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_request_system_code
	{
		public byte number_of_system_codes;		// システムコードリストのシステムコード数
		public IntPtr system_code_list;			// システムコードリストの先頭アドレス
	}
}
