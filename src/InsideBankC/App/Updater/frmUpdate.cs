/*
 * Shows a progress window while an AutoUpdater brings the application files up to date, then
 * either starts the main executable or closes. The constructor builds one of two hand-written
 * layouts, chosen by the configured culture, and wires a BackgroundWorker. Load then creates the
 * updater from Configuration values in m_SetUpdate and starts the worker, whose DoWork calls Run.
 * The updater's four events drive the labels, progress bar and file list, each marshalling its
 * changes onto the UI thread. UpdateCompleted decides how the window ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace InsideBankC.App.Updater
{
    public class frmUpdate : Form
    {
        System.Threading.Timer UpdateTimer = null;
        /// <summary>
        /// Despite its name this is an AutoUpdater object, not a thread. It stays null until Load
        /// runs m_SetUpdate, and DoWork, the retry path and RequestCancel all dereference it.
        /// </summary>
        AutoUpdater UpdaterThread = null;
        BackgroundWorker UpdaterMonitoringThread = new BackgroundWorker();
        bool Canceled = false;
        int UpdateTried = 3;
        bool UpdateAuto = true;
        /// <summary>
        /// Holds the first command-line argument, or an empty string when none was given. It is
        /// handed unchanged to the main program as its arguments.
        /// </summary>
        string strRestartOption = "";

        private System.ComponentModel.IContainer components;
        private AutoUpdater autoUpdater1;
        private System.Windows.Forms.ProgressBar pgbStatus;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMessageLabel;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblCurrentDownload;
        private System.Windows.Forms.Label lblFilesLabel;
        private System.Windows.Forms.Label lblCurrentFile;
        private System.Windows.Forms.ListBox lstFiles;

        #region CultureCode
        /// <summary>
        /// Compared with == against Configuration.AppCultureCode, which is an exact, case-sensitive
        /// match. ja-JP selects the Japanese layout and messages, while ja-jp or any other value
        /// gets the default ones.
        /// </summary>
        public static class CultureCode
        {
            public static readonly string Korean = "ko-KR";
            public static readonly string Japan = "ja-JP";
        }
        #endregion

        #region Constructor & Initialize Method
        /// <summary>
        /// Reading Configuration here is the first use of that class. A settings file that cannot
        /// be opened therefore surfaces as a TypeInitializationException from this constructor.
        /// Exactly one layout builder runs, so the controls and the Click and Load handlers are
        /// created and attached once.
        /// </summary>
        public frmUpdate(string[] args)
        {
            if (Configuration.AppCultureCode == CultureCode.Japan)
                UpdateForm_JP();
            else
                UpdateForm();
            
            // Event attach
            UpdaterMonitoringThread.ProgressChanged += new ProgressChangedEventHandler(UpdaterMonitoringThread_ProgressChanged);
            // The ProgressChanged and RunWorkerCompleted handlers are empty. Progress reaches the
            // form through the updater's own events instead.
            UpdaterMonitoringThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdaterMonitoringThread_RunWorkerCompleted);
            UpdaterMonitoringThread.DoWork += new DoWorkEventHandler(UpdaterMonitoringThread_DoWork);

            // Cancel support
            UpdaterMonitoringThread.WorkerReportsProgress = true;
            // Cancellation support lets CancelAsync be called without throwing. CancelAsync only
            // sets CancellationPending, which DoWork never reads, so stopping the download rests
            // on UpdaterThread.Cancel.
            UpdaterMonitoringThread.WorkerSupportsCancellation = true;

            // Default control value
            pgbStatus.Maximum = 100;
            lblMessage.Text = string.Empty;
            lblCurrentDownload.Text = string.Empty;
            StartPosition = FormStartPosition.CenterScreen;

            if (args.Length > 0)
                strRestartOption = args[0];
        }

        /// <summary>
        /// Makes three separate synchronous Invoke calls, so the raising thread waits for each
        /// label and bar update in turn. Only the file name is shown: a CurrentLocalPath of
        /// C:\App\bin\a.dll appears as a.dll. FileInfo throws on a null or empty path.
        /// </summary>
        private void UpdaterThread_UpdateProgressChanged(object sender, AutoUpdater.UpdateProgressChangedEventArgs e)
        {
            lblMessage.Invoke(new Action(() =>
            {
                if (Configuration.AppCultureCode == CultureCode.Japan)
                    lblMessage.Text = string.Format("UpdateファイルCount[{0}ファイル(s)]", e.TransferingInfo.TotalFileCount);
                else
                    lblMessage.Text = string.Format("업데이트 실행파일 [{0}개]", e.TransferingInfo.TotalFileCount);

            }));

            pgbStatus.Invoke(new Action(() =>
            {
                // The constructor set Maximum to 100, and ProgressBar throws
                // ArgumentOutOfRangeException for a value outside 0 to 100. FileCountPercent must
                // therefore stay in that range.
                pgbStatus.Value = e.TransferingInfo.FileCountPercent;
            }));

            lblCurrentDownload.Invoke(new Action(() =>
            {
                if (Configuration.AppCultureCode == CultureCode.Japan)
                    lblCurrentDownload.Text = string.Format("Downloading... [{0}/{1}] - {2}", e.TransferingInfo.TransferedFileCount, e.TransferingInfo.TotalFileCount, new FileInfo(e.TransferingInfo.CurrentLocalPath).Name);
                else
                    lblCurrentDownload.Text = string.Format("다운로드중... [{0}/{1}] - {2}", e.TransferingInfo.TransferedFileCount, e.TransferingInfo.TotalFileCount, new FileInfo(e.TransferingInfo.CurrentLocalPath).Name);

                lblCurrentDownload.Update();
            }));
        }

        /// <summary>
        /// Success takes the path that starts the main program. Yes to the retry question runs the
        /// update again. Cancel shows a notice and closes. No on the retry question also closes.
        /// </summary>
        private void UpdaterThread_UpdateCompleted(object sender, AutoUpdater.UpdateCompletedEventArgs e)
        {
            // Cancellation also counts as an error here. updateReady is false for it, so after the
            // OK notice the flow falls through to the close path below.
            bool updateReady = !e.IsError;

            // UpdaterThread에서 오류 발생
            if (e.IsError)
            {
                string caption = "UpdateFailed";

                // Canceled
                if (e.IsCanceled)
                {
                    if (Configuration.AppCultureCode == CultureCode.Japan)
                        caption = "Updateを取る消";

                    MessageBox.Show(e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Failed
                else
                {
                    string RetryText = "Retry?";
                    if (Configuration.AppCultureCode == CultureCode.Japan)
                        RetryText = "もう一度やりますか?";

                    // Button2 makes No the default, so pressing Enter declines the retry and leads
                    // to the close path.
                    if (MessageBox.Show(e.Message + " Occured." + "\n" + RetryText, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // The retry calls Run synchronously inside this handler, on whatever
                        // thread raised the event. The return means neither close path is queued
                        // for the failed attempt; the rerun's own UpdateCompleted decides the
                        // outcome.
                        UpdaterThread.Run();
                        return;
                    }
                }
            }

            // 업데이트가 정상 완료된 경우
            if (updateReady)
            {
                // BeginInvoke queues the follow-up on the UI thread and returns at once. The
                // raising thread is therefore not held while the form starts the program and
                // closes.
                lstFiles.BeginInvoke(new Action(OnFileTransfer_Complete_Restart));
            }
            // 종료버튼 클릭or치명적인 오류가 발생하여 종료처리요청된 경우
            else
            {
                lstFiles.BeginInvoke(new Action(OnFileTransfer_Complete_CancelUpdate));
            }
        }

        /// <summary>
        /// Invoke blocks until the name has been added. Selecting the last index keeps the newest
        /// entry visible; after the third file, for example, the selection is index 2.
        /// </summary>
        private void UpdaterThread_FileTransfered(object sender, AutoUpdater.FileTransferedEventArgs e)
        {
            lstFiles.Invoke(new Action(() =>
            {
                FileInfo newFile = new FileInfo(e.TransferingInfo.CurrentLocalPath);
                lstFiles.Items.Add(newFile.Name);
                lstFiles.SelectedIndex = lstFiles.Items.Count - 1;
            }));
        }

        /// <summary>
        /// Unlike the other handlers this uses BeginInvoke, so the raising thread continues without
        /// waiting and the label may lag behind. It shows the full local path rather than just the
        /// name.
        /// </summary>
        private void UpdaterThread_FileTransfering(object sender, AutoUpdater.FileTransferingEventArgs e)
        {
            lblCurrentFile.BeginInvoke(new Action(() =>
            {
                lblCurrentFile.Text = e.TransferingInfo.CurrentLocalPath;
                lblCurrentFile.Update();
            }));
        }
        #endregion

        /// <summary>
        /// An exception thrown by UpdaterThread.Run inside DoWork is captured by the
        /// BackgroundWorker into e.Error and delivered here, where nothing examines it.
        /// </summary>
        private void UpdaterMonitoringThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void UpdaterMonitoringThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        #region Functions
        /// <summary>
        /// Looks for the main executable in the startup directory and starts it with the saved
        /// restart option as its arguments. When the file is missing, nothing is started. The form
        /// closes either way, which ends Application.Run in Program.Main and with it the updater
        /// process.
        /// </summary>
        void StartMainProgram()
        {
            string mMailFile = string.Format(@"{0}\{1}", System.Windows.Forms.Application.StartupPath, "DormeriaMAILClear.exe");
            if(File.Exists(mMailFile))
            {
                Process.Start(new ProcessStartInfo
                {
                    Arguments = strRestartOption,
                    FileName = mMailFile,
                });
            }
            Close();
        }

        /// <summary>
        /// m_SetUpdate must run first because DoWork calls UpdaterThread.Run. RunWorkerAsync throws
        /// InvalidOperationException if the worker is already busy; its only caller is the Load
        /// handler, which fires once.
        /// </summary>
        void StartUpdater()
        {
            m_SetUpdate();

            UpdaterMonitoringThread.RunWorkerAsync();
        }

        /// <summary>
        /// With IsNetDivision set the internal address is used, otherwise the client address. The
        /// download folder is AppDirectory plus \download, so C:\App gives C:\App\download. Each
        /// call creates a fresh AutoUpdater and attaches all four handlers to it.
        /// </summary>
        void m_SetUpdate()
        {
            string updateUri = "";
            if (Configuration.IsNetDivision)
            {
                updateUri = Configuration.UpdateInternalUri;
            }
            else
            {
                updateUri = Configuration.UpdateClientUri;
            }
            UpdaterThread = new AutoUpdater() { RootUri = updateUri, UpdateListFileName = Configuration.UpdateListFileName, LocalRoot = Configuration.AppDirectory, LocalDownloadRoot = Configuration.AppDirectory + @"\download" };
            UpdaterThread.UpdateIgnoreFiles = Configuration.UpdateIgnoreFiles;
            UpdaterThread.FileTransfered += new EventHandler<AutoUpdater.FileTransferedEventArgs>(UpdaterThread_FileTransfered);
            UpdaterThread.UpdateCompleted += new EventHandler<AutoUpdater.UpdateCompletedEventArgs>(UpdaterThread_UpdateCompleted);
            UpdaterThread.UpdateProgressChanged += new EventHandler<AutoUpdater.UpdateProgressChangedEventArgs>(UpdaterThread_UpdateProgressChanged);
            UpdaterThread.FileTransfering += new EventHandler<AutoUpdater.FileTransferingEventArgs>(UpdaterThread_FileTransfering);
        }
        #endregion

        /// <summary>
        /// Run executes on the worker's thread-pool thread and blocks it until the update ends.
        /// That is why the updater's handlers above marshal to the UI thread.
        /// </summary>
        private void UpdaterMonitoringThread_DoWork(object sender, DoWorkEventArgs e)
        {
            UpdaterThread.Run();
        }

        /// <summary>
        /// Click handler of the Exit button. It starts cancellation on the UI thread.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(RequestCancel));
        }

        #region File List Event Handling
        /// <summary>
        /// Success path, queued from UpdateCompleted. It re-enables the list, signals the worker
        /// and hands over to StartMainProgram, which closes the form.
        /// </summary>
        void OnFileTransfer_Complete_Restart()
        {
            lstFiles.Enabled = true;
            UpdaterMonitoringThread.CancelAsync();

            StartMainProgram();
        }

        /// <summary>
        /// Cancel and failure path. It does the same cleanup as the success path, then closes
        /// without starting the main program.
        /// </summary>
        void OnFileTransfer_Complete_CancelUpdate()
        {
            lstFiles.Enabled = true;
            UpdaterMonitoringThread.CancelAsync();

            Close();
        }

        /// <summary>
        /// Sets the Canceled flag and asks the updater to stop, but does not close the form.
        /// Closing is left to UpdateCompleted's non-success path.
        /// </summary>
        void RequestCancel()
        {
            Canceled = true;
            UpdaterThread.Cancel();
            UpdaterMonitoringThread.CancelAsync();

            lstFiles.Enabled = true;
        }

        /// <summary>
        /// Load fires before the form is first shown, so the update and its worker start as the
        /// window appears.
        /// </summary>
        private void frmUpdate_Load(object sender, EventArgs e)
        {
            StartUpdater();
        }
        #endregion

        /// <summary>
        /// Both layout builders assign components, so it is non-null for any constructed form.
        /// UpdaterThread is not placed in it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the default layout in code: a 552 by 226 client area, progress bar and file list
        /// 520 wide, English label texts, and the Exit button wired to btnCancel_Click.
        /// autoUpdater1 is only configured here, with null roots. The update itself runs through
        /// the separate UpdaterThread built in m_SetUpdate.
        /// </summary>
        void UpdateForm()
        {
            btnCancel = new System.Windows.Forms.Button();
            this.pgbStatus = new System.Windows.Forms.ProgressBar();
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdate));
            lblMessageLabel = new System.Windows.Forms.Label();
            lblMessage = new System.Windows.Forms.Label();
            lblCurrentDownload = new System.Windows.Forms.Label();
            lblFilesLabel = new System.Windows.Forms.Label();
            lblCurrentFile = new System.Windows.Forms.Label();
            lstFiles = new System.Windows.Forms.ListBox();
            autoUpdater1 = new InsideBankC.App.Updater.AutoUpdater(this.components);
            this.SuspendLayout();
            // 
            // pgbStatus
            // 
            this.pgbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pgbStatus.Location = new System.Drawing.Point(15, 88);
            this.pgbStatus.Name = "pgbStatus";
            this.pgbStatus.Size = new System.Drawing.Size(520, 23);
            this.pgbStatus.TabIndex = 2;
            // 
            // lblMessageLabel
            // 
            lblMessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblMessageLabel.Location = new System.Drawing.Point(15, 20);
            lblMessageLabel.Name = "lblMessageLabel";
            lblMessageLabel.Size = new System.Drawing.Size(108, 22);
            lblMessageLabel.TabIndex = 4;
            lblMessageLabel.Text = "Update Status";
            // 
            // lblMessage
            // 
            lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblMessage.Location = new System.Drawing.Point(120, 20);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(99, 22);
            lblMessage.TabIndex = 5;
            lblMessage.Text = "status..";
            // 
            // lblCurrentDownload
            // 
            lblCurrentDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblCurrentDownload.Location = new System.Drawing.Point(15, 42);
            lblCurrentDownload.Name = "lblCurrentDownload";
            lblCurrentDownload.Size = new System.Drawing.Size(312, 22);
            lblCurrentDownload.TabIndex = 7;
            lblCurrentDownload.Text = "status..";
            // 
            // lblFilesLabel
            // 
            lblFilesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblFilesLabel.Location = new System.Drawing.Point(15, 64);
            lblFilesLabel.Name = "lblFilesLabel";
            lblFilesLabel.Size = new System.Drawing.Size(83, 22);
            lblFilesLabel.TabIndex = 8;
            lblFilesLabel.Text = "Files";
            // 
            // lblCurrentFile
            // 
            lblCurrentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblCurrentFile.Location = new System.Drawing.Point(104, 64);
            lblCurrentFile.Name = "lblCurrentFile";
            lblCurrentFile.Size = new System.Drawing.Size(431, 21);
            lblCurrentFile.TabIndex = 9;
            // 
            // lstFiles
            // 
            this.lstFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.ItemHeight = 12;
            this.lstFiles.Location = new System.Drawing.Point(15, 122);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(520, 88);
            this.lstFiles.TabIndex = 10;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(430, 12);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(105, 23);
            btnCancel.TabIndex = 11;
            btnCancel.Text = "Exit";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // autoUpdater1
            // 
            this.autoUpdater1.LocalDownloadRoot = null;
            this.autoUpdater1.LocalRoot = null;
            this.autoUpdater1.RootUri = null;
            this.autoUpdater1.UpdateIgnoreFiles = null;
            this.autoUpdater1.UpdateListFileName = "fileList.en.xml";
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 226);
            this.Controls.Add(btnCancel);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(lblCurrentFile);
            this.Controls.Add(lblFilesLabel);
            this.Controls.Add(lblCurrentDownload);
            this.Controls.Add(lblMessage);
            this.Controls.Add(lblMessageLabel);
            this.Controls.Add(this.pgbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUpdate";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "Update";
            // Load is attached inside the builder rather than in the constructor. Any new layout
            // builder must attach it too, or the update never starts.
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Same controls, names and handlers as UpdateForm, but narrower (427 by 218, bar 398 wide)
        /// and with Japanese texts. A control added to one builder must be added to the other,
        /// since the handlers assume every field has been created.
        /// </summary>
        void UpdateForm_JP()
        {
            btnCancel = new System.Windows.Forms.Button();
            this.pgbStatus = new System.Windows.Forms.ProgressBar();
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdate));
            lblMessageLabel = new System.Windows.Forms.Label();
            lblMessage = new System.Windows.Forms.Label();
            lblCurrentDownload = new System.Windows.Forms.Label();
            lblFilesLabel = new System.Windows.Forms.Label();
            lblCurrentFile = new System.Windows.Forms.Label();
            lstFiles = new System.Windows.Forms.ListBox();
            autoUpdater1 = new InsideBankC.App.Updater.AutoUpdater(this.components);
            this.SuspendLayout();
            // 
            // pgbStatus
            // 
            this.pgbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.pgbStatus.Location = new System.Drawing.Point(18, 88);
            this.pgbStatus.Name = "pgbStatus";
            this.pgbStatus.Size = new System.Drawing.Size(398, 23);
            this.pgbStatus.TabIndex = 2;
            // 
            // lblMessageLabel
            // 
            lblMessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblMessageLabel.Location = new System.Drawing.Point(22, 20);
            lblMessageLabel.Name = "lblMessageLabel";
            lblMessageLabel.Size = new System.Drawing.Size(108, 22);
            lblMessageLabel.TabIndex = 4;
            lblMessageLabel.Text = "Update情報";
            // 
            // lblMessage
            // 
            lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblMessage.Location = new System.Drawing.Point(120, 20);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(99, 22);
            lblMessage.TabIndex = 5;
            lblMessage.Text = "status..";
            // 
            // lblCurrentDownload
            // 
            lblCurrentDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblCurrentDownload.Location = new System.Drawing.Point(22, 42);
            lblCurrentDownload.Name = "lblCurrentDownload";
            lblCurrentDownload.Size = new System.Drawing.Size(312, 22);
            lblCurrentDownload.TabIndex = 7;
            lblCurrentDownload.Text = "status..";
            // 
            // lblFilesLabel
            // 
            lblFilesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblFilesLabel.Location = new System.Drawing.Point(22, 64);
            lblFilesLabel.Name = "lblFilesLabel";
            lblFilesLabel.Size = new System.Drawing.Size(86, 22);
            lblFilesLabel.TabIndex = 8;
            lblFilesLabel.Text = "Files";
            // 
            // lblCurrentFile
            // 
            lblCurrentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            lblCurrentFile.Location = new System.Drawing.Point(111, 64);
            lblCurrentFile.Name = "lblCurrentFile";
            lblCurrentFile.Size = new System.Drawing.Size(296, 21);
            lblCurrentFile.TabIndex = 9;
            // 
            // lstFiles
            // 
            this.lstFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.ItemHeight = 12;
            this.lstFiles.Location = new System.Drawing.Point(15, 122);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(404, 88);
            this.lstFiles.TabIndex = 10;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(311, 12);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(105, 23);
            btnCancel.TabIndex = 11;
            btnCancel.Text = "終了";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // autoUpdater1
            // 
            this.autoUpdater1.LocalDownloadRoot = null;
            this.autoUpdater1.LocalRoot = null;
            this.autoUpdater1.RootUri = null;
            this.autoUpdater1.UpdateIgnoreFiles = null;
            this.autoUpdater1.UpdateListFileName = "fileList.en.xml";
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 218);
            this.Controls.Add(btnCancel);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(lblCurrentFile);
            this.Controls.Add(lblFilesLabel);
            this.Controls.Add(lblCurrentDownload);
            this.Controls.Add(lblMessage);
            this.Controls.Add(lblMessageLabel);
            this.Controls.Add(this.pgbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUpdate";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "バージョンアップ";
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.ResumeLayout(false);
        }
    }
}
