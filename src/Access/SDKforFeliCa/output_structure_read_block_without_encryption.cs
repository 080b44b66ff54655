/*
 * Field-for-field identical to output_structure_read_block but declared as a distinct type, so one
 * cannot be passed in place of the other.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_read_block_without_encryption
	{
		public IntPtr status_flag_1;				// ステータスフラグ 1
		public IntPtr status_flag_2;				// ステータスフラグ 2
		public IntPtr result_number_of_blocks;		// 読み出したブロック数
		public IntPtr block_data;					// ブロックデータ
	}
}
