/*
 * Sequential 8-byte-packed input layout in which number_of_services gives the length of the list
 * that service_code_list points to.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct input_structure_request_service
	{
		public IntPtr card_idm;				// 製造ID
		public byte number_of_services;		// サービスコードリストのサービス数
		public IntPtr service_code_list;	// サービスコードリストの先頭アドレス
	}
}
