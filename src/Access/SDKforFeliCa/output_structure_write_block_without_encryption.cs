/*
 * Has the same two status-flag pointers as output_structure_write_block, but as a separate type
 * for the unencrypted write.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_write_block_without_encryption
	{
		public IntPtr status_flag_1;	// ステータスフラグ 1
		public IntPtr status_flag_2;	// ステータスフラグ 2
	}
}
