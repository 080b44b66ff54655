using System.Reflection;
using System.Runtime.CompilerServices;

//
// 汎用情報はアセンブリ属性セットを通じて制御されています。
// アセンブリに関連した情報を変更するには、
// これらの属性値を変更してください。
//

[assembly: AssemblyTitle("FeliCaProxyService")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("FeliCaProxyService")]
[assembly: AssemblyCopyright("Copyright © 2006")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

//
// アセンブリのバージョン情報は次の４つの値で構成されています:
//
//      メジャー バージョン
//      マイナー バージョン 
//      ビルド番号
//      Revision
//

[assembly: AssemblyVersion("1.0.0.0")]
