/*
 * Runs as a hidden tray-icon process that watches for a camera drive being plugged in, starts the
 * video application from the parent folder when one appears, and offers update checks and a
 * firmware restore from the tray menu. Both update paths ask the shared update client for version
 * replies, parse the XML `Update` element, and hand the resulting download links and checksums to
 * the `UpdateProcess` dialog. The `updating` flag is shared by `HardAndSoftwareUpdate` and the
 * system restore handler, so neither starts while the other is running. When
 * `DetectPermissions.GetGuestRole` returns true, the check is either refused with a dialog on XP
 * or handed to a separate update executable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils;

using ZenneVio.RenmeVex.Utils.HttpDownload;

using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.MiddleWare.Resources;
using ZenneVio.RenmeVex.MiddleWare.Properties;
using System.Xml;

namespace ZenneVio.RenmeVex.MiddleWare
{
    public partial class MainForm : Form
    {
        private RegistryKey m_keyApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
        /// <summary>
        /// Its `DevicePlugin` event passes the new drive path to `StartVideoSoftware`.
        /// </summary>
        private DigitalCameraDevice _driverDetector; 
        /// <summary>
        /// One client is shared by every version request in this form.
        /// </summary>
        private SoftHardwareUpdate  m_update = new SoftHardwareUpdate();

        /// <summary>
        /// Read by both constructors to decide whether the update check runs right away.
        /// </summary>
        private bool m_autoSoftwareUpdate;

        /// <summary>
        /// Download links found by the last `HardAndSoftwareUpdate`; an empty string means no
        /// update for that part, and `swLink` also picks the dialog title in
        /// `process_ErrorDataReceived`.
        /// </summary>
        private string fwLink = string.Empty;
        private string swLink = string.Empty;

        /// <summary>
        /// Executable looked up in the parent of the startup folder when the current user gets a
        /// true from `GetGuestRole`.
        /// </summary>
        private static string updateName = "ZenneVio Video Software Update.exe";

        /// <summary>
        /// Win32 message sent to a window just before it is shown or hidden.
        /// </summary>
        const int WM_SHOWWINDOW = 0x0018;

        /// <summary>
        /// Set while an update check or a system restore is running.
        /// </summary>
        private bool updating = false;

        #region constructor

        /// <summary>
        /// The resource culture is set before `InitializeComponent` and before any `Strings` value
        /// is read, so all texts come in the chosen language. The config is read, the user data
        /// file is copied into the app folder, the path is switched to the copy, and the config is
        /// read again, so `IsAllowAutoUpdate` comes from the copied file.
        /// </summary>
        public MainForm()
        {
            ResourceCulture rc = new ResourceCulture();
            Resources.Strings.Culture = rc.CI;       
            InitializeComponent();
            notifyIconMiddle.Icon = Properties.Resources.background;
            _driverDetector = new DigitalCameraDevice();
            _driverDetector.DevicePlugin += new DigitalCameraDevice.DeviceEventHandler(_driverDetector_DevicePlugin);
            PCCfgObject.GetCfgValues();
            string desPath = ZenneVio.RenmeVex.Utils.Folder.CopyUserDataToAppFolder(ParentControlCfg.FilePath);
            ParentControlCfg.FilePath = desPath;
            PCCfgObject.GetCfgValues();
            m_autoSoftwareUpdate = PCCfgObject.IsAllowAutoUpdate;
            if (m_autoSoftwareUpdate)
            {
                this.HardAndSoftwareUpdate();
            }
        }

        /// <summary>
        /// Skips the config files entirely; because `m_autoSoftwareUpdate` starts false, the update
        /// check runs here only when `startUpdate` is true.
        /// </summary>
        public MainForm(bool startUpdate)
        {
            ResourceCulture rc = new ResourceCulture();
            Resources.Strings.Culture = rc.CI;
            InitializeComponent();
            GetResources();
            notifyIconMiddle.Icon = Properties.Resources.background;
            notifyIconMiddle.Visible = true;
            _driverDetector = new DigitalCameraDevice();
            _driverDetector.DevicePlugin += new DigitalCameraDevice.DeviceEventHandler(_driverDetector_DevicePlugin);
            if (startUpdate) 
            {
                m_autoSoftwareUpdate = true;
            }
            if (m_autoSoftwareUpdate)
            {
                this.HardAndSoftwareUpdate();
            }
        }

        #endregion

        /// <summary>
        /// Every show-window message hides the form again before normal processing, so only the
        /// tray icon is ever visible; an exception from `Hide` is swallowed so `base.WndProc` still
        /// runs.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == WM_SHOWWINDOW)
                {
                    this.Hide();
                }
              
            }
            catch (Exception)
            {
                
            }
            base.WndProc(ref m);
        }

        #region event handler

        /// <summary>
        /// Called by the detector for each plugged-in drive; `e.Drive` is the drive path that is
        /// searched and then used to start the video software.
        /// </summary>
        private void _driverDetector_DevicePlugin(object sender, DriveDetectorEventArgs e)
        {          
            StartVideoSoftware(e.Drive);
        }

        /// <summary>
        /// The icon is hidden first so it is removed from the tray before `Environment.Exit` ends
        /// the process without closing the form.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.notifyIconMiddle.Visible = false;
            Environment.Exit(Environment.ExitCode);
        }

        #endregion

        #region  function

        /// <summary>
        /// The first block only inspects the drive for .AVI files and logs the outcome; finding
        /// none does not stop the launch. An IO error returns without launching, access denied
        /// falls through to the launch, and an `ArgumentException` retries the listing through
        /// `AviFile`. The second block starts the video application unless `SysParas` reports it is
        /// already running, and any start failure is logged.
        /// </summary>
        private void StartVideoSoftware(string devicePath)
        {
            try
            {
                string[] aviFiles = Directory.GetFiles(devicePath, "*.AVI", SearchOption.AllDirectories);

                if (aviFiles.Length == 0)
                {
                    TraceMiddleware.Error("no files");
                }
            }
            catch (IOException ex)
            {
                TraceMiddleware.Error("Read remove device IO ERROR!", ex);
                return;
            }
            catch (UnauthorizedAccessException ex)
            {
                TraceMiddleware.Error("Read remove device access denied!", ex);
            }
            catch (ArgumentException ex)
            {
                TraceMiddleware.Error("Read remove device ArgumentException!", ex);

                AviFile aviFile = new AviFile();
                aviFile.GetAviFiles(devicePath);
                if (aviFile.AviFiles.Count == 0)
                {
                    TraceMiddleware.Error("no files");
                }


            }

            try
            {

                if (SysParas.CheckVideoSoftwareStart())
                {
                    return;
                }
                // The executable is expected in the parent of this program's startup folder.
                Process.Start(Path.Combine(new DirectoryInfo(Application.StartupPath).Parent.FullName, "ZenneVio Video Software.exe"));
            }
            catch (Exception ex)
            {
                TraceMiddleware.Error("Can not be run Kid Tough Digital Video Camera",ex);
                return;
            }

        }

        /// <summary>
        /// Only the `startUpdate` constructor calls this, after the culture has been set, so the
        /// menu and tooltip texts are in the chosen language.
        /// </summary>
        private void GetResources()
        {
            //Local resources
            this.checkForUpdatesToolStripMenuItem.Text = Resources.Strings.CheckForUpdates;
            this.systemRestoreToolStripMenuItem.Text = Resources.Strings.SystemRestore;
            this.exitToolStripMenuItem.Text            = Resources.Strings.Exit;

            //NotifyIcon tip
            this.notifyIconMiddle.Text = Resources.Strings.notifyIconMiddleText;
        }

        /// <summary>
        ///  check version
        /// </summary>
        private void CheckingVersion(bool bShowNotAvailable)
        {
            // Asks for both the firmware and software versions and, only when `bShowNotAvailable`
            // is true, reports the result in a balloon; if both requests fail, a no-internet
            // balloon is shown whatever the flag. The firmware version sent is empty unless an
            // import drive is present, in which case a fixed string is sent.
            TraceMiddleware.Information("Checking Version");
            
            string strCurrentSoftWareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string strCurrentFirmWareVersion = "";
            bool   SoftWareNetOk   = false;
            bool   FirmWareNetOk = false;
            bool   SoftWareHaveNewUpdate = false;
            bool   FirmWareHaveNewUpdate = false;
            string softWareVersioninfo = string.Empty;
            string firmWareVersioninfo = string.Empty;
            if (ImageLib.Common.GetImportDrives().Count > 0)
            {
                strCurrentFirmWareVersion = "1.01";
            }

            string firmWareReply = m_update.GetLatestVersionInfo(strCurrentFirmWareVersion, UpdateType.FIRMWARE, out FirmWareNetOk);
            string softWareReply = m_update.GetLatestVersionInfo(strCurrentSoftWareVersion, UpdateType.SOFTWARE, out SoftWareNetOk);       
            // A firmware reply containing "W3C" is treated the same as a failed firmware request.
            if (firmWareReply.IndexOf("W3C") != -1)
            {
                FirmWareNetOk = false;
            }
            if(!FirmWareNetOk &&!SoftWareNetOk)
            {
                //Check Failed contact to adm                
                notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.MaybeNoInternetAccess, ToolTipIcon.Info);
                return;
            }
            if (FirmWareNetOk)
            {
               // A reply is either "Not Available" or starts with "UpdateVersion=" followed by the
               // version and an '&'. Example: "UpdateVersion=2.0&x" has '&' at index 17,
               // `Substring(0, 17)` gives "UpdateVersion=2.0", and removing the prefix leaves
               // "2.0".
               if (firmWareReply.Trim() != "Not Available")
               {
                   FirmWareHaveNewUpdate = true;
                   int firstPos = firmWareReply.IndexOf('&');                  
                   firmWareVersioninfo = firmWareReply.Substring(0, firstPos).Replace("UpdateVersion=", string.Empty);
                
               }
            }
            
            if (SoftWareNetOk)
            {

                if (softWareReply.Trim() != "Not Available")
                {
                    SoftWareHaveNewUpdate = true;
                    int firstPos = softWareReply.IndexOf('&');                    
                    softWareVersioninfo = softWareReply.Substring(0, firstPos).Replace("UpdateVersion=", string.Empty);
                    
                }
            }
            
            // Four cases, each ending in one balloon: both updates, software only, firmware only,
            // or neither, which reports up to date.
            if (bShowNotAvailable)
            {
                if (SoftWareHaveNewUpdate)
                {
                    if (FirmWareHaveNewUpdate)
                    {
                        //balleonTip 
                        this.notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.HasNewHardwareVersion + firmWareVersioninfo +"\r\n" + Resources.Strings.Hasnewsoftwareversion + softWareVersioninfo, ToolTipIcon.Info);
                        return;
                    }
                }

                if (SoftWareHaveNewUpdate && !FirmWareHaveNewUpdate)
                {
                    //balleonTip
                    this.notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.Hasnewsoftwareversion + softWareVersioninfo, ToolTipIcon.Info);
                    return;
                }

                if (!SoftWareHaveNewUpdate)
                {
                    if (FirmWareHaveNewUpdate)
                    {                     
                        //balleonTip 
                        this.notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.HasNewHardwareVersion + firmWareVersioninfo, ToolTipIcon.Info);
                        return;
                    }
                }                                      
                notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.UpToDate, ToolTipIcon.Info);
               
            } 
           
        }

        /// <summary>
        /// Checks firmware (only with a device connected) and software versions, asks the user, and
        /// runs `UpdateProcess`. A firmware network error does not stop the software check; each
        /// failed request shows its own no-internet balloon.
        /// </summary>
        private void HardAndSoftwareUpdate()
        {
            SysParas.GetSystemInfo();

            // The XP check runs before the guest check, so on XP a true from `GetGuestRole` ends
            // in an error dialog rather than the external updater.
            if ((SysParas.OSInfo).ToLower().IndexOf("xp") != -1 && ZenneVio.RenmeVex.Utils.DetectPermissions.GetGuestRole())
            {
                FrmDialog frmd = new FrmDialog(Resources.Strings.notifyIconMiddleText,
                           Resources.Strings.YouDoNotHaveAdministratorRightToRunThisProgram, Utils.Common.MyDialogType.Error);
                frmd.ShowDialog(this);
                return;     
            }

            // On other systems a true from `GetGuestRole` hands the whole check to the update
            // executable with "-n" and returns; a failed start is only logged.
            if (Utils.DetectPermissions.GetGuestRole())
            {
                try
                {
                    DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
                    string updatePath = Path.Combine(di.Parent.FullName, updateName);
                    System.Diagnostics.Process.Start(updatePath, "-n");
                }
                catch (Exception ex)
                {
                    ZenneVio.RenmeVex.Utils.Trace.Error("start update exe", ex);
                }

                return;
            }

            // The flag is set before any network call and cleared at the end, so a second request
            // from the menu while a check runs is ignored.
            if (updating)
            {
                return;
            }

            bool  NetOk   = false;
            updating = true;
            fwLink = string.Empty;
            swLink = string.Empty;   
            string firmWareChecksum = string.Empty;
            string softWareChecksum = string.Empty;
              
            TraceMiddleware.Information("Common.GetImportDrives().Count:" +  ImageLib.Common.GetImportDrives().Count.ToString( ));
            // Firmware is queried only when an import drive exists and the device reports a
            // non-empty version.
            if (ImageLib.Common.GetImportDrives().Count >= 1)
            {
                string firmWareVersion = ImageLib.Common.GetFWVersionInfo();
               
               if (firmWareVersion != "")
                {
                    string firmWareReply = m_update.GetLatestVersionInfo(firmWareVersion, UpdateType.FIRMWARE, out NetOk);
                    if (NetOk)
                    {
                        try
                        {
                            // The reply is an XML fragment, so a declaration is prepended before
                            // parsing. With `XmlResolver` null, no external resources are fetched
                            // during parsing. A missing `Update` node or attribute throws, and the
                            // catch leaves `fwLink` empty; `NewFWVer` may already be set by then.
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?>" + firmWareReply);
                            XmlNode node = doc.SelectSingleNode("//Update");
                            ImageLib.Common.NewFWVer = node.Attributes["NewVersion"].Value;
                            fwLink = node.Attributes["URL"].Value;
                            firmWareChecksum = node.Attributes["Checksum"].Value;
                        }
                        catch
                        {
                            fwLink = "";
                        }
                    }
                    else if(!NetOk)
                    {
                        notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.MaybeNoInternetAccess, ToolTipIcon.Info);
                    }
                    else
                    {
                        fwLink = string.Empty;
                    }
                }
            }
            // The software version compared is the version of the running assembly.
            string softWareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
               
            NetOk = false;
              
            string softWareReply = m_update.GetLatestVersionInfo(softWareVersion, UpdateType.SOFTWARE, out NetOk);                        
            if (NetOk)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?>" + softWareReply);
                        XmlNode node = doc.SelectSingleNode("//Update");                       
                        swLink = node.Attributes["URL"].Value;
                        softWareChecksum = node.Attributes["Checksum"].Value;
                    }
                    catch
                    {
                        swLink = "";
                    }
                }
            else if(!NetOk)
            {
                notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.MaybeNoInternetAccess, ToolTipIcon.Info);
            }
             else
             {
                swLink = string.Empty;
             }
            
            // The software link takes precedence for the prompt; the firmware-style dialog is
            // shown only when there is a firmware link alone.
            if (!string.IsNullOrEmpty(swLink) || !string.IsNullOrEmpty(fwLink))
            {
                FrmDialog frmd = null;
                if (!string.IsNullOrEmpty(swLink))
                {
                    frmd = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.HasNewVersionUpdateNow, Utils.Common.MyDialogType.Confirm);
                }
                else
                {
                    frmd = new FrmDialog(Resources.Strings.notifyIconMiddleTextFW, Resources.Strings.HasNewVersionUpdateNowFW, Utils.Common.MyDialogType.Confirm);
                    frmd.Change2FirmwareNotifyStyle();
                }

                if (frmd.ShowDialog(this) == DialogResult.Yes)
                {
                    // Both links and checksums are passed, and an empty link tells the dialog
                    // there is nothing to fetch for that part.
                    UpdateProcess updateUI = new UpdateProcess(fwLink, swLink, firmWareChecksum, softWareChecksum);
                    updateUI.ShowDialog();
                    if (updateUI.SetUpNow)
                    {
                        this.Hide();
                    }
                    // A `NewerFirmAvailable` result is followed by a firmware-styled success
                    // dialog.
                    if (updateUI.UpdateCode == SoftHardwareUpdate.UpdateCode.NewerFirmAvailable)
                    {
                        FrmDialog frmd1 = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.UpdateFirmwareSuccessfully, Utils.Common.MyDialogType.Error);
                        frmd1.Change2FirmwareStyle();
                        frmd1.ShowDialog(this);
                    }

                }
            }
            else if(NetOk)
            {
                // At this point `NetOk` reflects only the software request, so "up to date" is
                // shown only when that request succeeded and neither link was found.
                notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.UpToDate, ToolTipIcon.Info);
                TraceMiddleware.Information("Up to date");
            }
            updating = false;
        }

        /// <summary>
        /// Shows one line of a process's error output in an error dialog, titled for software when
        /// `swLink` is set and for firmware otherwise.
        /// </summary>
        private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            FrmDialog frmd = null;
            if (!string.IsNullOrEmpty(swLink))
            {
                frmd = new FrmDialog(Resources.Strings.notifyIconMiddleText, e.Data, Utils.Common.MyDialogType.Error);
            }
            else
            {
                frmd = new FrmDialog(Resources.Strings.notifyIconMiddleTextFW, e.Data, Utils.Common.MyDialogType.Error);
            }           
            frmd.ShowDialog(this);
        }
        #endregion

        /// <summary>
        /// The menu uses the same path as the automatic check, including the guest and re-entry
        /// rules.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.HardAndSoftwareUpdate();
        }

        /// <summary>
        /// Restores the device firmware. Online, it downloads and unpacks the latest package and
        /// records its version; offline, it reuses the package unpacked last time. Any failure in
        /// either path ends in a fail balloon, and no connected device gives a no-connect balloon.
        /// </summary>
        private void systemRestoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            bool  NetOk   = false;
            updating = true;
            string url = string.Empty;
            if (ImageLib.Common.GetImportDrives().Count >= 1)
            {
                string firmWareVersion = ImageLib.Common.GetFWVersionInfo();
                firmWareVersion = "1.01";
                if (ImageLib.Common.DevicePath != "")
                {
                    // A failed request does not throw here; it sends the code to the offline
                    // branch below.
                    string firmWareReply = m_update.GetLatestVersionInfo(firmWareVersion, UpdateType.FIRMWARE, out NetOk);
                    try
                    {
                        if (NetOk)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?>" + firmWareReply);
                            XmlNode node = doc.SelectSingleNode("//Update");
                            ImageLib.Common.NewFWVer = node.Attributes["NewVersion"].Value;
                            url = node.Attributes["URL"].Value;
                            //down and open
                            string fileName = url.Substring(url.LastIndexOf('/') + 1);

                            string filePath = Folder.GetUpdateFolder();
                            filePath = Path.Combine(filePath, fileName);
                            DownloadFile downFile = new DownloadFile(url, filePath, null);
                            downFile.OverwriteFile = true;
                            downFile.StartSingle();

                            // The old `FwData` folder is deleted so the unpacked files come only
                            // from this package.
                            string output = Path.Combine(Folder.GetUpdateFolder(), @"FwData\");
                            if (Directory.Exists(output))
                            {
                                Directory.Delete(output, true);
                            }

                            UnZipClass.UnZip(filePath, output);

                            // FWVer.txt keeps the full version text so a later offline restore can
                            // write the same value to the device.
                            File.Delete(Path.Combine(output, "FWVer.txt"));
                            StreamWriter sw = new StreamWriter(Path.Combine(output, "FWVer.txt"));
                            sw.Write("SQFWVER." + ImageLib.Common.NewFWVer);
                            sw.Close();

                            RestoreFile("SQFWVER." + ImageLib.Common.NewFWVer, RestoreType.restoreUPfile);
                        }
                        else
                        {
                            // Offline path: both the cached `FwData` folder and its FWVer.txt must
                            // exist, otherwise the read throws and the fail balloon is shown.
                            string filePath = Folder.GetUpdateFolder();
                            filePath = Path.Combine(filePath, @"FwData\");                            
                            StreamReader sr = new StreamReader(Path.Combine(filePath, "FWVer.txt"));
                            string newfwver = sr.ReadToEnd();
                            sr.Close();
                            RestoreFile(newfwver, RestoreType.restoreSourceFile);
                        }
                    }
                    catch
                    {
                        // Reached on any download, unzip, parse or copy failure, including a
                        // failed `RestoreFile`.
                        notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.SystemRestoreFail, ToolTipIcon.Info);
                    }
                }
            }
            else
            {
                notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.SystemRestoreNoConnect, ToolTipIcon.Info);
            }
         
            updating = false;
        }
        /// <summary>
        /// Copies every .bin file from the cached `FwData` folder onto the device, overwriting
        /// existing files, then writes `newVersion` to a hidden SQFWVER.txt on the device.
        /// `DevicePath` is joined to each file name by plain concatenation, so it is expected to
        /// end with a separator.
        /// </summary>
        private void RestoreFile(string newVersion, RestoreType restoreType)
        {
            string filePath = Folder.GetUpdateFolder();
            filePath = Path.Combine(filePath, @"FwData\");
            string[] fileNames = Directory.GetFiles(filePath,"*.bin" );
            foreach (string item in fileNames)
            {
                File.Copy(item, ImageLib.Common.DevicePath + Path.GetFileName(item), true);

            }
            string newVerPath = Path.Combine(ImageLib.Common.DevicePath, "SQFWVER.txt");
            // The old file is deleted first because opening an existing hidden file for create
            // with `StreamWriter` throws.
            File.Delete(newVerPath);
            StreamWriter sw = new StreamWriter(newVerPath);
            sw.Write(newVersion);
            sw.Close();
            File.SetAttributes(newVerPath, FileAttributes.Hidden);
            notifyIconMiddle.ShowBalloonTip(2000, Resources.Strings.notifyIconMiddleText, Resources.Strings.SystemRestoreSuccessfully, ToolTipIcon.Info);

        }
    }
}
