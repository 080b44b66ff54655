/*
 * Holds the folder suffix and file name of the proxy DLL as compile-time constants.
 */
namespace FeliCaProxyService.Status.FeliCaProxyDll
{
    class Const
    {
        public const string Path = @"\Sony\FeliCa Proxy Service\bin\";
        public const string FileName = @"FeliCaProxy.dll";
    }
}
