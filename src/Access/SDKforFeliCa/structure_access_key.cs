using System;
using System.Runtime.InteropServices;
//c#のStructは構造体
// よってここでC#で見慣れたクラスの定義を書いたとしても、それは構造体になるので注意すること！
namespace FeliCaProxyService.Access.SDKforFeliCa
{
	// ☆注意☆
    // この構造体の定義 を .NET C# で行うのは 難しいので、
    // [DllImport("felica.dll")] の 関数定義内で 引数を ref IntPtr としている
    // パラメーターの指定方法はデバック等から、なんとなく感覚で扱うようにすること！

	// 構造体の各フィールドが IntPtr 型と定義されているのは、
	// C++側で ポインタで 定義されているので C#にとってアンマネージドな内容
	// → よって、C#側で型を直接宣言できない→ IntPtr にしている    
	[StructLayout( LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi )]
	public struct structure_access_key
	{
		/// <summary>
		/// Both keys are passed by pointer. The memory they reference must stay valid for the whole
		/// native call.
		/// </summary>
		public IntPtr group_service_key;	// グループサービスキー
		public IntPtr user_service_key;		// ユーザサービスキー
	}
}
