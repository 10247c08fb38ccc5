/*
 * Run carries out one update pass. GetUpdateFiles fetches the list and keeps only the entries
 * whose LocalRoot file fails IsIntact. The loop then calls Download for each entry, which fetches
 * the file into LocalDownloadRoot and checks it by the same IsIntact rule, and only after that is
 * every file copied over LocalRoot. FileTransfering fires before each download, then
 * FileTransfered and UpdateProgressChanged fire after it with one shared snapshot. Cancel only
 * sets a flag, which ThrowIfCanceled turns into an exception between files. Any exception from the
 * list, a download, the check, the copy or any handler except UpdateCompleted's ends up in the
 * final UpdateCompletedEventArgs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Xml;

namespace InsideBankC.App.Updater
{
    /// <summary>
    /// Reads the update list at RootUri + UpdateListFileName, downloads every listed file that is
    /// missing or differs under LocalRoot into LocalDownloadRoot, and copies them into LocalRoot
    /// only once all of them have arrived intact. Run is synchronous and raises its events on the
    /// calling thread; every run ends in exactly one UpdateCompleted.
    /// </summary>
    public class AutoUpdater : Component
    {
        /// <summary>
        /// Volatile because Cancel may be called from another thread while Run loops. It is set and
        /// never cleared here, so after one cancel every later Run on this object ends canceled.
        /// </summary>
        volatile bool _canceled = false;

        #region Constructor
        public AutoUpdater()
        {
        }

        public AutoUpdater(IContainer container)
        {
            // Adding to the container lets it dispose this component with its other components.
            container.Add(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Names are appended by plain concatenation, so this must end with '/': RootUri "R/" plus
        /// the name "data/readme.txt" gives "R/data/readme.txt".
        /// </summary>
        public string RootUri { get; set; }
        public string UpdateListFileName { get; set; }
        /// <summary>
        /// Combined with the list's '/'-separated names through Path.Combine, so nested names land
        /// in subfolders of this root.
        /// </summary>
        public string LocalRoot { get; set; }
        public string LocalDownloadRoot { get; set; }

        /// <summary>
        /// List entry names that are never updated, separated by ';'.
        /// </summary>
        public string UpdateIgnoreFiles { get; set; }
        #endregion

        #region Events
        public event EventHandler<FileTransferingEventArgs> FileTransfering;
        public event EventHandler<FileTransferedEventArgs> FileTransfered;
        public event EventHandler<UpdateProgressChangedEventArgs> UpdateProgressChanged;
        public event EventHandler<UpdateCompletedEventArgs> UpdateCompleted;

        /// <summary>
        /// A snapshot made for each event, so a handler that reads it later still sees that
        /// event's file.
        /// </summary>
        public class TransferingInfo
        {
            /// <summary>
            /// Built only inside Run's loop, where the file count is at least 1, so
            /// FileCountPercent never divides by zero there.
            /// </summary>
            public TransferingInfo(int totalFileCount, int transferedFileCount, string currentLocalPath)
            {
                TotalFileCount = totalFileCount;
                TransferedFileCount = transferedFileCount;
                CurrentLocalPath = currentLocalPath;
            }

            public int TotalFileCount { get; private set; }
            public int TransferedFileCount { get; private set; }
            public string CurrentLocalPath { get; private set; }

            public int FileCountPercent
            {
                // Integer division truncates, so 1 file of 3 reports 33.
                get { return TransferedFileCount * 100 / TotalFileCount; }
            }
        }

        public class TransferEventArgs : EventArgs
        {
            public TransferEventArgs(TransferingInfo info)
            {
                TransferingInfo = info;
            }

            public TransferingInfo TransferingInfo { get; private set; }
        }

        public class FileTransferingEventArgs : TransferEventArgs
        {
            public FileTransferingEventArgs(TransferingInfo info) : base(info) { }
        }

        public class FileTransferedEventArgs : TransferEventArgs
        {
            public FileTransferedEventArgs(TransferingInfo info) : base(info) { }
        }

        public class UpdateProgressChangedEventArgs : TransferEventArgs
        {
            public UpdateProgressChangedEventArgs(TransferingInfo info) : base(info) { }
        }

        /// <summary>
        /// A cancelled run is an error too: IsError and IsCanceled are then both true.
        /// </summary>
        public class UpdateCompletedEventArgs : EventArgs
        {
            public UpdateCompletedEventArgs(bool isError, bool isCanceled, string message)
            {
                IsError = isError;
                IsCanceled = isCanceled;
                Message = message;
            }

            public bool IsError { get; private set; }
            public bool IsCanceled { get; private set; }
            public string Message { get; private set; }
        }
        #endregion

        #region Run & Cancel
        /// <summary>
        /// Blocks the caller for the list download, every file download and the copy.
        /// </summary>
        public void Run()
        {
            UpdateCompletedEventArgs result;
            try
            {
                List<RemoteFile> files = GetUpdateFiles();
                for (int i = 0; i < files.Count; i++)
                {
                    // Checked before each file, so a cancel during a download takes effect only
                    // once that download has finished.
                    ThrowIfCanceled();
                    RemoteFile file = files[i];
                    // i is the number of files already done, so the first file reports 0
                    // transferred.
                    OnEvent(FileTransfering, new FileTransferingEventArgs(new TransferingInfo(files.Count, i, file.LocalPath)));

                    Download(file);

                    // One snapshot is shared by the next two events, with i + 1 counting the file
                    // just finished.
                    TransferingInfo info = new TransferingInfo(files.Count, i + 1, file.LocalPath);
                    OnEvent(FileTransfered, new FileTransferedEventArgs(info));
                    OnEvent(UpdateProgressChanged, new UpdateProgressChangedEventArgs(info));
                }

                // Nothing reaches LocalRoot before every file is downloaded and checked.
                ThrowIfCanceled();
                // Files overwrite their LocalRoot copies in list order. An exception here goes to
                // the general catch below.
                foreach (RemoteFile file in files)
                {
                    // Creates the subfolders that nested names need, since File.Copy does not
                    // create them.
                    Directory.CreateDirectory(Path.GetDirectoryName(file.LocalPath));
                    File.Copy(file.LocalDownloadPath, file.LocalPath, true);
                }
                result = new UpdateCompletedEventArgs(false, false, string.Format("{0} file(s) updated", files.Count));
            }
            catch (OperationCanceledException)
            {
                // This catch comes before the general one, which would otherwise take the cancel
                // and report it as a plain error.
                result = new UpdateCompletedEventArgs(true, true, "Update canceled");
            }
            catch (Exception e)
            {
                result = new UpdateCompletedEventArgs(true, false, e.Message);
            }
            // This call is outside the try, so an exception thrown by an UpdateCompleted handler
            // reaches Run's caller.
            OnEvent(UpdateCompleted, result);
        }

        /// <summary>
        /// Takes effect before the next file and before the install; the file in transfer is
        /// finished first.
        /// </summary>
        public void Cancel()
        {
            _canceled = true;
        }

        void ThrowIfCanceled()
        {
            if (_canceled)
                throw new OperationCanceledException();
        }

        /// <summary>
        /// The event's delegate is passed in as a value, so the null check and the call use the
        /// same handler list.
        /// </summary>
        void OnEvent<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region Functions
        /// <summary>
        /// Entries whose local file is missing or differs in length or hash, less the ignored
        /// ones. Name is the '/'-separated path under RootUri and under both local roots.
        /// </summary>
        List<RemoteFile> GetUpdateFiles()
        {
            string listUri = RootUri + UpdateListFileName;
            try
            {
                XmlDocument list = new XmlDocument();
                // The list is read whole into memory and then parsed.
                using (WebClient client = new WebClient())
                    list.Load(new MemoryStream(client.DownloadData(listUri)));

                // A null setting becomes one empty name. Matching is exact and case-sensitive
                // against each Name attribute, so "a.dll;b.dll" skips exactly those two entries.
                string[] ignoreFiles = (UpdateIgnoreFiles ?? string.Empty).Split(';');
                List<RemoteFile> files = new List<RemoteFile>();
                // Only File children of a FileList root count. A missing Length or LastWriteTime
                // yields an empty string, whose parse throws and is wrapped below.
                foreach (XmlElement entry in list.SelectNodes("/FileList/File"))
                {
                    string name = entry.GetAttribute("Name");
                    if (Array.IndexOf(ignoreFiles, name) >= 0)
                        continue;

                    RemoteFile file = new RemoteFile
                    {
                        FileName = name,
                        Uri = RootUri + name,
                        LocalPath = Path.Combine(LocalRoot, name),
                        LocalDownloadPath = Path.Combine(LocalDownloadRoot, name),
                        Length = long.Parse(entry.GetAttribute("Length"), CultureInfo.InvariantCulture),
                        LastWriteTime = DateTime.Parse(entry.GetAttribute("LastWriteTime"), CultureInfo.InvariantCulture),
                        Hash = entry.GetAttribute("Hash"),
                    };
                    // Optional attributes keep their defaults when absent.
                    if (entry.HasAttribute("CodeSign"))
                        file.CodeSign = bool.Parse(entry.GetAttribute("CodeSign"));
                    if (entry.HasAttribute("CompressedLength"))
                        file.CompressedLength = long.Parse(entry.GetAttribute("CompressedLength"), CultureInfo.InvariantCulture);

                    // Existence is tested first because IsIntact reads FileInfo.Length, which
                    // throws for a missing file.
                    if (File.Exists(file.LocalPath) == false || IsIntact(file.LocalPath, file) == false)
                        files.Add(file);
                }
                return files;
            }
            catch (Exception e)
            {
                // Network, XML and parse failures all become one InvalidDataException naming the
                // list URI, whose message Run reports.
                throw new InvalidDataException(string.Format("Update list {0}: {1}", listUri, e.Message), e);
            }
        }

        void Download(RemoteFile file)
        {
            // DownloadFile does not create folders, so the nested folder for the name must exist
            // first.
            Directory.CreateDirectory(Path.GetDirectoryName(file.LocalDownloadPath));
            try
            {
                using (WebClient client = new WebClient())
                    client.DownloadFile(file.Uri, file.LocalDownloadPath);
            }
            catch (WebException e)
            {
                // Only WebException is rewrapped to add the URI. Other exceptions reach Run
                // unchanged.
                throw new WebException(string.Format("Download {0}: {1}", file.Uri, e.Message), e);
            }

            // A mismatch aborts the whole run before anything is copied into LocalRoot.
            if (IsIntact(file.LocalDownloadPath, file) == false)
                throw new InvalidDataException(string.Format("Download {0}: length or hash differs from the update list", file.Uri));
        }

        /// <summary>
        /// Hash is the MD5 of the file in hex, compared without regard to case.
        /// </summary>
        static bool IsIntact(string path, RemoteFile file)
        {
            // Length is compared first, so a file of the wrong size is never hashed.
            if (new FileInfo(path).Length != file.Length)
                return false;

            // BitConverter gives dash-separated uppercase pairs. Removing the dashes leaves 32 hex
            // characters, and the case-insensitive compare accepts a lowercase list hash.
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
                return string.Equals(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", ""), file.Hash, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
