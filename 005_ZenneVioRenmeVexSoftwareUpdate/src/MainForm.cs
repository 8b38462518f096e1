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
        /// The base method is never called, so the form never becomes visible; each visibility
        /// request only reloads the localized menu and tray texts.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            GetResources();
        }
        private void GetResources()
        {
            Utils.ResourceCulture resCulture = new ResourceCulture();
            Resources.Strings.Culture = resCulture.CI;
            checkForUpdatesToolStripMenuItem.Text = Resources.Strings.CheckForUpdates;
            aboutToolStripMenuItem.Text = Resources.Strings.About ;
            exitToolStripMenuItem.Text = Resources.Strings.Exit ;
            notifyIconMiddle.Text = Resources.Strings.notifyIconMiddleText;
        }

        public void HardAndSoftwareUpdate(bool bShowMessage)
        {
            // Re-entry guard. Every normal exit must clear it; the firmware network-error path
            // clears it before returning.
            if (updating) return;
            bool bGet = false;
            updating = true;
            string urlf = string.Empty;
            string urls = string.Empty;
            string checkf = string.Empty;
            string checks = string.Empty;

            Utils.TraceMiddleware.Information("Common.GetImportDrives().Count:"+ImageLib.Common.GetImportDrives().Count.ToString());
            // Firmware is checked only when at least one import drive is attached and that drive
            // reports a non-empty version.
            if (ImageLib.Common.GetImportDrives().Count >= 1)
            {
                string fwVersionInfo = ImageLib.Common.GetFWVersionInfo();
                if (fwVersionInfo != "")
                {
                    string rstF = m_update.GetLatestVersionInfo(fwVersionInfo, Utils.UpdateType.FIRMWARE, out bGet);
                    if (bGet)
                    {
                        try
                        {
                            XmlDocument xdoc = new XmlDocument();
                            // The reply is an XML fragment, so a declaration is prefixed before
                            // parsing. A missing Update node or attribute throws and leaves no
                            // firmware URL, though NewFWVer may already be set by then.
                            xdoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + rstF);
                            XmlNode xnode = xdoc.SelectSingleNode("//Update");
                            ImageLib.Common.NewFWVer = xnode.Attributes["NewVersion"].Value;
                            urlf = xnode.Attributes["URL"].Value;
                            checkf = xnode.Attributes["Checksum"].Value;
                        }
                        catch
                        {
                            urlf = "";
                        }
                    }
                    else if (!bGet)//Network Error
                    {
                        // Without messages, a firmware network error falls through to the software
                        // check instead of returning.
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
                        urlf = string.Empty;
                    }
                }
            }            

            string softwareVersionInfo = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Reset so the up-to-date branch below depends only on the software query.
            bGet = false;
            string rstS = m_update.GetLatestVersionInfo(softwareVersionInfo, Utils.UpdateType.SOFTWARE, out bGet);
            if (bGet)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + rstS);
                    XmlNode xnode = xdoc.SelectSingleNode("//Update");
                    urls = xnode.Attributes["URL"].Value;
                    checks = xnode.Attributes["Checksum"].Value;
                }
                catch
                {
                    urls = "";
                }
            }
            else if (!bGet)//Network Error
            {
                if (bShowMessage)
                {
                    FrmDialog dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.MaybeNoInternetAccess, Utils.Common.MyDialogType.OK);
                    dialog.ShowDialog(this);
                }
            }
            else
            {
                urls = string.Empty;
            }
            if (!string.IsNullOrEmpty(urls) || !string.IsNullOrEmpty(urlf))
            {                
                FrmDialog frmDialogTip = null;
                // A software update takes precedence in the prompt; both URLs still go to the
                // download window.
                if (!string.IsNullOrEmpty(urls))//show software update dlg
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
                    UpdateProcess downloadFile = new UpdateProcess(urlf, urls, checkf, checks);
                    downloadFile.ShowDialog();
                    if (downloadFile.SetUpNow)
                    {
                        // SetUpNow means the installer was launched. The process exits with -1 at
                        // once, so the mutex release in Main and the flag reset below are skipped.
                        this.Hide();
                        System.Environment.Exit(-1);
                    }
                    // UpdateProcess sets this code only after the firmware files were written to
                    // the device.
                    if (downloadFile.UpdateCode == Utils.SoftHardwareUpdate.UpdateCode.NewerFirmAvailable)// update firmware successfully
                    {
                        FrmDialog dlg = new FrmDialog(Resources.Strings.notifyIconMiddleTextFW, Resources.Strings.UpdateFirmwareSuccessfully, Utils.Common.MyDialogType.OK);
                        dlg.Change2FirmwareStyle();
                        dlg.ShowDialog(this);
                    }
                    downloadFile.Dispose();
                }
                frmDialogTip.Dispose();
            }
            else if (bGet)
            {
                // Reached only when the software query succeeded and neither query yielded a URL;
                // a firmware query failure does not block the up-to-date message.
                if (bShowMessage)
                {
                    FrmDialog dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText, Resources.Strings.UpToDate, Utils.Common.MyDialogType.OK);
                    dialog.ShowDialog(this);
                    Utils.Trace.Information("Up to date");
                }
            }

            updating = false;
        }
    }
}
