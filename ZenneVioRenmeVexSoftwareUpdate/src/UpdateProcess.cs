/*
 * Shows a small window that downloads either a software installer or a firmware zip, shows
 * progress, and then closes itself. OnLoad picks the software path when a software URL is set and
 * the firmware path otherwise. Each path skips the download when the target file already exists
 * with the expected checksum. DownloadFile events are passed through Invoke whenever
 * InvokeRequired before any control is touched. Software completion starts the installer and sets
 * SetUpNow, while firmware completion unzips, copies files to the device path and sets UpdateCode.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.IO;

using ZenneVio.RenmeVex.Utils.HttpDownload;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;

namespace ZenneVio.RenmeVex.SoftwareUpdate
{
    public class UpdateProcess : System.Windows.Forms.Form
    {
        #region member vars

        /// <summary>
        /// The first argument is added to the bar's current value as an increment, not set as a
        /// position.
        /// </summary>
        private delegate void UpdateProgressDelegate(int value, int max);
        /// <summary>
        /// Each stays null unless its download was started; FormClosing stops only the non-null
        /// ones.
        /// </summary>
        private DownloadFile df_sw=null;
        private DownloadFile df_fw = null;
        private delegate void NotifyDelegate();
        private string sw_file_path = String.Empty;
        private string fw_file_path = String.Empty;

        /// <summary>
        /// Assigned only in FwDownloadDone, so after a software update it keeps its default value.
        /// </summary>
        private SoftHardwareUpdate.UpdateCode code;
        string url_sw = string.Empty;
        string url_fw = string.Empty;
        string firmware_checksum = string.Empty;
        string software_checksum = string.Empty;
        /// <summary>
        /// Becomes true only when Process.Start returned without throwing.
        /// </summary>
        bool m_setupNow;
        private System.ComponentModel.IContainer components = null;

        public SoftHardwareUpdate.UpdateCode UpdateCode
        {
            get { return code; }
        }
        #endregion
        /// <summary>
        /// InitializeComponent runs before GetResources, so the initial title "Downloading..." is
        /// not localized.
        /// </summary>
        public UpdateProcess(string firmwareurl, string softwareurl, string firmwareChecksum, string softwareChecksum)
        {
            url_fw = firmwareurl;
            url_sw = softwareurl;
            firmware_checksum =  firmwareChecksum;
            software_checksum = softwareChecksum;

            InitializeComponent();
            GetResources();
        }

        public bool SetUpNow 
        { 
            get 
            { return m_setupNow; } 
        }

        private void GetResources()
        {
            Utils.ResourceCulture resCulture = new ResourceCulture();
            Resources.Strings.Culture = resCulture.CI;
        }

        private void StartSoftwareUpdate()
        {
            if (!string.IsNullOrEmpty(url_sw))
            {
                this.Text = Resources.Strings.notifyIconMiddleText;
                //Start software download
                labInfo.Text = Resources.Strings.DownloadingNewVideowareDesktopApplication;
                // The name is taken from the last URL segment with its last extension replaced, so
                // a URL ending in "/Setup_2.zip" gives "Setup_2.exe". A name without a dot is kept
                // as is.
                string fileName = url_sw.Substring(url_sw.LastIndexOf('/') + 1);
                int dotIndex = fileName.LastIndexOf('.');
                if (dotIndex != -1)
                {
                    fileName = fileName.Substring(0, dotIndex)+".exe";
                }
                this.sw_file_path = Path.Combine(Folder.GetUpdateFolder(), fileName);
                // A cached file with a matching checksum is reused; SwFinished then runs directly
                // with null arguments and checks the checksum again.
                if (File.Exists(sw_file_path) && software_checksum == Checksum.GetChecksum(sw_file_path))
                {
                    SwFinished(null, null);
                    return;
                }
                df_sw = new DownloadFile(url_sw, this.sw_file_path, null);
                // Overwriting lets a stale or partial file at the same path be replaced.
                df_sw.OverwriteFile = true;
                df_sw.Finished += new EventHandler(this.SwFinished);
                // Both downloads share the same progress and error handlers, so they behave alike
                // in the window.
                df_sw.DataReceived += new EventHandler<DownLoadEventArgs>(FwDownloadEve);
                df_sw.ExceptionHandle += new EventHandler(FwExceptionHandle);
                df_sw.Start();
            }
            else
            { 
                Close();
            }
        }

        private void StartFirmwareUpdate()
        {
            // Unlike the software path, the name keeps its original extension, since this file is
            // unzipped later.
            string fileName = url_fw.Substring(url_fw.LastIndexOf('/') + 1);
            fw_file_path = Path.Combine(Folder.GetUpdateFolder(), fileName );
            this.Text = Resources.Strings.notifyIconMiddleTextFW;
            labInfo.Text = Resources.Strings.DownloadingNewFirmwareVersion;
            if (File.Exists(fw_file_path) && firmware_checksum == Checksum.GetChecksum(fw_file_path))
            {
                FwFinished(null, null);
                return;
            }
            df_fw = new DownloadFile(url_fw, this.fw_file_path, null);
            df_fw.OverwriteFile = true;
            df_fw.Finished += new EventHandler(this.FwFinished);
            df_fw.DataReceived += new EventHandler<DownLoadEventArgs>(FwDownloadEve);
            df_fw.ExceptionHandle += new EventHandler(FwExceptionHandle);
            df_fw.Start();
        }

        /// <summary>
        /// Runs on the UI thread through FwFinished. Any exception in the steps sets
        /// UpdateFirmFail, and the finally block closes the window whatever the outcome.
        /// </summary>
        private void FwDownloadDone()
        {
            TraceMiddleware.Information("download successful:" + fw_file_path);
            try
            {
                //fw_file_path: zip file path
                // A fresh download is checked before its images reach the device.
                if (firmware_checksum != Checksum.GetChecksum(fw_file_path))
                {
                    throw new InvalidDataException("Checksum mismatch: " + fw_file_path);
                }
                // The staging folder is cleared first so files left from an earlier unzip are not
                // copied to the device.
                string unZipFilePath = Path.Combine(Folder.GetUpdateFolder(), "FwData\\");

                if (Directory.Exists(unZipFilePath))
                {
                    //1:del the ori file 
                    Directory.Delete(unZipFilePath,true);
                }
                 //1:UnZip file  
                UnZipClass.UnZip(fw_file_path, unZipFilePath);
                //2:gen new FWVer.txt文件
                File.Delete(Path.Combine(unZipFilePath, "FWVer.txt"));
                StreamWriter sw = new StreamWriter(Path.Combine(unZipFilePath, "FWVer.txt"));
                // With a NewFWVer of "2.0" the file would contain "SQFWVER.2.0".
                sw.Write("SQFWVER." + ImageLib.Common.NewFWVer);
                sw.Close();
                  //4:copy .bin 
                
                string[] strArrBinFiles = Directory.GetFiles(unZipFilePath, "*.bin");
                foreach (string binFileName in strArrBinFiles)
                {
                    // The device path is joined by plain concatenation, so DevicePath must end
                    // with a separator. Existing files on the device are overwritten.
                    File.Copy(binFileName, ImageLib.Common.DevicePath + Path.GetFileName(binFileName), true);
                }

                //5:copy FWVer.txt
                string strFWVerPath = Path.Combine(ImageLib.Common.DevicePath, "SQFWVER.txt");
                // The old file is deleted first because the new one is made hidden below, and
                // recreating a hidden file in place can fail on Windows.
                File.Delete(strFWVerPath);
                sw = new StreamWriter(strFWVerPath);
                sw.Write("SQFWVER." + ImageLib.Common.NewFWVer);
                sw.Close();
                File.SetAttributes(strFWVerPath, FileAttributes.Hidden);

                //del the unzip file
                if (Directory.Exists(unZipFilePath))
                {
                    Directory.Delete(unZipFilePath,true);
                }

                //Copy firmware zip file to the update folder
                string strNewPath = Path.Combine(Folder.GetUpdateFolder(), "SQFWVER." + ImageLib.Common.NewFWVer + ".zip");
                // The zip is kept under a versioned name, so a download "fw.zip" with NewFWVer
                // "2.0" becomes "SQFWVER.2.0.zip". If that name already exists, the download is
                // deleted unless it is that same file.
                if (File.Exists(strNewPath))
                { 
                    // A download that already carries the versioned name is the kept copy.
                    if (strNewPath != fw_file_path)
                        File.Delete(fw_file_path);
                }
                else
                {
                    File.Move(fw_file_path, strNewPath);
                }
                
                labInfo.Text = Resources.Strings.UpdateFirmwareSuccessfully;
                TraceMiddleware.Information("Update firmware successfully.");
                // Blocks the UI thread for one second before the window closes.
                System.Threading.Thread.Sleep(1000);
                code = Utils.SoftHardwareUpdate.UpdateCode.NewerFirmAvailable;

            }
            catch
            {
                labInfo.Text = Resources.Strings.UpdateFirmwareFail;
                TraceMiddleware.Error("Fail to update firmware");

                code = Utils.SoftHardwareUpdate.UpdateCode.UpdateFirmFail;
            }
            finally
            {
                // FwDownloadDone is normally already on the UI thread, so the direct branch is the
                // usual one.
                if (this.InvokeRequired)
                {
                    this.Invoke(new CloseWindowHandle(CloseWindow));
                }
                else
                {
                    CloseWindow();
                }
            }
        }

        /// <summary>
        /// When both URLs are set, only the software update runs in this window.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (string.IsNullOrEmpty(url_sw))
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
        /// The dialog title follows whether a software URL is set. The dialog is modal and owned by
        /// this form, and the window closes after it is dismissed.
        /// </summary>
        private void ExceptionHandle()
        {
            FrmDialog dialog = null;
            if (!string.IsNullOrEmpty(url_sw))
            {
                dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.EncounterInternetConnectionProblem, Utils.Common.MyDialogType.OK);                
            }
            else
            {
                dialog = new FrmDialog(Resources.Strings.notifyIconMiddleTextFW, Resources.Strings.EncounterInternetConnectionProblem, Utils.Common.MyDialogType.OK);                
            }

            dialog.ShowDialog(this);
            this.Close();
        }

        /// <summary>
        /// Serves both downloads, and returns after Invoke so ExceptionHandle runs only once.
        /// </summary>
        private void FwExceptionHandle(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NotifyDelegate(ExceptionHandle));
                return;
            }
            ExceptionHandle();        
        }
        private void SwFinished(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Passing 100,100 sets Maximum to 100 and adds 100, which the clamp in
                // updateProgress turns into a full bar.
                this.Invoke(new UpdateProgressDelegate(updateProgress), 100,100);
            }
            else 
            {                
                updateProgress(100,100);
            }
            try
            {
                    // A mismatch reaches the outer catch, which logs it and shows the
                    // connection-problem dialog.
                    if (software_checksum != Checksum.GetChecksum(sw_file_path))
                    {
                        throw new InvalidDataException("Checksum mismatch: " + sw_file_path);
                    }
                    try
                    {
                        // A failure to start the installer is swallowed, so the window still
                        // closes with SetUpNow false.
                        Process.Start(this.sw_file_path);
                        m_setupNow = true;
                    }
                    catch 
                    {}
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new CloseWindowHandle(CloseWindow));
                    }
                    else
                    {
                        CloseWindow();
                    }

            }
            catch (Exception ex)
            {
                TraceMiddleware.Error("Fail to update  software", ex);
                // Invoke is called here without checking InvokeRequired. On the UI thread,
                // Control.Invoke runs the delegate directly.
                this.Invoke(new NotifyDelegate(ExceptionHandle));
            }
            
        }
        private void FwFinished(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateProgressDelegate(updateProgress), 100,100);
                // The second Invoke makes the unzip and copy work run on the UI thread, which
                // blocks it until they finish.
                this.Invoke(new NotifyDelegate(FwDownloadDone));
            }
            else 
            {
                updateProgress(100, 100);
                FwDownloadDone();
            }            
        }

        /// <summary>
        /// Sets Maximum, then adds the increment and clamps the result at max. For example, Value
        /// 90 plus 20 with max 100 gives 100.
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
        /// Each event's ReadCount is treated as the bytes added since the last event, and TotalSize
        /// is used as the bar maximum.
        /// </summary>
        private void FwDownloadEve(object obj, DownLoadEventArgs eDown)
        {
            if (this.InvokeRequired)
            { 
                this.Invoke(new UpdateProgressDelegate(updateProgress), 
                    eDown.ReadCount,eDown.DownFileInfo.TotalSize);                
            }
            else
            {
                 updateProgress(eDown.ReadCount, eDown.DownFileInfo.TotalSize);            
            }            
        }

        /// <summary>
        /// Also runs after a normal close, when stopping a finished download is expected to have no
        /// effect.
        /// </summary>
        private void UpdateProcess_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (df_fw != null)
            {
                df_fw.Stop();
            }
            if (df_sw != null)
            {
                df_sw.Stop();
            }
        }

        private delegate void CloseWindowHandle();

        /// <summary>
        /// Wrapped in a parameterless method so it matches CloseWindowHandle for Invoke.
        /// </summary>
        private void CloseWindow()
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed-size form with the label above the progress bar and hooks FormClosing, so
        /// downloads stop whenever the window closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.prog = new ProgressBar();
            this.labInfo = new Label();

            this.SuspendLayout();
            //主控件部分   
            this.prog.Location = new System.Drawing.Point(8, 48);
            this.prog.Name = "prog";
            this.prog.Size = new System.Drawing.Size(385, 23);
            this.prog.TabIndex = 0;             
            this.labInfo.Location = new System.Drawing.Point(2, 9);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(395, 36);
            this.labInfo.TabIndex = 1;
            //Form Part
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 83);

            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.prog);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateProcess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Downloading...";
            this.FormClosing += new FormClosingEventHandler(UpdateProcess_FormClosing);
            this.ResumeLayout(false);        
        }



        #region  variable
        private ProgressBar prog = null;
        private Label labInfo = null;

        #endregion        
    }
}
