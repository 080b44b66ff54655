/*
 * Output layout holding one pointer to the resulting service count and another to the service key
 * version list.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct output_structure_request_service
	{
		public IntPtr result_number_of_services;	// 結果のサービス数
		public IntPtr service_key_version_list;		// サービスキーバージョンリスト
	}
}
