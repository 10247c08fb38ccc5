/*
 * Drives AutoUpdater against a served folder and checks what ends up in a local folder. xUnit
 * builds a new instance for each test, so every test gets its own empty _served and _local folders
 * and fresh event records. NewUpdater points the updater at _local and records its events into
 * fields. RunAgainstServer serves _served for one Run and hands each FileTransfered to the test,
 * which can change served files or cancel mid-run. The asserts read _completed right after Run
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InsideBankC.App.Updater;
using Xunit;

namespace ValnoTro.Tests
{
    public class AutoUpdaterTests
    {
        readonly string _served = StubUpdateServer.NewFolder();
        readonly string _local = StubUpdateServer.NewFolder();
        readonly List<int> _progress = new List<int>();
        int _transfering;
        AutoUpdater.UpdateCompletedEventArgs _completed;

        AutoUpdater NewUpdater(string rootUri)
        {
            // ignored.txt is in this ';'-separated list, which is why the first test expects its
            // local text to stay.
            AutoUpdater updater = new AutoUpdater { RootUri = rootUri, UpdateListFileName = "fileList.xml", LocalRoot = _local, LocalDownloadRoot = Path.Combine(_local, "download"), UpdateIgnoreFiles = "other.txt;ignored.txt" };
            updater.FileTransfering += (s, e) => _transfering++;
            // With two files to fetch, as in the first test, this records 50 and then 100.
            updater.UpdateProgressChanged += (s, e) => _progress.Add(e.TransferingInfo.FileCountPercent);
            updater.UpdateCompleted += (s, e) => _completed = e;
            return updater;
        }

        void RunAgainstServer(Action<AutoUpdater> onFileTransfered)
        {
            using (StubUpdateServer server = new StubUpdateServer(_served))
            {
                AutoUpdater updater = NewUpdater(server.RootUri);
                // Added after NewUpdater so the callback can reach the updater itself, as the
                // cancel test does.
                updater.FileTransfered += (s, e) => onFileTransfered(updater);
                updater.Run();
            }
        }

        void Serve(string name, string text)
        {
            StubUpdateServer.Serve(_served, name, text);
        }

        [Fact]
        public void RunInstallsNewAndChangedFilesOnly()
        {
            Serve("data/new.txt", "new");
            Serve("changed.txt", "changed on the server");
            Serve("same.txt", "same");
            Serve("ignored.txt", "ignored on the server");
            File.WriteAllText(Path.Combine(_local, "changed.txt"), "old");
            File.WriteAllText(Path.Combine(_local, "same.txt"), "same");
            File.WriteAllText(Path.Combine(_local, "ignored.txt"), "local");
            int transfered = 0;

            // Only new.txt and changed.txt count: same.txt already holds the served text, and
            // ignored.txt is listed in UpdateIgnoreFiles.
            RunAgainstServer(updater => transfered++);

            Assert.False(_completed.IsError, _completed.Message);
            Assert.Equal("new", File.ReadAllText(Path.Combine(_local, "data", "new.txt")));
            Assert.Equal("changed on the server", File.ReadAllText(Path.Combine(_local, "changed.txt")));
            Assert.Equal("local", File.ReadAllText(Path.Combine(_local, "ignored.txt")));
            Assert.Equal(2, _transfering);
            Assert.Equal(2, transfered);
            Assert.Equal(new[] { 50, 100 }, _progress);
        }

        [Fact]
        public void UnreachableServerFailsWithMessage()
        {
            // No server is started, so nothing listens on the free port. The failure must name the
            // list file and leave _local empty, download folder included.
            NewUpdater(string.Format("http://127.0.0.1:{0}/", StubUpdateServer.FreePort())).Run();

            Assert.True(_completed.IsError);
            Assert.False(_completed.IsCanceled);
            Assert.Contains("fileList.xml", _completed.Message);
            Assert.Empty(Directory.GetFileSystemEntries(_local));
        }

        [Fact]
        public void FileChangedAfterTheListFailsTheRunAndInstallsNothing()
        {
            Serve("a.txt", "a");
            Serve("b.txt", "b");

            // Runs after each transfered file, so once a.txt is fetched, b.txt on the server no
            // longer has the content it had when listed.
            RunAgainstServer(updater => File.AppendAllText(Path.Combine(_served, "b.txt"), " changed"));

            Assert.True(_completed.IsError);
            Assert.False(_completed.IsCanceled);
            Assert.Contains("b.txt", _completed.Message);
            Assert.False(File.Exists(Path.Combine(_local, "a.txt")));
        }

        [Fact]
        public void CancelStopsBeforeTheNextFileAndInstallsNothing()
        {
            Serve("a.txt", "a");
            Serve("b.txt", "b");

            // Cancelling from the first FileTransfered means only one file starts (_transfering is
            // 1), and a cancel is reported as an error too.
            RunAgainstServer(updater => updater.Cancel());

            Assert.True(_completed.IsError);
            Assert.True(_completed.IsCanceled);
            Assert.Equal(1, _transfering);
            Assert.False(File.Exists(Path.Combine(_local, "a.txt")));
        }
    }
}
