/*
 * Joins the request_service fields (card_idm, service count and list) with the write_block fields
 * (block count, list and data) in one sequential layout.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct input_structure_write_block_without_encryption
	{
		public IntPtr card_idm;				// 製造ID
		public byte number_of_services;		// サービスコードリストのサービス数
		public IntPtr service_code_list;	// サービスコードリストの先頭アドレス
		public byte number_of_blocks;		// ブロック数
		public IntPtr block_list;			// ブロックリストの先頭アドレス
		public IntPtr block_data;			// ブロックデータ
	}
}
