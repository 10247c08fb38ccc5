/*
 * Runs the updater window end to end against a StubUpdateServer on _port. The port is chosen up
 * front so the settings file can name it before anything listens there. RunUpdater copies the
 * test's build output into app\bin, starts ValnoTro.exe on an STA thread in a new AppDomain, and
 * polls a RetryBox made in that domain, pressing whatever the test's answer returns. Each test
 * then checks how often it was asked and that the served file landed under bin.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ValnoTro.Tests
{
    /// <summary>
    /// Runs ValnoTro.exe as a user starts it, from app\bin with app\conf\.xml beside it, in an
    /// AppDomain of its own, and answers its "Retry?" box from there.
    /// </summary>
    public class UpdateWindowTests
    {
        readonly string _app = StubUpdateServer.NewFolder();
        readonly string _served = StubUpdateServer.NewFolder();
        readonly int _port = StubUpdateServer.FreePort();

        /// <summary>
        /// Made inside the updater's AppDomain, where its forms are.
        /// </summary>
        public class RetryBox : MarshalByRefObject
        {
            /// <summary>
            /// The box pressed last is skipped while it is still visible, so one box is not pressed
            /// twice.
            /// </summary>
            Form _answered;

            public bool IsOpen
            {
                get { return Find() != null; }
            }

            public void Press(DialogResult result)
            {
                _answered = Find();
                // Invoke runs the change on the thread that owns the form, and setting
                // DialogResult closes a modal form.
                _answered.Invoke(new Action(() => _answered.DialogResult = result));
            }

            Form Find()
            {
                foreach (Form form in Application.OpenForms)
                    if (form.Text == "UpdateFailed" && form.Visible && form != _answered)
                        return form;
                return null;
            }
        }

        void WriteSettings(string mode, string update)
        {
            Directory.CreateDirectory(Path.Combine(_app, "conf"));
            // The Mode and Update fragments go in unescaped, in the layout with a root Profile
            // element that the Xml profile reads.
            File.WriteAllText(Path.Combine(_app, "conf", ".xml"), string.Format("<Profile><Mode>{0}</Mode><Update>{1}</Update></Profile>", mode, update));
        }

        /// <summary>
        /// Runs the updater until its window closes. Each "Retry?" box gets the button that
        /// answer returns.
        /// </summary>
        void RunUpdater(Func<DialogResult> answer)
        {
            string bin = Path.Combine(_app, "bin");
            Directory.CreateDirectory(bin);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));

            AppDomain domain = AppDomain.CreateDomain("ValnoTro", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "ValnoTro.exe.config") });
            // ExecuteAssembly blocks until the program's Main returns, so while this thread is
            // alive the updater is still running.
            Thread window = new Thread(() => domain.ExecuteAssembly(Path.Combine(bin, "ValnoTro.exe"), new[] { "option" }));
            window.SetApartmentState(ApartmentState.STA);
            window.Start();
            // Loaded from bin, as ValnoTro.exe is.
            RetryBox box = (RetryBox)domain.CreateInstanceAndUnwrap(typeof(RetryBox).Assembly.FullName, typeof(RetryBox).FullName);
            // Up to 600 rounds, sleeping 100 ms only when no box is open, so roughly a minute of
            // waiting.
            for (int i = 0; i < 600 && window.IsAlive; i++)
            {
                if (box.IsOpen)
                    box.Press(answer());
                else
                    Thread.Sleep(100);
            }
            Assert.True(window.Join(10000), "the window did not close");
        }

        [Fact]
        public void YesToRetryRunsTheUpdateAgain()
        {
            StubUpdateServer.Serve(_served, "data/readme.txt", "data/readme.txt");
            // Nothing listens on _port yet, so the first run fails and raises the box.
            WriteSettings("", string.Format("<ClientUri>http://127.0.0.1:{0}/</ClientUri>", _port));
            int asked = 0;
            StubUpdateServer server = null;

            // The first answer starts the server and says Yes. Any later box would get No and
            // raise asked above 1.
            RunUpdater(() =>
            {
                if (asked++ > 0)
                    return DialogResult.No;
                server = new StubUpdateServer(_served, _port);
                return DialogResult.Yes;
            });
            server.Dispose();

            Assert.Equal(1, asked);
            Assert.Equal("data/readme.txt", File.ReadAllText(Path.Combine(_app, "bin", "data", "readme.txt")));
        }

        [Fact]
        public void NetDivisionWithoutSslUpdatesFromNetDivisionIPOverHttp()
        {
            StubUpdateServer.Serve(_served, "inetplusAdmin/server/web/data/readme.txt", "inetplusAdmin/server/web/data/readme.txt");
            // The Update section is left empty. The test expects the file served under
            // inetplusAdmin/server/web/ to land at bin/data, fetched over http from NetDivisionIP.
            WriteSettings(string.Format("<IsNetDivision>True</IsNetDivision><SignalServerSSLUse>False</SignalServerSSLUse><NetDivisionIP>127.0.0.1:{0}</NetDivisionIP>", _port), "");
            int asked = 0;

            using (new StubUpdateServer(_served, _port))
                RunUpdater(() => { asked++; return DialogResult.No; });

            // The server runs from the start, so no retry box should appear.
            Assert.Equal(0, asked);
            Assert.Equal("inetplusAdmin/server/web/data/readme.txt", File.ReadAllText(Path.Combine(_app, "bin", "data", "readme.txt")));
        }
    }
}
