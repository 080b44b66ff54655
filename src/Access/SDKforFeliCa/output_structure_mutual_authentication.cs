/*
 * Output layout of four pointers, so result_code, idi, pmi and idt are each read from the memory
 * they reference rather than stored inline.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_mutual_authentication
	{
		public IntPtr result_code;	// 結果コード
		public IntPtr idi;			// IDi
		public IntPtr pmi;			// PMi
		public IntPtr idt;			// IDt
	}
}
