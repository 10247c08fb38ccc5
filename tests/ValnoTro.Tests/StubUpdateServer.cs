using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ValnoTro.Tests
{
    /// <summary>
    /// Runs stubs/update_server.py over a folder on a free port of 127.0.0.1 until disposed.
    /// </summary>
    sealed class StubUpdateServer : IDisposable
    {
        public static readonly string RepoRoot = FindRepoRoot();

        readonly Process _process;

        public StubUpdateServer(string folder) : this(folder, FreePort())
        {
        }

        public StubUpdateServer(string folder, int port)
        {
            RootUri = string.Format("http://127.0.0.1:{0}/", port);
            _process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" \"{1}\" {2}", Path.Combine(RepoRoot, "stubs", "update_server.py"), folder, port)) { UseShellExecute = false });
            // Polls by connecting up to 100 times, 100 ms apart, about ten seconds, and returns
            // even if the port never opens.
            for (int i = 0; i < 100 && IsListening(port) == false; i++)
                Thread.Sleep(100);
        }

        public string RootUri { get; private set; }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Binding to port 0 lets the system pick a free port, which is read back and then
            // released.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Writes text to the file name ('/'-separated) under folder, making its folders.
        /// </summary>
        public static void Serve(string folder, string name, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, name)));
            File.WriteAllText(Path.Combine(folder, name), text);
        }

        public static string NewFolder()
        {
            // Each call yields a new folder, named by a 32-digit GUID, under ValnoTro.Tests in the
            // temp folder.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ValnoTro.Tests", Guid.NewGuid().ToString("N"))).FullName;
        }

        static bool IsListening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static string FindRepoRoot()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (File.Exists(Path.Combine(folder.FullName, "ValnoTro.slnx")) == false)
                folder = folder.Parent;
            return folder.FullName;
        }
    }
}
