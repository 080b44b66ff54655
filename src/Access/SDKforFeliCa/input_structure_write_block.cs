/*
 * Write input in which number_of_blocks counts the entries behind block_list, and block_data is
 * passed by pointer alongside them.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct input_structure_write_block
	{
		public byte number_of_blocks;	// ブロック数
		public IntPtr block_list;		// ブロックリストの先頭アドレス
		public IntPtr block_data;		// ブロックデータ
	}
}
