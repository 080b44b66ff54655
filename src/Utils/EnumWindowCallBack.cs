/*
 * Callback shape that takes a window handle and an lParam and returns a bool.
 */
using System;

namespace FeliCaProxyService.Utils
{
	public delegate bool EnumWindowCallBack(IntPtr hwnd, IntPtr lParam);
	

}
