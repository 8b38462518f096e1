/*
 * Tray form for the stand-alone updater: it checks the firmware version when a device is connected
 * and the software version of the running assembly, asks the user, and runs `UpdateProcess` with
 * the links and checksums found. `bShowMessage` decides whether network-error and up-to-date
 * dialogs appear, and the `updating` flag ignores a call made while a check is already running.
 * When the update dialog reports that setup should start now, the process ends.
 */
using System;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Controls;
using Microsoft.Win32;
using System.Reflection;
using ZenneVio.RenmeVex.Utils.HttpDownload;
using ZenneVio.RenmeVex.ImageLib;
using System.Diagnostics;
using System.Xml;
using ZenneVio.RenmeVex.SoftwareUpdate.Properties;

namespace ZenneVio.RenmeVex.SoftwareUpdate
{
    public partial class MainForm : Form
    {
        DigitalCameraDevice _driverDetector = null;
        bool updating = false;

        SoftHardwareUpdate m_update = new SoftHardwareUpdate();
        public MainForm()
        {
            InitializeComponent();
            _driverDetector = new DigitalCameraDevice();
        }

        /// <summary>
        /// `base.SetVisibleCore` is never called, so the window never becomes visible; each
        /// visibility request only reloads the localized texts.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            GetResources();
        }
        /// <summary>
        /// The culture is set before any `Strings` value is read, so the menu texts and tooltip use
        /// it.
        /// </summary>
        private void GetResources()
        {
            Utils.ResourceCulture resCulture = new ResourceCulture();
            Resources.Strings.Culture = resCulture.CI;
            checkForUpdatesToolStripMenuItem.Text = Resources.Strings.CheckForUpdates;
            aboutToolStripMenuItem.Text = Resources.Strings.About ;
            exitToolStripMenuItem.Text = Resources.Strings.Exit ;
            notifyIconMiddle.Text = Resources.Strings.notifyIconMiddleText;
        }

        /// <summary>
        /// An empty URL means no update for that part; a parse failure also leaves the URL empty
        /// rather than stopping the check.
        /// </summary>
        public void HardAndSoftwareUpdate(bool bShowMessage)
        {
            if (updating) return;
            bool netOk = false;
            updating = true;
            string firmwareUrl = string.Empty;
            string softwareUrl = string.Empty;
            string firmwareChecksum = string.Empty;
            string softwareChecksum = string.Empty;

            Utils.TraceMiddleware.Information("Common.GetImportDrives().Count:"+ImageLib.Common.GetImportDrives().Count.ToString());
            if (ImageLib.Common.GetImportDrives().Count >= 1)
            {
                string fwVersionInfo = ImageLib.Common.GetFWVersionInfo();
                // An empty firmware version skips the firmware request, and the software check
                // still runs.
                if (fwVersionInfo != "")
                {
                    string firmwareReply = m_update.GetLatestVersionInfo(fwVersionInfo, Utils.UpdateType.FIRMWARE, out netOk);
                    if (netOk)
                    {
                        try
                        {
                            XmlDocument xdoc = new XmlDocument();
                            // A declaration is prepended because the reply is an XML fragment; a
                            // missing node or attribute throws, and the catch leaves `firmwareUrl`
                            // empty.
                            xdoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + firmwareReply);
                            XmlNode xnode = xdoc.SelectSingleNode("//Update");
                            ImageLib.Common.NewFWVer = xnode.Attributes["NewVersion"].Value;
                            firmwareUrl = xnode.Attributes["URL"].Value;
                            firmwareChecksum = xnode.Attributes["Checksum"].Value;
                        }
                        catch
                        {
                            firmwareUrl = "";
                        }
                    }
                    else if (!netOk)//Network Error
                    {
                        // With messages on, a firmware network error shows a dialog, clears the
                        // flag and ends the whole check. With messages off, the software check
                        // continues.
                        if (bShowMessage)
                        {
                            FrmDialog dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.MaybeNoInternetAccess, Utils.Common.MyDialogType.OK);
                            dialog.ShowDialog(this);
                            updating = false;
                            return;
                        }
                    }
                    else
                    {
                        firmwareUrl = string.Empty;
                    }
                }
            }            

            string softwareVersionInfo = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            netOk = false;
            string softwareReply = m_update.GetLatestVersionInfo(softwareVersionInfo, Utils.UpdateType.SOFTWARE, out netOk);
            if (netOk)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + softwareReply);
                    XmlNode xnode = xdoc.SelectSingleNode("//Update");
                    softwareUrl = xnode.Attributes["URL"].Value;
                    softwareChecksum = xnode.Attributes["Checksum"].Value;
                }
                catch
                {
                    softwareUrl = "";
                }
            }
            else if (!netOk)//Network Error
            {
                // A software network error only shows a dialog when messages are on; a firmware
                // link found earlier can still lead to the prompt below.
                if (bShowMessage)
                {
                    FrmDialog dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.MaybeNoInternetAccess, Utils.Common.MyDialogType.OK);
                    dialog.ShowDialog(this);
                }
            }
            else
            {
                softwareUrl = string.Empty;
            }
            if (!string.IsNullOrEmpty(softwareUrl) || !string.IsNullOrEmpty(firmwareUrl))
            {                
                FrmDialog frmDialogTip = null;
                // The software prompt takes precedence; the firmware-styled prompt appears only
                // when a firmware link is the sole result.
                if (!string.IsNullOrEmpty(softwareUrl))//show software update dlg
                {
                    frmDialogTip = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.HasNewVersionUpdateNow, Utils.Common.MyDialogType.YesNo);
                }
                else//show firmware update dlg
                {
                    frmDialogTip = new FrmDialog(Resources.Strings.notifyIconMiddleTextFW, Resources.Strings.HasNewVersionUpdateNowFW, Utils.Common.MyDialogType.YesNo);
                    frmDialogTip.Change2FirmwareNotifyStyle();
                }
                if (frmDialogTip.ShowDialog(this) == DialogResult.Yes)
                {
                    UpdateProcess updateProcess = new UpdateProcess(firmwareUrl, softwareUrl, firmwareChecksum, softwareChecksum);
                    updateProcess.ShowDialog();
                    // When setup is to start now, the form hides and the process exits with code
                    // -1.
                    if (updateProcess.SetUpNow)
                    {
                        this.Hide();
                        System.Environment.Exit(-1);
                    }
                    if (updateProcess.UpdateCode == Utils.SoftHardwareUpdate.UpdateCode.NewerFirmAvailable)// update firmware successfully
                    {
                        FrmDialog dlg = new FrmDialog(Resources.Strings.notifyIconMiddleTextFW, Resources.Strings.UpdateFirmwareSuccessfully, Utils.Common.MyDialogType.OK);
                        dlg.Change2FirmwareStyle();
                        dlg.ShowDialog(this);
                    }
                    // Both dialogs are disposed after use, since each check creates new instances.
                    updateProcess.Dispose();
                }
                frmDialogTip.Dispose();
            }
            else if (netOk)
            {
                if (bShowMessage)
                {
                    // "Up to date" is reported only when the software request succeeded, no link
                    // was found, and messages are on.
                    FrmDialog dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.UpToDate, Utils.Common.MyDialogType.OK);
                    dialog.ShowDialog(this);
                    Utils.Trace.Information("Up to date");
                }
            }

            updating = false;
        }
    }
}
