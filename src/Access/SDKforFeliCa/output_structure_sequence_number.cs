/*
 * Single-pointer output layout through which the sequence number is read.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_sequence_number
	{
		public IntPtr sequence_number;		// シーケンス番号
	}
}
