/*
 * Runs the real service executable under mono-service against a helper licence server, giving each
 * fixture a private temp directory, settings file and loopback ports. The constructor finds the
 * repository root, writes the settings file, starts both processes with an environment that
 * redirects the service's library, profile and card lookups, and returns once the service accepts
 * TCP connections. Dispose kills both processes and deletes the directory. xUnit creates one
 * instance for the "service" collection, so its test classes share one running service.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace FeliCaProxyService.Tests
{
    // Starts the licence-server stand-in and the service under mono-service, as the README's start command does.
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Unique per fixture (a 32-hex-digit GUID suffix), so parallel fixtures never share
        /// settings, lock file or card file.
        /// </summary>
        public readonly string WorkDirectory;
        public readonly string CardFile;
        public readonly int Port;
        private readonly Process licenceServer;
        private readonly Process service;

        public ServiceFixture()
            : this(null)
        {
        }

        // libraryDirectory: where the service looks for felica.dll and libkernel32.so instead of stubs/bin.
        internal ServiceFixture(string libraryDirectory)
        {
            // Walks up from the test output directory until a parent contains "stubs"; that
            // directory is the repository root.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            // For a base directory such as tests/bin/Debug/net48/ the parent name is "Debug", so
            // the service exe is looked up in src/bin/Debug/net48.
            string configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            string exe = Path.Combine(root, "src", "bin", configuration, "net48", "FeliCaProxyService.exe");

            WorkDirectory = Path.Combine(Path.GetTempPath(), "felica-proxy-" + Guid.NewGuid().ToString("N"));
            string profile = Path.Combine(WorkDirectory, "profile");
            string iniDirectory = Path.Combine(profile, "Application Data", "Sony Corporation", "FeliCa Proxy Service");
            // The settings file goes under the directory passed to the service as ALLUSERSPROFILE
            // below.
            Directory.CreateDirectory(iniDirectory);
            CardFile = Path.Combine(WorkDirectory, "card.txt");
            Port = FreePort();
            int licencePort = FreePort();
            // tcpports is the port the service listens on, which the readiness loop polls; auth
            // points at the licence server's loopback port.
            File.WriteAllText(Path.Combine(iniDirectory, "FeliCaProxy.ini"), string.Format(
                "[PARAM]\ntcpports={0}\nauth=http://127.0.0.1:{1}/account/user/user_check.php\n", Port, licencePort));

            string bin = Path.Combine(root, "stubs", "bin");
            licenceServer = Process.Start(new ProcessStartInfo(Path.Combine(bin, "licence-server"), licencePort.ToString()) { UseShellExecute = false });

            // --no-daemon keeps mono-service in the foreground so Kill in Dispose reaches it; the
            // lock file sits in the work directory so fixtures do not collide.
            ProcessStartInfo start = new ProcessStartInfo("mono-service",
                string.Format("--no-daemon -l:\"{0}\" \"{1}\"", Path.Combine(WorkDirectory, "service.lock"), exe));
            start.UseShellExecute = false;
            start.EnvironmentVariables["LD_LIBRARY_PATH"] = libraryDirectory ?? bin;
            // Makes Mono treat paths case-insensitively and accept backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["ALLUSERSPROFILE"] = profile;
            start.EnvironmentVariables["FELICA_CARD"] = CardFile;
            service = Process.Start(start);

            // Polls up to 100 times at 200 ms, about 20 seconds, for the service to accept a
            // connection.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new InvalidOperationException("the service did not start listening");
        }

        /// <summary>
        /// Binding port 0 lets the OS pick an unused loopback port, which is read back and released
        /// for the child process to bind.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Service first, then licence server; errors such as an already exited process are
            // ignored, and each gets up to 5 seconds to exit.
            foreach (Process process in new[] { service, licenceServer })
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch (Exception)
                {
                }
            }
            try
            {
                Directory.Delete(WorkDirectory, true);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Test classes marked [Collection("service")] share one fixture and do not run in parallel.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
