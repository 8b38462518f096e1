/*
 * Hosts the gallery tab, a centered logo and an exit button on a full-scene user control, with the
 * controls built by InitializeComponent. The constructor creates the controls, shows the gallery,
 * then localizes the exit tooltip and centers the logo. Loading hides the taskbar. Exiting either
 * goes through a password dialog when one is set, or restores system settings and ends the
 * process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.UI.Resources;
using ZenneVio.RenmeVex.UI.Properties;

namespace ZenneVio.RenmeVex.UI
{
	/// <summary>
    /// Function	: Main scene hosting the gallery tab and the exit button.
	/// </summary>
	public partial class MainTabs : UserControl
	{
        #region Constructors
        /// <summary>
        /// constructure
        /// </summary>
        public MainTabs()
		{
			// Must run first, because GetResources reads toolTip1, btnClose and pictureBoxLogo,
			// which are created here.
			InitializeComponent();
            this.galleryTab.Show();
            GetResources();
        }
        #endregion

        /// <summary>
        /// when form load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Hides the taskbar only after the base load has run.
            SysParas.HiddenTaskBar(true);
        }
        #region Event Method
        /// <summary>
        /// btnParentControl
        /// </summary>
        private void btnParentControl_Click(object sender, System.EventArgs e)
        {
            //Switch to parent control
            ParentPassword parentPassword = new ParentPassword(false);
            if (null != parentPassword && !parentPassword.IsDisposed)
            {
                parentPassword.ShowDialog(this);
            }
        }
        /// <summary>
        /// Exit
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // When a password is set, closing is handed to the ParentPassword dialog and this
            // handler returns without exiting.
            if (PCCfgObject.IsSetPassword)
            {
                ParentPassword parentPassword = new ParentPassword(true);
                if (null != parentPassword && !parentPassword.IsDisposed)
                {
                    parentPassword.ShowDialog(this);
                    // A dialog shown with ShowDialog is not disposed when it closes, so it is
                    // released here.
                    parentPassword.Dispose();
                }
                return;
            }
            try
            {
                SysParas.SystemExitSetting();
                // Re-enables the screen saver (value 1) before the process ends.
                WinLock.SystemParametersInfoW(WinLock.SPI_SETSCREENSAVEACTIVE, 1, IntPtr.Zero, 0);
                // Ends the process at once; if any earlier step throws, the catch logs it and the
                // app keeps running.
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception ex)
            {
                Trace.Error("EXIT ", ex);
            }
        }
        /// <summary>
        /// Display help dialog
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            Helper helper = new Helper();
            helper.TopMost = true;
            helper.ShowDialog(this);
        }
        #endregion

        #region MultiLanguage Change
        /// <summary>
        /// Get Multi-language, For Language change
        /// </summary>
		private void GetResources()
		{
			ResourceCulture resCulture = new ResourceCulture();
			// The culture is set before Strings.Exit is read, so the tooltip text uses that
			// culture.
			Strings.Culture = resCulture.CI;//MultiLanguageChange
            this.toolTip1.SetToolTip(this.btnClose, Strings.Exit);
            this.toolTip1.ShowAlways = true;
            // With the designer width 1024 and logo width 126, X becomes (1024-126)/2 = 449, and Y
            // is kept.
            this.pictureBoxLogo.Location = new System.Drawing.Point((this.Width-this.pictureBoxLogo.Width)/2, this.pictureBoxLogo.Location.Y);
        }
        #endregion

        //Play Effect
        private void btnGallery_MouseEnter(object sender, System.EventArgs e)
        {
            SfxSound.Play("SFX002");
        }
        //Clip Cursor
        private void MainTabs_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Runs on every mouse move, re-clipping the cursor to the configured width and height
            // from the screen origin.
            Cursor.Clip = new System.Drawing.Rectangle(0, 0, PCCfgObject.Width, PCCfgObject.Height);
        }
	}
}
