/*
 * Output layout whose two fields are both pointers, so both the response packet data and its
 * length are read through them.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_dumb
	{
		public IntPtr card_response_packet_data;	// カードからのレスポンスパケットデータ
		public IntPtr card_response_packet_length;	// カードからのレスポンスパケット長
	}
}
