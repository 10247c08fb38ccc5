using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ValnoTro.Tests
{
    public class EndToEndTests
    {
        /// <summary>
        /// The README's start command, in a folder of its own: the window updates bin/ from the
        /// stub server, then starts the main program stand-in with the updater's argument.
        /// </summary>
        [Fact]
        public void StartCommandInstallsTheUpdateAndStartsTheMainProgram()
        {
            string app = StubUpdateServer.NewFolder();
            ProcessStartInfo start = new ProcessStartInfo("bash", string.Format("\"{0}\" e2e-option", Path.Combine(StubUpdateServer.RepoRoot, "stubs", "start.sh"))) { UseShellExecute = false };
            start.EnvironmentVariables["APP_DIR"] = app;
            // A free port lets runs share a machine without clashing.
            start.EnvironmentVariables["PORT"] = StubUpdateServer.FreePort().ToString();
            using (Process process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(300000), "start.sh did not end");
                Assert.Equal(0, process.ExitCode);
            }

            string started = Path.Combine(app, "bin", "started.txt");
            // The main program may still be starting after the script exits, so this polls for up
            // to 30 seconds (300 × 100 ms). If the file never appears, the final read throws.
            for (int i = 0; i < 300 && File.Exists(started) == false; i++)
                Thread.Sleep(100);
            Assert.Equal(File.ReadAllBytes(Path.Combine(app, "served", "DormeriaMAILClear.exe")), File.ReadAllBytes(Path.Combine(app, "bin", "DormeriaMAILClear.exe")));
            Assert.Equal(File.ReadAllText(Path.Combine(app, "served", "data", "readme.txt")), File.ReadAllText(Path.Combine(app, "bin", "data", "readme.txt")));
            Assert.Equal("e2e-option", File.ReadAllText(started).Trim());
        }
    }
}
