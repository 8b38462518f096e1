/*
 * A full-screen, top-most shell window that gates the application at startup. The constructor runs
 * in a fixed order: culture and configuration, an optional online update check, a USB-device lock
 * check that may end the process, screen-resolution enforcement, a splash on its own thread, then
 * designer setup and the database connection. ScreenX and ScreenY are read live from
 * GetSystemMetrics. They feed both the minimum-size check and the layout of four colour buttons,
 * whose choice is saved to configuration. The first Application.Idle event closes the splash, and
 * every real close reason runs SystemExitSetting and ends the process.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using ZenneVio.RenmeVex.Controls;
using System.Xml;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.UI.Properties;
using ZenneVio.RenmeVex.UI.Resources;
using ZenneVio.RenmeVex.SoftwareUpdate;

namespace ZenneVio.RenmeVex.UI
{
    public class MainForm : Form
    {
        #region member
        /// <summary>
        /// Window message number posted to the message-box window by CloseMessageBox.
        /// </summary>
        public const int WM_CLOSE = 0x0010;

        #region Background Color
		/// <summary>
		/// Values 1 to 4 are the colour codes stored as text in configuration and matched as
		/// strings in InitBackgroundSelection. Blue starts at 1, so Green, Orange and Gray follow
		/// as 2, 3 and 4.
		/// </summary>
		private enum BackGroundColor
		{
			Blue = 1,
			Green,
			Orange,
			Gray
		}
		#endregion
        /// <summary>
        /// Indexes passed to GetSystemMetrics for the primary screen's width and height in pixels.
        /// </summary>
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;

        /// <summary>
        /// Below this size the constructor exits, SetResolution1024 switches to it, and at exactly
        /// this size the colour buttons get no room.
        /// </summary>
        private const int SM_WIDTH = 1024;
        private const int SM_HEIGHT = 768;

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int which);

        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string strMessage);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Each access queries the system, so after SetResolution1024 changes the display mode this
        /// returns the new width.
        /// </summary>
        public static int ScreenX
        {
            get
            {
                return GetSystemMetrics(SM_CXSCREEN);
            }
        }

        public static int ScreenY
        {
            get
            {
                return GetSystemMetrics(SM_CYSCREEN);
            }
        }

        public static string CameraPath
        {
            get { return MainForm._cameraPath; }
        }

        private static string _cameraPath = string.Empty;

        public int m_QueryCancelAutoPlay = 0;

        string strMDBPath = "";

        /// <summary>
        /// Holds the four colour buttons; they are added in the constructor only after
        /// InitializeComponent has created them.
        /// </summary>
        GroupButton _backGroup = new GroupButton();


        /// <summary>
        /// The same path that CheckSoftwareStatus builds for itself. CheckDevice writes LOCKED here
        /// and UnlockDevice writes UNLOCKED.
        /// </summary>
        private string unlockPath = Path.Combine(ZenneVio.RenmeVex.Utils.Folder.GetAllUserSoftwareExtendFolder(), "setting.txt");

        /// <summary>
        /// Created in HardAndSoftwareUpdate and again in CheckDevice when the device is absent. It
        /// is set to null after the first plug-in event.
        /// </summary>
        DigitalCameraDevice driverDetector;
        #endregion

        public MainForm()
        {
            // Set first so that any message box shown during the rest of startup uses the chosen
            // culture's strings.
            ZenneVio.RenmeVex.Utils.ResourceCulture rC = new ZenneVio.RenmeVex.Utils.ResourceCulture();
            ZenneVio.RenmeVex.UI.Resources.Strings.Culture = rC.CI;

            // From here on, relative paths resolve against the executable's folder.
            Environment.CurrentDirectory = Application.StartupPath;
            // Points ParentControlCfg.FilePath at the copied file before GetCfgValues reads it, so
            // values load from the copy.
            CopyUserDataToApp();
            ZenneVio.RenmeVex.Utils.PCCfgObject.GetCfgValues();

            // The update check runs before the lock check and before the splash starts, so its
            // dialogs appear without a splash.
            if (ZenneVio.RenmeVex.Utils.PCCfgObject.IsAllowAutoUpdate)
            {
                HardAndSoftwareUpdate();
            }
            //add locked/unlocked software
            CheckSoftwareStatus();

            //the application will load FirmWare.exe when "GetFWVersionInfo"
            //we use Idle event to close it when progress into idle original status
            Application.Idle += new EventHandler(OnApplicationIdle);

            // Records the original primary-screen size before SetResolution1024 can change it.
            GetScreenResolution();
            //Get system information
            ZenneVio.RenmeVex.Utils.SysParas.MainhWnd = this.Handle;
            ZenneVio.RenmeVex.Utils.SysParas.WinKeyLock(true);

            ZenneVio.RenmeVex.Utils.KeyBordHook.HookStart();

            //禁用屏保
            ZenneVio.RenmeVex.Utils.WinLock.SystemParametersInfoW(ZenneVio.RenmeVex.Utils.WinLock.SPI_SETSCREENSAVEACTIVE, 0, IntPtr.Zero, 0);

            // When set, the display is switched to 1024×768 and the check below sees the new size.
            // Otherwise the current size is stored as the Width and Height that MainForm_MouseMove
            // later clips the cursor to.
            if (ZenneVio.RenmeVex.Utils.PCCfgObject.IsSetScreenResolution)
            {
                SetResolution1024();
            }
            else
            {
                ZenneVio.RenmeVex.Utils.PCCfgObject.Width = MainForm.ScreenX;
                ZenneVio.RenmeVex.Utils.PCCfgObject.Height = MainForm.ScreenY;
            }

            //when resolution is less than 1024*768, can't run this application
            if (ScreenX < SM_WIDTH || ScreenY < SM_HEIGHT)
            {
                CloseSplash();
                MessageBoxEx.Show(Strings.Screenresolutionshouldnotbelessthan);
                Environment.Exit(Environment.ExitCode);
            }

            // The splash runs its own modal loop on a separate thread while the constructor
            // continues; OnApplicationIdle closes it once the main loop first goes idle.
            Thread tSplash = new Thread(SplashWindow);
            tSplash.Start();

            ZenneVio.RenmeVex.Utils.SysParas.GetSystemInfo();

            InitializeComponent();
            SetTopMost();

            // This must follow InitializeComponent, because the button fields are null until it
            // runs.
            _backGroup.AddButton(btnBackground0);
            _backGroup.AddButton(btnBackground1);
            _backGroup.AddButton(btnBackground2);
            _backGroup.AddButton(btnBackground3);

            // The database is initialised and then connected, both on the same path.
            ZenneVio.RenmeVex.ImageLib.Database.InitMDB(ZenneVio.RenmeVex.Utils.Folder.GetDatabasePath());
            ZenneVio.RenmeVex.ImageLib.Database.ConnectMDB(ZenneVio.RenmeVex.Utils.Folder.GetDatabasePath());

            //创建桌面快捷方式
            ZenneVio.RenmeVex.Utils.Folder.CreateShortCut();
        }

        private void SetTopMost()
        {
            this.TopMost = true;
        }


        #region Background Color
        /// <summary>
        /// Every colour handler does the same three steps: store the code in memory, repaint the
        /// form, and persist the code under "BackgroundColor" so that InitBackgroundSelection
        /// restores it on the next start.
        /// </summary>
        private void btnBackground1_Click(object sender, EventArgs e)
        {
            int iColorNum = (int)BackGroundColor.Blue;

            PCCfgObject.BackgroundColor = iColorNum.ToString();
            this.BackColor = GetBackGroundColor(iColorNum.ToString());
            ParentControlCfg.SetCfgValue("BackgroundColor", PCCfgObject.BackgroundColor);
        }

        private void btnBackground2_Click(object sender, EventArgs e)
        {
            int iColorNum = (int)BackGroundColor.Green;

            PCCfgObject.BackgroundColor = iColorNum.ToString();
            this.BackColor = GetBackGroundColor(iColorNum.ToString());
            ParentControlCfg.SetCfgValue("BackgroundColor", PCCfgObject.BackgroundColor);
        }

        private void btnBackground3_Click(object sender, EventArgs e)
        {
            int iColorNum = (int)BackGroundColor.Orange;

            PCCfgObject.BackgroundColor = iColorNum.ToString();
            this.BackColor = GetBackGroundColor(iColorNum.ToString());
            ParentControlCfg.SetCfgValue("BackgroundColor", PCCfgObject.BackgroundColor);
        }

        /// <summary>
        /// btnBackground0 carries code 4 (Gray), not 0.
        /// </summary>
        private void btnBackground0_Click(object sender, EventArgs e)
        {
            int iColorNum = (int)BackGroundColor.Gray;

            PCCfgObject.BackgroundColor = iColorNum.ToString();
            this.BackColor = GetBackGroundColor(iColorNum.ToString());
            ParentControlCfg.SetCfgValue("BackgroundColor", PCCfgObject.BackgroundColor);
        }

        /// <summary>
        /// Turns a stored code string into a colour. "2" gives Green (153,204,51). "7" is above
        /// Gray, so it becomes Blue (51,204,255). Unparsable text is logged and stays Gray. A code
        /// of 0 or below matches no case and keeps the gray set before the switch.
        /// </summary>
        private Color GetBackGroundColor(string ID)
        {
            int iColorNum = (int)BackGroundColor.Gray;
            try
            {
                iColorNum = Convert.ToInt16(ID);
            }
            catch (Exception Err)
            {
                Trace.Error("Get color from config file error,id:" + ID, Err);
            }
            if (iColorNum > (int)BackGroundColor.Gray)
            {
                iColorNum = (int)BackGroundColor.Blue;
            }

            Color cBackgroundColor = Color.FromArgb(204, 204, 204);
            switch ((BackGroundColor)iColorNum)
            {
                case BackGroundColor.Blue:
                    cBackgroundColor = Color.FromArgb(51, 204, 255);
                    break;
                case BackGroundColor.Gray:
                    cBackgroundColor = Color.FromArgb(204, 204, 204);
                    break;
                case BackGroundColor.Green:
                    cBackgroundColor = Color.FromArgb(153, 204, 51);
                    break;
                case BackGroundColor.Orange:
                    cBackgroundColor = Color.FromArgb(255, 153, 51);
                    break;
            }

            return cBackgroundColor;
        }

        /// <summary>
        /// Spreads the form over the whole screen, centres the 1024-wide tabs horizontally, and
        /// places the colour buttons in whatever space exceeds 1024×768.
        /// </summary>
        private void InitBackgroundSelection()
        {
            this.Location = new Point(0, 0);
            this.Size = new Size(MainForm.ScreenX, MainForm.ScreenY);

            int iLeftMargin = 0;
            int iTopMargin = 0;
            int iButtonSize = 0;
            int iStartPointX = 0;
            int iStartPointY = 0;
            bool bIsHorizontal = true;

            if (ScreenX >= SM_WIDTH)
            {
                iLeftMargin = (ScreenX - SM_WIDTH) / 2;
            }

            // When there is extra height, the buttons form a row at the bottom right. At 1280×1024
            // the size is 25, the top margin is (1024-768-25)/2 = 115, the left margin is 128,
            // start X is 1280-30*4 = 1160 and start Y is 1024-25-10 = 989.
            if (ScreenY > SM_HEIGHT)
            {
                if (ScreenY - SM_HEIGHT > 25)
                {
                    iButtonSize = 25;
                }
                else
                {
                    iButtonSize = ScreenY - SM_HEIGHT;
                }
                iTopMargin = (ScreenY - SM_HEIGHT - iButtonSize) / 2;
                iStartPointX = ScreenX - (iButtonSize + 5) * 4;
                iStartPointY = ScreenY - iButtonSize - 10;
            }
            else if (ScreenX > SM_WIDTH && (ScreenX - SM_WIDTH) / 2 > 30)
            {
                // This branch applies with no extra height but side margins over 30, and the
                // buttons stack in a column at the right edge. At 1366×768 the margin is 171,
                // start X is 1366-30 = 1336 and start Y is 768-120 = 648.
                bIsHorizontal = false;
                iButtonSize = 25;
                iStartPointX = ScreenX - iButtonSize - 5;
                iStartPointY = ScreenY - (iButtonSize + 5) * 4;
            }


            // At exactly 1024×768 both margins stay 0 and iButtonSize stays 0, so the else branch
            // below hides all four buttons.
            this.mainTabs.Location = new Point(iLeftMargin, iTopMargin);

            btnBackground0.ButtonBorder = btnBackground1.ButtonBorder = btnBackground2.ButtonBorder = btnBackground3.ButtonBorder = true;
            if (iButtonSize > 0)
            {
                btnBackground0.Visible = btnBackground1.Visible = btnBackground2.Visible = btnBackground3.Visible = true;
                btnBackground0.Size = btnBackground1.Size = btnBackground2.Size = btnBackground3.Size = new Size(iButtonSize, iButtonSize);

                // Buttons are spaced by their size plus a 5-pixel gap, in the order 0, 1, 2, 3.
                if (bIsHorizontal)
                {
                    btnBackground0.Location = new Point(iStartPointX, iStartPointY);
                    btnBackground1.Location = new Point(iStartPointX + iButtonSize + 5, iStartPointY);
                    btnBackground2.Location = new Point(iStartPointX + 2 * (iButtonSize + 5), iStartPointY);
                    btnBackground3.Location = new Point(iStartPointX + 3 * (iButtonSize + 5), iStartPointY);
                }
                else
                {
                    btnBackground0.Location = new Point(iStartPointX, iStartPointY);
                    btnBackground1.Location = new Point(iStartPointX, iStartPointY + iButtonSize + 5);
                    btnBackground2.Location = new Point(iStartPointX, iStartPointY + 2 * (iButtonSize + 5));
                    btnBackground3.Location = new Point(iStartPointX, iStartPointY + 3 * (iButtonSize + 5));
                }

                this.BackColor = GetBackGroundColor(PCCfgObject.BackgroundColor);

                // Marks the saved choice active. Code "4" maps to btnBackground0, and any code
                // outside "1" to "4" leaves all four inactive.
                switch (PCCfgObject.BackgroundColor)
                {
                    case "1":
                        btnBackground1.Active = true;
                        break;
                    case "2":
                        btnBackground2.Active = true;
                        break;
                    case "3":
                        btnBackground3.Active = true;
                        break;
                    case "4":
                        btnBackground0.Active = true;
                        break;
                }
            }
            else
            {
                btnBackground0.Visible = btnBackground1.Visible = btnBackground2.Visible = btnBackground3.Visible = false;
            }
        }
        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.mainTabs.Show();
        }

        /// <summary>
        /// Runs at Load, after the constructor may have switched to 1024×768, so the layout uses
        /// the final screen size.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            InitBackgroundSelection();
        }


        #region splash
        /// <summary>
        /// Created on the splash thread in SplashWindow, then closed and cleared through
        /// CloseSplash, so both threads touch it.
        /// </summary>
        LoadForm splashForm;

        /// <summary>
        /// NB: we use Idle to find the precie time to close the Splash. like Microsoft,Adobe
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            // If the splash thread has not yet created the form, nothing is closed here, but the
            // handler is still removed below.
            if (splashForm != null)
            {
                if (splashForm.InvokeRequired)
                {
                    // We're not in the UI thread, so we need to call Invoke
                    splashForm.Invoke(new CloseSplashHandler(CloseSplash));
                }
                else
                {
                    CloseSplash();
                }
            }

            Application.Idle -= OnApplicationIdle; // Now we're idle, remove handler
        }

        /// <summary>
        /// ShowDialog blocks this thread in the splash's own message loop until CloseSplash closes
        /// the form.
        /// </summary>
        private void SplashWindow()
        {
            splashForm = new LoadForm();

            splashForm.ShowDialog();

        }

        // Delegate for Cross Thread call to close
        private delegate void CloseSplashHandler();

        /// <summary>
        /// Clearing the field makes a second call do nothing.
        /// </summary>
        private void CloseSplash()
        {
            if (splashForm != null)
            {
                splashForm.Close();
                splashForm = null;
            }
        }

        #endregion

        #region GetScreenResolution
        //Get screen resolution
        private void GetScreenResolution()
        {
            Screen PrimaryScreen = Screen.PrimaryScreen;
            Rectangle r = PrimaryScreen.Bounds;
            SysParas.ScreenOriginalWidth = r.Width;
            SysParas.ScreenOriginalHeight = PrimaryScreen.Bounds.Height;
        }

        /// <summary>
        /// Returns CResolution's result, or false after logging if the call throws.
        /// </summary>
        private bool SetResolution1024()
        {
            try
            {
                return CResolution.SetResolution(SM_WIDTH, SM_HEIGHT);
            }
            catch (Exception Err)
            {
                Trace.Error("Set Resolution ", Err);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Copies the configuration file and points ParentControlCfg.FilePath at the returned path;
        /// this must run before GetCfgValues.
        /// </summary>
        private void CopyUserDataToApp()
        {
            string strNewPath = "";

            strNewPath = Folder.CopyUserDataToAppFolder(ZenneVio.RenmeVex.Utils.ParentControlCfg.FilePath);

            ZenneVio.RenmeVex.Utils.ParentControlCfg.FilePath = strNewPath;
        }

        /// <summary>
        /// Every listed close reason runs SystemExitSetting and ends the process with -1, so
        /// base.OnFormClosing is reached only for None. Exceptions are only logged.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                switch (e.CloseReason)
                {
                    case CloseReason.WindowsShutDown:
                        SysParas.SystemExitSetting();
                        Environment.Exit(-1);
                        break;

                    case CloseReason.UserClosing:
                        SysParas.SystemExitSetting();
                        Environment.Exit(-1);
                        break;
                    case CloseReason.TaskManagerClosing:
                        SysParas.SystemExitSetting();
                        Environment.Exit(-1);
                        break;
                    case CloseReason.FormOwnerClosing:
                        SysParas.SystemExitSetting();
                        Environment.Exit(-1);
                        break;

                    case CloseReason.ApplicationExitCall:
                        SysParas.SystemExitSetting();
                        Environment.Exit(-1);
                        break;

                    case CloseReason.None:
                        break;
                }
                base.OnFormClosing(e);
            }
            catch (Exception ex)
            {
                Trace.Error("OnFormClosing ", ex);
            }
        }


        //check Software status
        private void CheckSoftwareStatus()
        {
            // Reads the hidden status file. Only the whole text "UNLOCKED", compared after
            // upper-casing, skips the device check. A missing file or any other content, including
            // "LOCKED", runs CheckDevice.
            string path = Path.Combine(Folder.GetAllUserSoftwareExtendFolder(), "setting.txt");
            if (!File.Exists(path))
            {
                CheckDevice();
                return;
            }

            StreamReader sr = new StreamReader(path);
            string status = sr.ReadToEnd().ToUpper();
            sr.Close();

            if (status.ToUpper() == "UNLOCKED")
            {
                return;
            }

            CheckDevice();  
        }


        /// <summary>
        /// Looks for a top-level window titled exactly "MessageBox" and posts WM_CLOSE to it;
        /// PostMessage returns without waiting for the window to close.
        /// </summary>
        private void CloseMessageBox()
        {
            try
            {
                IntPtr ptr = FindWindow(null, "MessageBox");

                if (ptr != IntPtr.Zero)
                {
                    PostMessage(ptr, WM_CLOSE, System.IntPtr.Zero, System.IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                Trace.Error("CloseMessageBox", ex);
            }
        }

        //check device 
        private void CheckDevice()
        {
            // The device is identified by the vendor and product ID strings passed here. When it
            // is absent, the status file is rewritten as LOCKED and the user is prompted.
            if (!Win32Usb.FindUsbByVidPid("0813", "100F"))
            {
                //lock software
                if (File.Exists(unlockPath))
                {
                    // The old file is deleted first, because opening an existing hidden file for
                    // writing this way fails.
                    File.Delete(unlockPath);
                }

                StreamWriter sw = new StreamWriter(unlockPath);
                sw.Write("LOCKED");
                sw.Close();

                // The file is hidden after writing. Built-in Users are then granted full control
                // so any account can rewrite it later, and a failure to add the rule is ignored.
                File.SetAttributes(unlockPath, FileAttributes.Hidden);
                FileInfo f = new FileInfo(unlockPath);

                try
                {
                    FileSecurity fs = f.GetAccessControl();
                    fs.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));

                    f.SetAccessControl(fs);
                }
                catch { }

                // Subscribed before the dialog opens, so plugging in the device while the dialog
                // is up unlocks the software and closes the dialog.
                driverDetector = new DigitalCameraDevice();
                driverDetector.DevicePlugin += new DigitalCameraDevice.DeviceEventHandler(driverDetector_DevicePlugin);

                DialogResult diagResult = MessageBoxEx.Show(MessageBoxEx.MessageIcon.Information, Strings.EnableSoftware);
                
                // Yes or No ends the process. Any other result, such as the box being closed by
                // CloseMessageBox, lets the constructor continue.
                if (diagResult == DialogResult.Yes || diagResult == DialogResult.No)
                {
                    Environment.Exit(Environment.ExitCode);
                }
            }
            else
            {
                UnlockDevice();
            }           
        }

        /// <summary>
        /// Follows the same steps as the locked branch but writes UNLOCKED, so later starts skip
        /// the device check in CheckSoftwareStatus.
        /// </summary>
        private void UnlockDevice()
        {
            //unlock  software
            if (File.Exists(unlockPath))
            {
                File.Delete(unlockPath);
            }
            StreamWriter sw = new StreamWriter(unlockPath);
            sw.Write("UNLOCKED");
            sw.Close();
            File.SetAttributes(unlockPath, FileAttributes.Hidden);

            FileInfo f = new FileInfo(unlockPath);
            try
            {
                FileSecurity fs = f.GetAccessControl();
                fs.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                f.SetAccessControl(fs);
            }
            catch { }
        }
        
        /// <summary>
        /// Unlocking and closing the dialog each run on a background thread, so this handler
        /// returns at once and neither thread keeps the process alive. The detector is then
        /// detached and dropped, so only the first plug-in is handled.
        /// </summary>
        private void driverDetector_DevicePlugin(object sender, DriveDetectorEventArgs e)
        {
            //close messagebox
            Thread mthread = new Thread(new ThreadStart(UnlockDevice));
            mthread.IsBackground = true;
            mthread.Start();

            Thread thread = new Thread(new ThreadStart(CloseMessageBox));
            thread.IsBackground = true;
            thread.Start();

            driverDetector.DevicePlugin -= driverDetector_DevicePlugin;
            driverDetector = null;             
        }

        /// <summary>
        /// Confines the cursor to the configured Width×Height on every mouse move over the form.
        /// </summary>
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor.Clip = new Rectangle(0, 0, ZenneVio.RenmeVex.Utils.PCCfgObject.Width, ZenneVio.RenmeVex.Utils.PCCfgObject.Height);
        }

        /// <summary>
        /// Asks for a firmware update (only when an import drive exists and a device version is
        /// read) and for a software update. If either URL is non-empty, one prompt is shown and a
        /// single UpdateProcess handles both.
        /// </summary>
        private void HardAndSoftwareUpdate()
        {
			//update is only for admin. should not update when login as child&&guest
			if (ZenneVio.RenmeVex.Utils.DetectPermissions.GetGuestRole())
			{
				return;
			}

            ZenneVio.RenmeVex.Utils.SoftHardwareUpdate sUpdate = new ZenneVio.RenmeVex.Utils.SoftHardwareUpdate();
            bool bNetOk = false;
            string sFirmWareUrl = string.Empty;
            string sToolUrlAddress = string.Empty; //最新工具下载Url
            string sFirmWareChecksum = string.Empty;
            string sSoftWareChecksum = string.Empty;
            driverDetector = new DigitalCameraDevice();
            //判断是否有机子插入
            Trace.Information("Common.GetImportDrives().Count:" + ZenneVio.RenmeVex.ImageLib.Common.GetImportDrives().Count.ToString());
            if (ZenneVio.RenmeVex.ImageLib.Common.GetImportDrives().Count >= 1)
            {
                //FW版本获取
                string sDeviceFWVersion = ZenneVio.RenmeVex.ImageLib.Common.GetFWVersionInfo();

                if (sDeviceFWVersion != "")
                {
                    //get vesion and url
                    string sFirmWareReply = sUpdate.GetLatestVersionInfo(sDeviceFWVersion, ZenneVio.RenmeVex.Utils.UpdateType.FIRMWARE, out bNetOk);

                    if (bNetOk)
                    {
                        try
                        {
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.XmlResolver = null;
                            // The reply gets an XML declaration prepended before parsing. The
                            // first Update element supplies NewVersion, URL and Checksum, and any
                            // parse or missing-attribute error clears the URL so no firmware
                            // update is offered.
                            xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sFirmWareReply);
                            XmlNode node = xmldoc.SelectSingleNode("//Update");
                            ZenneVio.RenmeVex.ImageLib.Common.NewFWVer = node.Attributes["NewVersion"].Value;
                            sFirmWareUrl = node.Attributes["URL"].Value;
                            sFirmWareChecksum = node.Attributes["Checksum"].Value;
                        }
                        catch
                        {
                            sFirmWareUrl = "";
                        }

                    }
                }
            }

            //当前软件版本获取
            string sCurrentSoftware = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            bNetOk = false;
            //get software server information
            string sSoftWareReply = sUpdate.GetLatestVersionInfo(sCurrentSoftware, ZenneVio.RenmeVex.Utils.UpdateType.SOFTWARE, out bNetOk);
            if (bNetOk)
            {
                try
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    // Parsed the same way as the firmware reply; any error clears the software
                    // URL.
                    xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sSoftWareReply);
                    XmlNode node = xmldoc.SelectSingleNode("//Update");
                    sToolUrlAddress = node.Attributes["URL"].Value;
                    sSoftWareChecksum = node.Attributes["Checksum"].Value;
                }
                catch
                {
                    sToolUrlAddress = "";
                }
            }

            if (!string.IsNullOrEmpty(sToolUrlAddress) || !string.IsNullOrEmpty(sFirmWareUrl))
            {
                //判断是否要询问是否升级的对话框
                FrmDialog frmAskDialog = null;
                //软件升级
                if (!string.IsNullOrEmpty(sToolUrlAddress))
                {
                    // The software wording wins whenever a software URL exists, even if a firmware
                    // update is also pending.
                    frmAskDialog = new FrmDialog(Strings.notifyIconMiddleText, Strings.HasNewVersionUpdateNow, ZenneVio.RenmeVex.Utils.Common.MyDialogType.AskDialog);
                }
                else//固件升级
                {
                    frmAskDialog = new FrmDialog(Strings.notifyIconMiddleTextFW, Strings.HasNewVersionUpdateNowFW, ZenneVio.RenmeVex.Utils.Common.MyDialogType.AskDialog);
                    frmAskDialog.Change2FirmwareNotifyStyle();
                }

                if (frmAskDialog.ShowDialog(this) == DialogResult.Yes)
                {
                    UpdateProcess updProc = new UpdateProcess(sFirmWareUrl, sToolUrlAddress, sFirmWareChecksum, sSoftWareChecksum);
                    updProc.ShowDialog();
                    // When UpdateProcess reports SetUpNow and a software URL was offered, the
                    // process exits here.
                    if (updProc.SetUpNow && !string.IsNullOrEmpty(sToolUrlAddress))
                    {
                        Environment.Exit(-1);
                    }

                    #region update FW后显示软件是否升级成功对话框
                    // The firmware success message is shown only when UpdateCode is
                    // NewerFirmAvailable.
                    if (updProc.UpdateCode == ZenneVio.RenmeVex.Utils.SoftHardwareUpdate.UpdateCode.NewerFirmAvailable)//只升级固件
                    {
                        FrmDialog frmUpdateSuccessDlg = new FrmDialog(Strings.notifyIconMiddleTextFW, Strings.UpdateFirmwareSuccessfully, ZenneVio.RenmeVex.Utils.Common.MyDialogType.PromptDialog);
                        frmUpdateSuccessDlg.Change2FirmwareStyle();
                        frmUpdateSuccessDlg.ShowDialog(this);
                    }
                    #endregion
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private MainTabs mainTabs;
        private BitmapButton btnBackground1;
        private BitmapButton btnBackground2;
        private BitmapButton btnBackground3;
        private BitmapButton btnBackground0;

        /// <summary>
        /// The button locations and sizes set here are replaced in InitBackgroundSelection at Load.
        /// The form starts white until the saved colour is applied there.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnBackground3 = new BitmapButton();
            this.btnBackground2 = new BitmapButton();
            this.btnBackground1 = new BitmapButton();
            this.btnBackground0 = new BitmapButton();
            this.mainTabs = new MainTabs();
            this.SuspendLayout();
            // 
            // btnBackground3
            // 
            this.btnBackground3.Active = false;
            this.btnBackground3.BackColor = Color.FromArgb(255, 153, 51);
            this.btnBackground3.BorderColor = Color.DarkBlue;
            this.btnBackground3.ButtonBorder = false;
            this.btnBackground3.CustomMouseDownSFX = "SFX003";
            this.btnBackground3.FlatAppearance.BorderSize = 0;
            this.btnBackground3.FlatStyle = FlatStyle.Flat;
            this.btnBackground3.FocusRectangleEnabled = true;
            this.btnBackground3.Image = null;
            this.btnBackground3.ImageBorderColor = Color.Chocolate;
            this.btnBackground3.ImageBorderEnabled = false;
            this.btnBackground3.ImageDropShadow = true;
            this.btnBackground3.ImageFocused = null;
            this.btnBackground3.ImageInactive = null;
            this.btnBackground3.ImageMouseOver = null;
            this.btnBackground3.ImageNormal = null;
            this.btnBackground3.ImagePressed = null;
            this.btnBackground3.InnerBorderColor = Color.LightGray;
            this.btnBackground3.InnerBorderColor_Focus = Color.LightBlue;
            this.btnBackground3.InnerBorderColor_MouseOver = Color.Gold;
            this.btnBackground3.Location = new Point(854, 786);
            this.btnBackground3.Name = "btnBackground3";
            this.btnBackground3.OffsetPressedContent = true;
            this.btnBackground3.Size = new Size(76, 57);
            this.btnBackground3.StretchImage = true;
            this.btnBackground3.TabIndex = 3;
            this.btnBackground3.Text = " ";
            this.btnBackground3.TextDropShadow = true;
            this.btnBackground3.UseVisualStyleBackColor = false;
            this.btnBackground3.Click += new EventHandler(this.btnBackground3_Click);
            // 
            // btnBackground2
            // 
            this.btnBackground2.Active = false;
            this.btnBackground2.BackColor = Color.FromArgb(153, 204, 51);
            this.btnBackground2.BorderColor = Color.DarkBlue;
            this.btnBackground2.ButtonBorder = false;
            this.btnBackground2.CustomMouseDownSFX = "SFX003";
            this.btnBackground2.FlatAppearance.BorderSize = 0;
            this.btnBackground2.FlatStyle = FlatStyle.Flat;
            this.btnBackground2.FocusRectangleEnabled = true;
            this.btnBackground2.Image = null;
            this.btnBackground2.ImageBorderColor = Color.Chocolate;
            this.btnBackground2.ImageBorderEnabled = false;
            this.btnBackground2.ImageDropShadow = true;
            this.btnBackground2.ImageFocused = null;
            this.btnBackground2.ImageInactive = null;
            this.btnBackground2.ImageMouseOver = null;
            this.btnBackground2.ImageNormal = null;
            this.btnBackground2.ImagePressed = null;
            this.btnBackground2.InnerBorderColor = Color.LightGray;
            this.btnBackground2.InnerBorderColor_Focus = Color.LightBlue;
            this.btnBackground2.InnerBorderColor_MouseOver = Color.Gold;
            this.btnBackground2.Location = new Point(772, 786);
            this.btnBackground2.Name = "btnBackground2";
            this.btnBackground2.OffsetPressedContent = true;
            this.btnBackground2.Size = new Size(76, 57);
            this.btnBackground2.StretchImage = true;
            this.btnBackground2.TabIndex = 2;
            this.btnBackground2.Text = " ";
            this.btnBackground2.TextDropShadow = true;
            this.btnBackground2.UseVisualStyleBackColor = false;
            this.btnBackground2.Click += new EventHandler(this.btnBackground2_Click);
            // 
            // btnBackground1
            // 
            this.btnBackground1.Active = false;
            this.btnBackground1.BackColor = Color.FromArgb(51, 204, 255);
            this.btnBackground1.BorderColor = Color.DarkBlue;
            this.btnBackground1.ButtonBorder = false;
            this.btnBackground1.CustomMouseDownSFX = "SFX003";
            this.btnBackground1.FlatAppearance.BorderSize = 0;
            this.btnBackground1.FlatStyle = FlatStyle.Flat;
            this.btnBackground1.FocusRectangleEnabled = true;
            this.btnBackground1.Image = null;
            this.btnBackground1.ImageBorderColor = Color.Chocolate;
            this.btnBackground1.ImageBorderEnabled = false;
            this.btnBackground1.ImageDropShadow = true;
            this.btnBackground1.ImageFocused = null;
            this.btnBackground1.ImageInactive = null;
            this.btnBackground1.ImageMouseOver = null;
            this.btnBackground1.ImageNormal = null;
            this.btnBackground1.ImagePressed = null;
            this.btnBackground1.InnerBorderColor = Color.LightGray;
            this.btnBackground1.InnerBorderColor_Focus = Color.LightBlue;
            this.btnBackground1.InnerBorderColor_MouseOver = Color.Gold;
            this.btnBackground1.Location = new Point(690, 786);
            this.btnBackground1.Name = "btnBackground1";
            this.btnBackground1.OffsetPressedContent = true;
            this.btnBackground1.Size = new Size(76, 57);
            this.btnBackground1.StretchImage = true;
            this.btnBackground1.TabIndex = 1;
            this.btnBackground1.TextDropShadow = true;
            this.btnBackground1.UseVisualStyleBackColor = false;
            this.btnBackground1.Click += new EventHandler(this.btnBackground1_Click);
            // 
            // btnBackground0
            // 
            this.btnBackground0.Active = false;
            this.btnBackground0.BackColor = Color.FromArgb(204, 204, 204);
            this.btnBackground0.BorderColor = Color.DarkBlue;
            this.btnBackground0.ButtonBorder = false;
            this.btnBackground0.CustomMouseDownSFX = "SFX003";
            this.btnBackground0.FlatAppearance.BorderSize = 0;
            this.btnBackground0.FlatStyle = FlatStyle.Flat;
            this.btnBackground0.FocusRectangleEnabled = true;
            this.btnBackground0.Image = null;
            this.btnBackground0.ImageBorderColor = Color.Chocolate;
            this.btnBackground0.ImageBorderEnabled = false;
            this.btnBackground0.ImageDropShadow = true;
            this.btnBackground0.ImageFocused = null;
            this.btnBackground0.ImageInactive = null;
            this.btnBackground0.ImageMouseOver = null;
            this.btnBackground0.ImageNormal = null;
            this.btnBackground0.ImagePressed = null;
            this.btnBackground0.InnerBorderColor = Color.LightGray;
            this.btnBackground0.InnerBorderColor_Focus = Color.LightBlue;
            this.btnBackground0.InnerBorderColor_MouseOver = Color.Gold;
            this.btnBackground0.Location = new Point(608, 786);
            this.btnBackground0.Name = "btnBackground0";
            this.btnBackground0.OffsetPressedContent = true;
            this.btnBackground0.Size = new Size(76, 57);
            this.btnBackground0.StretchImage = true;
            this.btnBackground0.TabIndex = 4;
            this.btnBackground0.Text = " ";
            this.btnBackground0.TextDropShadow = true;
            this.btnBackground0.UseVisualStyleBackColor = false;
            this.btnBackground0.Click += new EventHandler(this.btnBackground0_Click);
            // 
            // mainTabs
            // 
            this.mainTabs.AutoSize = true;
            this.mainTabs.BackColor = Color.Transparent;
            this.mainTabs.BackgroundImage = Properties.Resources.background;
            this.mainTabs.BackgroundImageLayout = ImageLayout.Center;
            this.mainTabs.Location = new Point(0, 0);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.Size = new Size(1024, 768);
            this.mainTabs.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.btnBackground0);
            this.Controls.Add(this.btnBackground3);
            this.Controls.Add(this.btnBackground2);
            this.Controls.Add(this.btnBackground1);
            this.Controls.Add(this.mainTabs);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Video Software";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.MainForm_Load);
            this.MouseMove += new MouseEventHandler(this.MainForm_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
