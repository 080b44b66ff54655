/*
 * Single-field sequential input layout that carries only a pointer to the card_idm bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct input_structure_request_system_code
	{
		public IntPtr card_idm;		// 製造ID
	}
}
