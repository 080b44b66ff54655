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
	public struct structure_reader_writer_mode_list_2
	{
		/// <summary>
		/// Same layout as structure_reader_writer_mode_list: 64 bytes on 64-bit and 32 on 32-bit.
		/// Each count is paired with the pointer after it.
		/// </summary>
		public uint number_of_port_names;		// ポート名リストのポート名数
		public IntPtr port_name_list;			// ポート名リストの先頭アドレス
		public uint number_of_baud_rates;		// ボーレートリストのボーレート数
		public IntPtr baud_rate_list;			// ボーレートリストの先頭アドレス
		public uint number_of_kars;				// Karリストの文字列数
		public IntPtr kar_list;					// Karリストの先頭アドレス
		public uint number_of_kbrs;				// Kbrリストの文字列数
		public IntPtr kbr_list;					// Kbrリストの先頭アドレス
	}
}
