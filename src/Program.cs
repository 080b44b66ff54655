/*
 * Entry point that hands a single FeliCaProxyService instance to ServiceBase.Run, which blocks
 * while the Windows service runs.
 */
using System.ServiceProcess;

namespace FeliCaProxyService
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new FeliCaProxyService() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
