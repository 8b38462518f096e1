/*
 * Form that either installs a new desktop application or copies a firmware package to the device,
 * choosing in OnLoad by whether a software URL was given. Each path reuses a file already in the
 * update folder when its checksum matches; otherwise DownloadFile fetches it, and its events,
 * which may arrive off the UI thread, are marshalled with Invoke to move the progress bar and run
 * the finish step. The software step checks the file and launches it, which sets SetUpNow. The
 * firmware step unpacks the package, copies its .bin files to the device and records the version
 * in UpdateCode. Closing the form stops any download still running.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using ZenneVio.RenmeVex.Utils.HttpDownload;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.ImageLib;
using static ZenneVio.RenmeVex.Utils.SoftHardwareUpdate;

namespace ZenneVio.RenmeVex.MiddleWare
{
    public class UpdateProcess : Form 
    {
        /// <summary>
        /// Kept so UpdateProcess_FormClosing can stop a download that is still in progress.
        /// </summary>
        private DownloadFile df_sw = null;

        private DownloadFile df_fw = null;

        string sw_file_path;

        string fw_file_path;

        /// <summary>
        /// Set only by FwDownloadDone; the software path and error closes leave it unchanged.
        /// </summary>
        UpdateCode code;

        public UpdateCode UpdateCode
        {
            get { return code; }
        }

        string url_sw;

        string url_fw;


        private string firmware_checksum;
        private string software_checksum;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar prog;
        private System.Windows.Forms.Label labInfo;

        /// <summary>
        /// Checksums are compared as exact strings against Checksum.GetChecksum results, so they
        /// must use the same format.
        /// </summary>
        public UpdateProcess(string firmwareurl, string softwareurl, string firmwareChecksum, string softwareChecksum)
        {
            url_fw = firmwareurl;
            url_sw = softwareurl;
            firmware_checksum = firmwareChecksum;
            software_checksum = softwareChecksum;
            InitializeComponent();
            GetResources();
        }

        /// <summary>
        /// Becomes true only once the software file has passed its checksum and a launch was
        /// attempted, even if Process.Start threw.
        /// </summary>
        private bool m_setupNow = false;
        public bool SetUpNow
        {
            get
            {
                return m_setupNow;
            }
        }
        private void GetResources()
        {
            ResourceCulture rc = new ResourceCulture();
            Resources.Strings.Culture = rc.CI;
        }

        private void StartSoftwareUpdate()
        {
            if (null!=url_sw&&url_sw.Length > 0)
            {
                this.Text = Resources.Strings.notifyIconMiddleText;
                
                labInfo.Text = Resources.Strings.DownloadingNewVideowareDesktopApplication;

                string file_name = url_sw.Substring(url_sw.LastIndexOf('/') + 1);
                int i_last_index = file_name.LastIndexOf('.');
                if (-1 != i_last_index)
                {
                    file_name = file_name.Substring(0, i_last_index) + ".exe";
                }

                sw_file_path = System.IO.Path.Combine(Folder.GetUpdateFolder(), file_name);
                // A cached installer with a matching checksum skips the download, and SwFinished
                // runs directly on the UI thread.
                if (File.Exists(sw_file_path)&&(software_checksum == Checksum.GetChecksum(sw_file_path)))
                {
                    SwFinished(null, null);
                    return;
                }
                df_sw = new DownloadFile(url_sw, sw_file_path,null);
                df_sw.OverwriteFile = true;
                df_sw.Finished += new EventHandler(SwFinished);
                // The software download shares the firmware progress and error handlers.
                df_sw.DataReceived += new EventHandler<DownLoadEventArgs>(FwDownloadEve);
                df_sw.ExceptionHandle += new EventHandler(FwExceptionHandle);

                df_sw.Start();
                return;
            }
            Close();
        }

        private void StartFirmwareUpdate()
        {
            // Unlike the software file, the firmware file keeps its own extension.
            string file_name = url_fw.Substring(url_fw.LastIndexOf('/') + 1);
            fw_file_path = System.IO.Path.Combine(Folder.GetUpdateFolder(), file_name);

            this.Text = Resources.Strings.notifyIconMiddleTextFW;
            labInfo.Text = Resources.Strings.DownloadingNewFirmwareVersion;

            if (File.Exists(fw_file_path) && (firmware_checksum == Checksum.GetChecksum(fw_file_path)))
            {
                FwFinished(null, null);
                return;
            }
            df_fw = new DownloadFile(url_fw, fw_file_path,null);
            df_fw.OverwriteFile = true;
            df_fw.Finished += new EventHandler(FwFinished);
            df_fw.DataReceived += new EventHandler<DownLoadEventArgs>(FwDownloadEve);
            df_fw.ExceptionHandle += new EventHandler(FwExceptionHandle);

            df_fw.Start();
        }

        /// <summary>
        /// Runs on the UI thread. Order matters: verify, unpack to a fresh folder, copy the .bin
        /// files to the device, then write the device version file. The version is recorded only
        /// after every copy succeeded. Any failure sets UpdateFirmFail, and the form always closes.
        /// </summary>
        private void FwDownloadDone()
        {

            TraceMiddleware.Information("download successful:" + fw_file_path);

            try
            {
                if (firmware_checksum != Checksum.GetChecksum(fw_file_path))
                {
                    throw new InvalidDataException("Checksum mismatch: " + fw_file_path);
                }

                // The old unpack folder is removed first, so stale .bin files from an earlier
                // package are not copied to the device.
                String tarPath = Path.Combine(Folder.GetUpdateFolder(), "FwData\\");
                if (Directory.Exists(tarPath))
                {
                    Directory.Delete(tarPath, true);
                }
                UnZipClass.UnZip(fw_file_path, tarPath);

                
                  // File.Delete does nothing when the file is missing, so this only clears a
                  // version file shipped inside the package.
                  File.Delete(Path.Combine(tarPath, "FWVer.txt"));
                StreamWriter sw = new StreamWriter(Path.Combine(tarPath, "FWVer.txt"));
                sw.Write("SQFWVER." + Common.NewFWVer);
                sw.Close();


                string[] binFiles = Directory.GetFiles(tarPath, "*.bin");


                foreach (string file in binFiles)
                {
                    // DevicePath is joined by plain concatenation, so it must already end with a
                    // separator; existing files are overwritten.
                    File.Copy(file, Common.DevicePath + Path.GetFileName(file), true);
                }
                string sqfw = Path.Combine(Common.DevicePath, "SQFWVER.txt");

                // The device version file is written only after every .bin copy succeeds; a failed
                // copy jumps to the catch, leaving the old version recorded.
                File.Delete(sqfw);
                sw = new StreamWriter(sqfw);
                sw.Write("SQFWVER." + Common.NewFWVer);
                sw.Close();
                File.SetAttributes(sqfw, FileAttributes.Hidden);

                if (Directory.Exists(tarPath))
                {
                    Directory.Delete(tarPath, true);
                }

                // With NewFWVer "1.2" the archive is kept as "SQFWVER.1.2.zip"; if that name
                // already exists, the downloaded file is deleted instead.
                string fwPath = Path.Combine(Folder.GetUpdateFolder(), "SQFWVER."+ Common.NewFWVer +".zip");
                if (File.Exists(fwPath))
                {
                    File.Delete(fw_file_path);
                }
                else
                {
                    File.Move(fw_file_path, fwPath);
                }
                labInfo.Text = Resources.Strings.UpdateFirmwareSuccessfully;
                TraceMiddleware.Information("Update firmware successfully.");
                // Blocks the UI thread for one second before the form closes.
                System.Threading.Thread.Sleep(1000);
                this.code = UpdateCode.NewerFirmAvailable;
            }
            catch
            {
                labInfo.Text = Resources.Strings.UpdateFirmwareFail;
                TraceMiddleware.Error("Fail to update firmware");
                this.code = UpdateCode.UpdateFirmFail;
            }
            finally
            {

                // The form closes whether the update succeeded or failed.
                if (InvokeRequired)
                {
                    Invoke(new CloseWindowHandle(CloseWindow));
                }
                else { CloseWindow(); }
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            // A software URL takes precedence, so one run of this form performs only one of the
            // two updates.
            if (url_sw == null || url_sw.Length == 0)
            {
                StartFirmwareUpdate();
            }
            else
            {
                StartSoftwareUpdate();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Closes without setting UpdateCode or SetUpNow, so a failed download leaves both at their
        /// earlier values.
        /// </summary>
        private void ExceptionHandle()
        {
            Close();
        }

        private void FwExceptionHandle(object sender, EventArgs e)
        {

            if (InvokeRequired)
            {
                Invoke(new NotifyDelegate(ExceptionHandle));
                return;
            }
            ExceptionHandle();
        }

        /// <summary>
        /// Runs on a download thread or, on the cached path, directly on the UI thread. The
        /// checksum is verified again here, even for a cached file.
        /// </summary>
        private void SwFinished(object sender, EventArgs e)
        {

            if (InvokeRequired)
            {
                Invoke(new UpdateProgressDelegate(updateProgress), new object[] { 100, 100 });
            }
            else
            {
                updateProgress(100, 100);
            }
            try
            {
                
                if (software_checksum != Checksum.GetChecksum(sw_file_path))
                {
                    throw new InvalidDataException("Checksum mismatch: " + sw_file_path);
                }
                try
                {
                    Process.Start(sw_file_path);
                }
                catch 
                {}

                m_setupNow = true;
                if (InvokeRequired)
                {
                    Invoke(new CloseWindowHandle(CloseWindow));
                }
                else { CloseWindow(); }
            }
            catch (Exception ex)
            {
                TraceMiddleware.Error("Fail to update  software", ex);
                // Control.Invoke also works from the UI thread, where it runs the delegate
                // directly.
                Invoke(new NotifyDelegate(ExceptionHandle));
            }
        }

        private void FwFinished(object sender, EventArgs e)
        {

            // On a worker thread, both the progress fill and FwDownloadDone are marshalled, so all
            // file and label work runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new UpdateProgressDelegate(updateProgress), new object[] { 100, 100 });
                Invoke(new NotifyDelegate(FwDownloadDone));
                return;
            }

            updateProgress(100, 100);
            FwDownloadDone();
        }

        delegate void UpdateProgressDelegate(int value, int max);
        /// <summary>
        /// Adds value to the current position and clamps it at max. With max 1000 and Value 900,
        /// adding 150 gives 1000. The (100, 100) calls from the finish handlers therefore always
        /// fill the bar.
        /// </summary>
        private void updateProgress(int value, int max)
        {
            prog.Maximum = max;
            if (prog.Value + value > max)
            {
                prog.Value = max;
            }
            else
            {
                prog.Value += value;
            }
        }

        /// <summary>
        /// ReadCount is added as an increment, so the bar tracks the running total of bytes against
        /// TotalSize.
        /// </summary>
        private void FwDownloadEve(object obj, DownLoadEventArgs eDown)
        {

            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateProgressDelegate(updateProgress), new object[] { eDown.ReadCount, eDown.DownFileInfo.TotalSize });
                return;
            }
            updateProgress(eDown.ReadCount, eDown.DownFileInfo.TotalSize);
        }

        /// <summary>
        /// Runs both on a user close during a download and on the normal close after finishing.
        /// </summary>
        private void UpdateProcess_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (null != df_fw)
            {
                df_fw.Stop();
            }

            if (null != df_sw)
            {
                df_sw.Stop();
            }
        }

        delegate void NotifyDelegate();


        delegate void CloseWindowHandle();

        private void CloseWindow()
        {
           
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.prog = new System.Windows.Forms.ProgressBar();
            this.labInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // prog
            // 
            this.prog.Location = new System.Drawing.Point(8, 48);
            this.prog.Name = "prog";
            this.prog.Size = new System.Drawing.Size(385, 23);
            this.prog.TabIndex = 0;
            // 
            // labInfo
            // 
            this.labInfo.Location = new System.Drawing.Point(2, 9);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(395, 36);
            this.labInfo.TabIndex = 1;
            // 
            // UpdateProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 83);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.prog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateProcess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Downloading...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateProcess_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
