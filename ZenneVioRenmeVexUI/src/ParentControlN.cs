/*
 * A borderless, always-on-top settings dialog for parental controls, covering password protection,
 * automatic updates, a forced screen resolution, erasing camera videos after import, and a
 * folder/device import wizard. The constructor builds the controls, loads their state from
 * PCCfgObject, applies localized strings, caps password length, and nudges the layout for some
 * cultures. Apply validates the password pair, writes every choice back to PCCfgObject, saves it
 * and closes. The password boxes first show asterisk placeholders as long as the stored password,
 * and bPasswordChanged records whether the user has since cleared them. Focus changes on the
 * password boxes toggle KeyBordHook.IsLockedSpaceKey.
 */
namespace ZenneVio.RenmeVex.UI
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using ZenneVio.RenmeVex.Controls;
  using ZenneVio.RenmeVex.ImageLib;
  using ZenneVio.RenmeVex.UI.Resources;
  using ZenneVio.RenmeVex.Utils;

  public class ParentControlN : BaseForm
  {
    /// <summary>
    /// Owns toolTip1, so disposing it in Dispose also releases the tooltip.
    /// </summary>
    private IContainer components;
    private BitmapButton btnClose;
    private Label lblParentControl;
    private TextBox txtPassword;
    private TextBox txtRePass;
    private Label lblConfirmPassword;
    private Label lblSetPassword;
    private BitmapButton btnApply;
    private CustomRadioButton crbPasswordOff;
    private CustomRadioButton crbPasswordOn;
    private ToolTip toolTip1;
    private Label lblgbPassword;
    private CustomGroupBox gbPassword;
    private CustomGroupBox gbAutoUpdate;
    private Label lblgbAutoUpdate;
    private Label lblRecommendedUpdate;
    private CustomRadioButton crbAutoUpdateOff;
    private CustomRadioButton crbAutoUpdateOn;
    private CustomGroupBox gbSetScreen;
    private Label lblgbSetScreen;
    private Label lblRecommendedSetScreen;
    private CustomRadioButton crbSetScreenOff;
    private CustomRadioButton crbSetScreenOn;
    private CustomGroupBox gbImportOptions;
    private CustomCheckBox ccbHideVideo;
    private CustomCheckBox cckDelete;
    private BitmapButton btnImport;
    private Label lblImportVideosFromFolder;
    private Label lblgbAutoUpdate2;
    private Label lblHidevideo;
    private Label lblEraseVideoAfter;
    private CustomRadioButton crbEraseOn;
    private CustomRadioButton crbEraseOff;
    private Label lblAccessRight;
    private BitmapButton btnDelCam;
    private Label lblEraseCam;
    /// <summary>
    /// Becomes true once the placeholder asterisks have been cleared for real input. Until then
    /// Apply keeps the stored hash, because the placeholders match each other and pass the
    /// comparison.
    /// </summary>
    private bool bPasswordChanged;

    protected override void Dispose(bool disposing)
    {
      // components is null only if InitializeComponent never ran, and it is disposed only on an
      // explicit Dispose, not from the finalizer path.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout inside SuspendLayout/ResumeLayout so the many position changes trigger one
    /// layout pass. Close carries DialogResult.Cancel and Apply is the AcceptButton, so Enter runs
    /// btnApply_Click. Both password radio buttons route Click to the same handler. ccbHideVideo
    /// and cckDelete start hidden, yet Apply still saves ccbHideVideo.Checked.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblParentControl = new Label();
      this.txtPassword = new TextBox();
      this.txtRePass = new TextBox();
      this.lblConfirmPassword = new Label();
      this.lblSetPassword = new Label();
      this.btnApply = new BitmapButton();
      this.btnClose = new BitmapButton();
      this.crbPasswordOff = new CustomRadioButton();
      this.crbPasswordOn = new CustomRadioButton();
      this.lblgbPassword = new Label();
      this.toolTip1 = new ToolTip(this.components);
      this.btnImport = new BitmapButton();
      this.btnDelCam = new BitmapButton();
      this.gbPassword = new CustomGroupBox();
      this.lblAccessRight = new Label();
      this.gbAutoUpdate = new CustomGroupBox();
      this.lblgbAutoUpdate2 = new Label();
      this.lblgbAutoUpdate = new Label();
      this.lblRecommendedUpdate = new Label();
      this.crbAutoUpdateOff = new CustomRadioButton();
      this.crbAutoUpdateOn = new CustomRadioButton();
      this.gbSetScreen = new CustomGroupBox();
      this.lblgbSetScreen = new Label();
      this.lblRecommendedSetScreen = new Label();
      this.crbSetScreenOff = new CustomRadioButton();
      this.crbSetScreenOn = new CustomRadioButton();
      this.gbImportOptions = new CustomGroupBox();
      this.lblEraseCam = new Label();
      this.crbEraseOn = new CustomRadioButton();
      this.crbEraseOff = new CustomRadioButton();
      this.lblEraseVideoAfter = new Label();
      this.lblImportVideosFromFolder = new Label();
      this.lblHidevideo = new Label();
      this.ccbHideVideo = new CustomCheckBox();
      this.cckDelete = new CustomCheckBox();
      this.gbPassword.SuspendLayout();
      this.gbAutoUpdate.SuspendLayout();
      this.gbSetScreen.SuspendLayout();
      this.gbImportOptions.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblParentControl
      // 
      this.lblParentControl.AutoSize = true;
      this.lblParentControl.BackColor = Color.Transparent;
      this.lblParentControl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblParentControl.Location = new Point(56, 15);
      this.lblParentControl.Name = "lblParentControl";
      this.lblParentControl.Size = new Size(175, 20);
      this.lblParentControl.TabIndex = 26;
      this.lblParentControl.Text = "Parent Control Panel";
      // 
      // txtPassword
      // 
      this.txtPassword.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.txtPassword.Location = new Point(161, 110);
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.PasswordChar = '*';
      this.txtPassword.Size = new Size(133, 20);
      this.txtPassword.TabIndex = 28;
      this.txtPassword.KeyDown += new KeyEventHandler(this.txtPassword_KeyDown);
      this.txtPassword.Leave += new EventHandler(this.txtPassword_Leave);
      this.txtPassword.Enter += new EventHandler(this.txtPassword_Enter);
      // 
      // txtRePass
      // 
      this.txtRePass.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.txtRePass.Location = new Point(161, 137);
      this.txtRePass.Name = "txtRePass";
      this.txtRePass.PasswordChar = '*';
      this.txtRePass.Size = new Size(133, 20);
      this.txtRePass.TabIndex = 29;
      this.txtRePass.Leave += new EventHandler(this.txtRePass_Leave);
      this.txtRePass.Enter += new EventHandler(this.txtRePass_Enter);
      // 
      // lblConfirmPassword
      // 
      this.lblConfirmPassword.AutoSize = true;
      this.lblConfirmPassword.Location = new Point(42, 140);
      this.lblConfirmPassword.Name = "lblConfirmPassword";
      this.lblConfirmPassword.Size = new Size(94, 13);
      this.lblConfirmPassword.TabIndex = 31;
      this.lblConfirmPassword.Text = "Confirm Password:";
      // 
      // lblSetPassword
      // 
      this.lblSetPassword.AutoSize = true;
      this.lblSetPassword.Location = new Point(42, 113);
      this.lblSetPassword.Name = "lblSetPassword";
      this.lblSetPassword.Size = new Size(75, 13);
      this.lblSetPassword.TabIndex = 30;
      this.lblSetPassword.Text = "Set Password:";
      // 
      // btnApply
      // 
      this.btnApply.Active = false;
      this.btnApply.BackColor = Color.Transparent;
      this.btnApply.BackgroundImageLayout = ImageLayout.None;
      this.btnApply.BorderColor = Color.Maroon;
      this.btnApply.ButtonBorder = false;
      this.btnApply.CustomMouseDownSFX = "SFX003";
      this.btnApply.FlatAppearance.BorderSize = 0;
      this.btnApply.FocusRectangleEnabled = true;
      this.btnApply.Image = null;
      this.btnApply.ImageBorderColor = Color.Transparent;
      this.btnApply.ImageBorderEnabled = true;
      this.btnApply.ImageDropShadow = true;
      this.btnApply.ImageFocused = null;
      this.btnApply.ImageInactive = null;
      this.btnApply.ImageMouseOver = Properties.Resources.PCN_right_bottom_s;
      this.btnApply.ImageNormal = Properties.Resources.PCN_right_bottom;
      this.btnApply.ImagePressed = null;
      this.btnApply.InnerBorderColor = Color.DimGray;
      this.btnApply.InnerBorderColor_Focus = Color.Gray;
      this.btnApply.InnerBorderColor_MouseOver = Color.Silver;
      this.btnApply.Location = new Point(622, 448);
      this.btnApply.Name = "btnApply";
      this.btnApply.OffsetPressedContent = true;
      this.btnApply.Size = new Size(75, 62);
      this.btnApply.StretchImage = false;
      this.btnApply.TabIndex = 41;
      this.btnApply.Text = "Apply";
      this.btnApply.TextDropShadow = true;
      this.btnApply.UseCompatibleTextRendering = true;
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new EventHandler(this.btnApply_Click);
      // 
      // btnClose
      // 
      this.btnClose.Active = false;
      this.btnClose.BackColor = Color.Transparent;
      this.btnClose.BackgroundImageLayout = ImageLayout.None;
      this.btnClose.BorderColor = Color.Transparent;
      this.btnClose.ButtonBorder = false;
      this.btnClose.CustomMouseDownSFX = "SFX003";
      this.btnClose.DialogResult = DialogResult.Cancel;
      this.btnClose.FlatAppearance.BorderSize = 0;
      this.btnClose.FocusRectangleEnabled = true;
      this.btnClose.Image = null;
      this.btnClose.ImageBorderColor = Color.Transparent;
      this.btnClose.ImageBorderEnabled = true;
      this.btnClose.ImageDropShadow = true;
      this.btnClose.ImageFocused = null;
      this.btnClose.ImageInactive = null;
      this.btnClose.ImageMouseOver = Properties.Resources.PCN_close_bottom_s;
      this.btnClose.ImageNormal = Properties.Resources.PCN_close_bottom;
      this.btnClose.ImagePressed = null;
      this.btnClose.InnerBorderColor = Color.Transparent;
      this.btnClose.InnerBorderColor_Focus = Color.Transparent;
      this.btnClose.InnerBorderColor_MouseOver = Color.Transparent;
      this.btnClose.Location = new Point(656, 9);
      this.btnClose.Name = "btnClose";
      this.btnClose.OffsetPressedContent = true;
      this.btnClose.Size = new Size(40, 40);
      this.btnClose.StretchImage = false;
      this.btnClose.TabIndex = 25;
      this.btnClose.TextDropShadow = true;
      this.btnClose.UseVisualStyleBackColor = false;
      this.btnClose.Click += new EventHandler(this.btnClose_Click);
      // 
      // crbPasswordOff
      // 
      this.crbPasswordOff.Appearance = Appearance.Button;
      this.crbPasswordOff.BackColor = Color.FromArgb(243, 246, 249);
      this.crbPasswordOff.Location = new Point(19, 60);
      this.crbPasswordOff.Name = "crbPasswordOff";
      this.crbPasswordOff.Size = new Size(136, 23);
      this.crbPasswordOff.TabIndex = 32;
      this.crbPasswordOff.Text = "Off";
      this.crbPasswordOff.UseVisualStyleBackColor = false;
      this.crbPasswordOff.Click += new EventHandler(this.crbPasswordOff_CheckedChanged);
      // 
      // crbPasswordOn
      // 
      this.crbPasswordOn.Appearance = Appearance.Button;
      this.crbPasswordOn.BackColor = Color.FromArgb(243, 246, 249);
      this.crbPasswordOn.Checked = true;
      this.crbPasswordOn.Location = new Point(19, 87);
      this.crbPasswordOn.Name = "crbPasswordOn";
      this.crbPasswordOn.Size = new Size(136, 23);
      this.crbPasswordOn.TabIndex = 44;
      this.crbPasswordOn.TabStop = true;
      this.crbPasswordOn.Text = "On";
      this.crbPasswordOn.UseVisualStyleBackColor = false;
      this.crbPasswordOn.Click += new EventHandler(this.crbPasswordOff_CheckedChanged);
      // 
      // lblgbPassword
      // 
      this.lblgbPassword.AutoSize = true;
      this.lblgbPassword.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold, GraphicsUnit.Point, 134);
      this.lblgbPassword.Location = new Point(12, 11);
      this.lblgbPassword.Name = "lblgbPassword";
      this.lblgbPassword.Size = new Size(106, 17);
      this.lblgbPassword.TabIndex = 45;
      this.lblgbPassword.Text = "Set Password";
      // 
      // toolTip1
      // 
      this.toolTip1.IsBalloon = true;
      this.toolTip1.ShowAlways = true;
      // 
      // btnImport
      // 
      this.btnImport.Active = false;
      this.btnImport.BackColor = Color.Transparent;
      this.btnImport.BackgroundImageLayout = ImageLayout.None;
      this.btnImport.BorderColor = Color.Maroon;
      this.btnImport.ButtonBorder = false;
      this.btnImport.CustomMouseDownSFX = "SFX003";
      this.btnImport.FlatAppearance.BorderSize = 0;
      this.btnImport.FocusRectangleEnabled = true;
      this.btnImport.Image = null;
      this.btnImport.ImageBorderColor = Color.Transparent;
      this.btnImport.ImageBorderEnabled = true;
      this.btnImport.ImageDropShadow = true;
      this.btnImport.ImageFocused = null;
      this.btnImport.ImageInactive = null;
      this.btnImport.ImageMouseOver = Properties.Resources.pc_import_btn_s;
      this.btnImport.ImageNormal = Properties.Resources.pc_import_btn;
      this.btnImport.ImagePressed = null;
      this.btnImport.InnerBorderColor = Color.DimGray;
      this.btnImport.InnerBorderColor_Focus = Color.Gray;
      this.btnImport.InnerBorderColor_MouseOver = Color.Silver;
      this.btnImport.Location = new Point(11, 188);
      this.btnImport.Name = "btnImport";
      this.btnImport.OffsetPressedContent = true;
      this.btnImport.Size = new Size(48, 40);
      this.btnImport.StretchImage = false;
      this.btnImport.TabIndex = 74;
      this.btnImport.Text = "Apply";
      this.btnImport.TextDropShadow = true;
      this.toolTip1.SetToolTip(this.btnImport, "Import from camera or PC ");
      this.btnImport.UseCompatibleTextRendering = true;
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Click += new EventHandler(this.btnImport_Click);
      // 
      // btnDelCam
      // 
      this.btnDelCam.Active = false;
      this.btnDelCam.BackColor = Color.Transparent;
      this.btnDelCam.BackgroundImageLayout = ImageLayout.None;
      this.btnDelCam.BorderColor = Color.Maroon;
      this.btnDelCam.ButtonBorder = false;
      this.btnDelCam.CustomMouseDownSFX = "SFX003";
      this.btnDelCam.FlatAppearance.BorderSize = 0;
      this.btnDelCam.FocusRectangleEnabled = true;
      this.btnDelCam.Image = null;
      this.btnDelCam.ImageBorderColor = Color.Transparent;
      this.btnDelCam.ImageBorderEnabled = true;
      this.btnDelCam.ImageDropShadow = true;
      this.btnDelCam.ImageFocused = null;
      this.btnDelCam.ImageInactive = null;
      this.btnDelCam.ImageMouseOver = Properties.Resources.erase_cam_btn_s;
      this.btnDelCam.ImageNormal = Properties.Resources.erase_cam_btn;
      this.btnDelCam.ImagePressed = null;
      this.btnDelCam.InnerBorderColor = Color.DimGray;
      this.btnDelCam.InnerBorderColor_Focus = Color.Gray;
      this.btnDelCam.InnerBorderColor_MouseOver = Color.Silver;
      this.btnDelCam.Location = new Point(11, 116);
      this.btnDelCam.Name = "btnDelCam";
      this.btnDelCam.OffsetPressedContent = true;
      this.btnDelCam.Size = new Size(48, 40);
      this.btnDelCam.StretchImage = false;
      this.btnDelCam.TabIndex = 79;
      this.btnDelCam.Text = "Apply";
      this.btnDelCam.TextDropShadow = true;
      this.btnDelCam.UseCompatibleTextRendering = true;
      this.btnDelCam.UseVisualStyleBackColor = true;
      this.btnDelCam.Click += new EventHandler(this.btnDelCam_Click);
      // 
      // gbPassword
      // 
      this.gbPassword.BackColor = Color.Transparent;
      this.gbPassword.Controls.Add(this.lblAccessRight);
      this.gbPassword.Controls.Add(this.lblgbPassword);
      this.gbPassword.Controls.Add(this.txtPassword);
      this.gbPassword.Controls.Add(this.crbPasswordOff);
      this.gbPassword.Controls.Add(this.lblConfirmPassword);
      this.gbPassword.Controls.Add(this.crbPasswordOn);
      this.gbPassword.Controls.Add(this.txtRePass);
      this.gbPassword.Controls.Add(this.lblSetPassword);
      this.gbPassword.Location = new Point(26, 79);
      this.gbPassword.Name = "gbPassword";
      this.gbPassword.Size = new Size(313, 165);
      this.gbPassword.TabIndex = 72;
      this.gbPassword.TabStop = false;
      // 
      // lblAccessRight
      // 
      this.lblAccessRight.Location = new Point(14, 30);
      this.lblAccessRight.Name = "lblAccessRight";
      this.lblAccessRight.Size = new Size(290, 30);
      this.lblAccessRight.TabIndex = 46;
      this.lblAccessRight.Text = "To access Parental Controls and prevent access to your Windows(R) desktop.";
      // 
      // gbAutoUpdate
      // 
      this.gbAutoUpdate.BackColor = Color.Transparent;
      this.gbAutoUpdate.Controls.Add(this.lblgbAutoUpdate2);
      this.gbAutoUpdate.Controls.Add(this.lblgbAutoUpdate);
      this.gbAutoUpdate.Controls.Add(this.lblRecommendedUpdate);
      this.gbAutoUpdate.Controls.Add(this.crbAutoUpdateOff);
      this.gbAutoUpdate.Controls.Add(this.crbAutoUpdateOn);
      this.gbAutoUpdate.Location = new Point(26, 265);
      this.gbAutoUpdate.Name = "gbAutoUpdate";
      this.gbAutoUpdate.Size = new Size(320, 166);
      this.gbAutoUpdate.TabIndex = 73;
      this.gbAutoUpdate.TabStop = false;
      // 
      // lblgbAutoUpdate2
      // 
      this.lblgbAutoUpdate2.AutoSize = true;
      this.lblgbAutoUpdate2.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold, GraphicsUnit.Point, 134);
      this.lblgbAutoUpdate2.Location = new Point(12, 41);
      this.lblgbAutoUpdate2.Name = "lblgbAutoUpdate2";
      this.lblgbAutoUpdate2.Size = new Size(268, 17);
      this.lblgbAutoUpdate2.TabIndex = 65;
      this.lblgbAutoUpdate2.Text = "(for computer software and camera)";
      // 
      // lblgbAutoUpdate
      // 
      this.lblgbAutoUpdate.AutoSize = true;
      this.lblgbAutoUpdate.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold, GraphicsUnit.Point, 134);
      this.lblgbAutoUpdate.Location = new Point(12, 18);
      this.lblgbAutoUpdate.Name = "lblgbAutoUpdate";
      this.lblgbAutoUpdate.Size = new Size(144, 17);
      this.lblgbAutoUpdate.TabIndex = 64;
      this.lblgbAutoUpdate.Text = "Automatic Updates";
      // 
      // lblRecommendedUpdate
      // 
      this.lblRecommendedUpdate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
      this.lblRecommendedUpdate.Location = new Point(73, 110);
      this.lblRecommendedUpdate.Name = "lblRecommendedUpdate";
      this.lblRecommendedUpdate.Size = new Size(216, 18);
      this.lblRecommendedUpdate.TabIndex = 63;
      this.lblRecommendedUpdate.Text = "(recommended)";
      // 
      // crbAutoUpdateOff
      // 
      this.crbAutoUpdateOff.Appearance = Appearance.Button;
      this.crbAutoUpdateOff.BackColor = Color.FromArgb(243, 246, 249);
      this.crbAutoUpdateOff.Location = new Point(20, 76);
      this.crbAutoUpdateOff.Name = "crbAutoUpdateOff";
      this.crbAutoUpdateOff.Size = new Size(136, 23);
      this.crbAutoUpdateOff.TabIndex = 61;
      this.crbAutoUpdateOff.Text = "Off";
      this.crbAutoUpdateOff.UseVisualStyleBackColor = false;
      // 
      // crbAutoUpdateOn
      // 
      this.crbAutoUpdateOn.Appearance = Appearance.Button;
      this.crbAutoUpdateOn.BackColor = Color.FromArgb(243, 246, 249);
      this.crbAutoUpdateOn.Location = new Point(20, 105);
      this.crbAutoUpdateOn.Name = "crbAutoUpdateOn";
      this.crbAutoUpdateOn.Size = new Size(57, 23);
      this.crbAutoUpdateOn.TabIndex = 62;
      this.crbAutoUpdateOn.Text = "On";
      this.crbAutoUpdateOn.UseVisualStyleBackColor = false;
      // 
      // gbSetScreen
      // 
      this.gbSetScreen.BackColor = Color.Transparent;
      this.gbSetScreen.Controls.Add(this.lblgbSetScreen);
      this.gbSetScreen.Controls.Add(this.lblRecommendedSetScreen);
      this.gbSetScreen.Controls.Add(this.crbSetScreenOff);
      this.gbSetScreen.Controls.Add(this.crbSetScreenOn);
      this.gbSetScreen.Location = new Point(371, 79);
      this.gbSetScreen.Name = "gbSetScreen";
      this.gbSetScreen.Size = new Size(315, 165);
      this.gbSetScreen.TabIndex = 74;
      this.gbSetScreen.TabStop = false;
      // 
      // lblgbSetScreen
      // 
      this.lblgbSetScreen.AutoSize = true;
      this.lblgbSetScreen.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold, GraphicsUnit.Point, 134);
      this.lblgbSetScreen.Location = new Point(12, 11);
      this.lblgbSetScreen.Name = "lblgbSetScreen";
      this.lblgbSetScreen.Size = new Size(291, 17);
      this.lblgbSetScreen.TabIndex = 67;
      this.lblgbSetScreen.Text = "Force Screen Resolution to 1024 x 768";
      // 
      // lblRecommendedSetScreen
      // 
      this.lblRecommendedSetScreen.AutoSize = true;
      this.lblRecommendedSetScreen.Location = new Point(80, 82);
      this.lblRecommendedSetScreen.Name = "lblRecommendedSetScreen";
      this.lblRecommendedSetScreen.Size = new Size(80, 13);
      this.lblRecommendedSetScreen.TabIndex = 66;
      this.lblRecommendedSetScreen.Text = "(recommended)";
      this.lblRecommendedSetScreen.Visible = false;
      // 
      // crbSetScreenOff
      // 
      this.crbSetScreenOff.Appearance = Appearance.Button;
      this.crbSetScreenOff.BackColor = Color.FromArgb(243, 246, 249);
      this.crbSetScreenOff.Location = new Point(23, 48);
      this.crbSetScreenOff.Name = "crbSetScreenOff";
      this.crbSetScreenOff.Size = new Size(137, 23);
      this.crbSetScreenOff.TabIndex = 64;
      this.crbSetScreenOff.Text = "Off";
      this.crbSetScreenOff.UseVisualStyleBackColor = false;
      // 
      // crbSetScreenOn
      // 
      this.crbSetScreenOn.Appearance = Appearance.Button;
      this.crbSetScreenOn.BackColor = Color.FromArgb(243, 246, 249);
      this.crbSetScreenOn.Location = new Point(23, 77);
      this.crbSetScreenOn.Name = "crbSetScreenOn";
      this.crbSetScreenOn.Size = new Size(51, 23);
      this.crbSetScreenOn.TabIndex = 65;
      this.crbSetScreenOn.Text = "On";
      this.crbSetScreenOn.UseVisualStyleBackColor = false;
      // 
      // gbImportOptions
      // 
      this.gbImportOptions.BackColor = Color.Transparent;
      this.gbImportOptions.Controls.Add(this.lblEraseCam);
      this.gbImportOptions.Controls.Add(this.btnDelCam);
      this.gbImportOptions.Controls.Add(this.crbEraseOn);
      this.gbImportOptions.Controls.Add(this.crbEraseOff);
      this.gbImportOptions.Controls.Add(this.lblEraseVideoAfter);
      this.gbImportOptions.Controls.Add(this.lblImportVideosFromFolder);
      this.gbImportOptions.Controls.Add(this.btnImport);
      this.gbImportOptions.Location = new Point(371, 203);
      this.gbImportOptions.Name = "gbImportOptions";
      this.gbImportOptions.Size = new Size(315, 240);
      this.gbImportOptions.TabIndex = 75;
      this.gbImportOptions.TabStop = false;
      // 
      // lblEraseCam
      // 
      this.lblEraseCam.AutoSize = true;
      this.lblEraseCam.Location = new Point(65, 124);
      this.lblEraseCam.Name = "lblEraseCam";
      this.lblEraseCam.Size = new Size(157, 13);
      this.lblEraseCam.TabIndex = 80;
      this.lblEraseCam.Text = "Erase all videos on camera now";
      // 
      // crbEraseOn
      // 
      this.crbEraseOn.Appearance = Appearance.Button;
      this.crbEraseOn.BackColor = Color.FromArgb(243, 246, 249);
      this.crbEraseOn.Location = new Point(23, 78);
      this.crbEraseOn.Name = "crbEraseOn";
      this.crbEraseOn.Size = new Size(137, 23);
      this.crbEraseOn.TabIndex = 46;
      this.crbEraseOn.Text = "On";
      this.crbEraseOn.UseVisualStyleBackColor = false;
      // 
      // crbEraseOff
      // 
      this.crbEraseOff.Appearance = Appearance.Button;
      this.crbEraseOff.BackColor = Color.FromArgb(243, 246, 249);
      this.crbEraseOff.Location = new Point(23, 49);
      this.crbEraseOff.Name = "crbEraseOff";
      this.crbEraseOff.Size = new Size(137, 23);
      this.crbEraseOff.TabIndex = 78;
      this.crbEraseOff.Text = "Off";
      this.crbEraseOff.UseVisualStyleBackColor = false;
      // 
      // lblEraseVideoAfter
      // 
      this.lblEraseVideoAfter.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold);
      this.lblEraseVideoAfter.Location = new Point(12, 18);
      this.lblEraseVideoAfter.Name = "lblEraseVideoAfter";
      this.lblEraseVideoAfter.Size = new Size(301, 17);
      this.lblEraseVideoAfter.TabIndex = 77;
      this.lblEraseVideoAfter.Text = "Erase video on camera after import";
      // 
      // lblImportVideosFromFolder
      // 
      this.lblImportVideosFromFolder.Location = new Point(65, 194);
      this.lblImportVideosFromFolder.Name = "lblImportVideosFromFolder";
      this.lblImportVideosFromFolder.Size = new Size(248, 33);
      this.lblImportVideosFromFolder.TabIndex = 76;
      this.lblImportVideosFromFolder.Text = "Import videos from folder";
      // 
      // lblHidevideo
      // 
      this.lblHidevideo.AutoSize = true;
      this.lblHidevideo.Location = new Point(353, 482);
      this.lblHidevideo.Name = "lblHidevideo";
      this.lblHidevideo.Size = new Size(143, 13);
      this.lblHidevideo.TabIndex = 78;
      this.lblHidevideo.Text = "Hide videos already imported";
      this.lblHidevideo.Visible = false;
      // 
      // ccbHideVideo
      // 
      this.ccbHideVideo.Appearance = Appearance.Button;
      this.ccbHideVideo.BackColor = Color.FromArgb(243, 246, 249);
      this.ccbHideVideo.Location = new Point(319, 477);
      this.ccbHideVideo.Name = "ccbHideVideo";
      this.ccbHideVideo.Size = new Size(28, 23);
      this.ccbHideVideo.TabIndex = 73;
      this.ccbHideVideo.UseVisualStyleBackColor = false;
      this.ccbHideVideo.Visible = false;
      // 
      // cckDelete
      // 
      this.cckDelete.Appearance = Appearance.Button;
      this.cckDelete.BackColor = Color.FromArgb(243, 246, 249);
      this.cckDelete.Location = new Point(264, 468);
      this.cckDelete.Name = "cckDelete";
      this.cckDelete.Size = new Size(28, 23);
      this.cckDelete.TabIndex = 72;
      this.cckDelete.UseVisualStyleBackColor = false;
      this.cckDelete.Visible = false;
      // 
      // ParentControlN
      // 
      this.AcceptButton = this.btnApply;
      this.AutoScaleMode = AutoScaleMode.None;
      this.BackColor = Color.White;
      this.BackgroundImage = Properties.Resources.PCN_bg;
      this.ClientSize = new Size(709, 529);
      this.Controls.Add(this.lblHidevideo);
      this.Controls.Add(this.gbImportOptions);
      this.Controls.Add(this.gbSetScreen);
      this.Controls.Add(this.cckDelete);
      this.Controls.Add(this.ccbHideVideo);
      this.Controls.Add(this.gbAutoUpdate);
      this.Controls.Add(this.gbPassword);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.lblParentControl);
      this.Controls.Add(this.btnClose);
      this.DoubleBuffered = true;
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "ParentControlN";
      this.Radius = 20;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "ParentControl";
      this.TopMost = true;
      this.MouseMove += new MouseEventHandler(this.ParentControlN_MouseMove);
      this.gbPassword.ResumeLayout(false);
      this.gbPassword.PerformLayout();
      this.gbAutoUpdate.ResumeLayout(false);
      this.gbAutoUpdate.PerformLayout();
      this.gbSetScreen.ResumeLayout(false);
      this.gbSetScreen.PerformLayout();
      this.gbImportOptions.ResumeLayout(false);
      this.gbImportOptions.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Supplies the CultureInfo that GetResources assigns to Strings.Culture.
    /// </summary>
    ResourceCulture rc = new ResourceCulture();
    public ParentControlN()
    {
      // Must run first, because every later step reads or moves the controls it creates.
      InitializeComponent();

      GetInfoFromCfg();
      GetResources();
      SettingValidation();

      // Runs last so its relative offsets apply to the final designer positions. Calling it a
      // second time would shift the controls again.
      UpdateUIByCulture();
    }


    /// <summary>
    /// Adds per-culture pixel offsets for longer translations, and unlisted cultures keep the
    /// designer layout. For example, under fr-FR crbSetScreenOn widens from 51 to 67 and
    /// lblRecommendedSetScreen moves from Left 80 to 96, so the label stays just right of the wider
    /// button.
    /// </summary>
    private void UpdateUIByCulture()
    {
      switch (ResourceCulture.strCultureName)
      {
        case "fr-FR":
          lblEraseVideoAfter.Height = lblEraseVideoAfter.Height + 17;
          crbEraseOff.Top = crbEraseOff.Top + 7;
          crbEraseOn.Top = crbEraseOn.Top + 7;
          lblRecommendedSetScreen.Left = lblRecommendedSetScreen.Left + 16;
          crbSetScreenOn.Width = crbSetScreenOn.Width + 16;
          lblRecommendedUpdate.Left = lblRecommendedUpdate.Left + 12;
          crbAutoUpdateOn.Width = crbAutoUpdateOn.Width + 12;
          break;

        case "it-IT":
          lblEraseVideoAfter.Height = lblEraseVideoAfter.Height + 17;
          crbEraseOff.Top = crbEraseOff.Top + 7;
          crbEraseOn.Top = crbEraseOn.Top + 7;
          lblRecommendedSetScreen.Left = lblRecommendedSetScreen.Left + 16;
          crbSetScreenOn.Width = crbSetScreenOn.Width + 16;
          lblRecommendedUpdate.Left = lblRecommendedUpdate.Left + 12;
          crbAutoUpdateOn.Width = crbAutoUpdateOn.Width + 12;
          break;

        case "es-AR":
          lblRecommendedSetScreen.Left = lblRecommendedSetScreen.Left + 24;
          crbSetScreenOn.Width = crbSetScreenOn.Width + 24;
          lblRecommendedUpdate.Left = lblRecommendedUpdate.Left + 20;
          crbAutoUpdateOn.Width = crbAutoUpdateOn.Width + 20;
          break;

        case "el-GR":
          lblEraseVideoAfter.Height = lblEraseVideoAfter.Height + 17;
          crbEraseOff.Top = crbEraseOff.Top + 7;
          crbEraseOn.Top = crbEraseOn.Top + 7;
          // Shifting right by 30 while narrowing by 20 moves the right edge from 294 to 304.
          txtPassword.Left = txtPassword.Left + 30;
          txtPassword.Width = txtPassword.Width - 20;
          txtRePass.Left = txtRePass.Left + 30;
          txtRePass.Width = txtRePass.Width - 20;
          break;

        case "nl-NL":
          txtPassword.Left = txtPassword.Left + 10;
          txtPassword.Width = txtPassword.Width - 10;
          txtRePass.Left = txtRePass.Left + 10;
          txtRePass.Width = txtRePass.Width - 10;
          break;

        case "pt-PT":
          lblEraseVideoAfter.Height = lblEraseVideoAfter.Height + 17;
          crbEraseOff.Top = crbEraseOff.Top + 7;
          crbEraseOn.Top = crbEraseOn.Top + 7;
          lblRecommendedSetScreen.Left = lblRecommendedSetScreen.Left + 24;
          crbSetScreenOn.Width = crbSetScreenOn.Width + 24;
          lblRecommendedUpdate.Left = lblRecommendedUpdate.Left + 20;
          crbAutoUpdateOn.Width = crbAutoUpdateOn.Width + 20;

          txtPassword.Left = txtPassword.Left + 10;
          txtPassword.Width = txtPassword.Width - 10;
          txtRePass.Left = txtRePass.Left + 10;
          txtRePass.Width = txtRePass.Width - 10;
          break;

        case "pt-BR":
          lblEraseVideoAfter.Height = lblEraseVideoAfter.Height + 17;
          crbEraseOff.Top = crbEraseOff.Top + 7;
          crbEraseOn.Top = crbEraseOn.Top + 7;
          lblRecommendedSetScreen.Left = lblRecommendedSetScreen.Left + 24;
          crbSetScreenOn.Width = crbSetScreenOn.Width + 24;
          lblRecommendedUpdate.Left = lblRecommendedUpdate.Left + 20;
          crbAutoUpdateOn.Width = crbAutoUpdateOn.Width + 20;
          break;
      }
    }
    /// <summary>
    ///  Click button import from folder or device
    /// </summary>
    private void btnImport_Click(object sender, EventArgs e)
    {
      // Runs the wizard modally over this form and disposes it afterwards, because ShowDialog does
      // not dispose the form when it closes.
      ImportWizard form = new ImportWizard(true);
      form.ShowDialog(this);
      form.Dispose();
    }

    private void crbPasswordOff_CheckedChanged(object sender, EventArgs e)
    {
      crbPassword_CheckedChanged();
        
    }

    private void crbPasswordOn_CheckedChanged(object sender, EventArgs e)
    {
      crbPassword_CheckedChanged();
    }

    /// <summary>
    /// The second assignment reads the result of the first, so crbPasswordOn's state wins. If Off
    /// was just clicked and On unchecked, the boxes end with Off true and On false. Turning On also
    /// clears the boxes for new input.
    /// </summary>
    private void crbPassword_CheckedChanged()
    {
      crbPasswordOff.Checked = !crbPasswordOn.Checked;
      crbPasswordOn.Checked = !crbPasswordOff.Checked;
      txtPassword.Enabled = txtRePass.Enabled = crbPasswordOn.Checked;

      if (crbPasswordOn.Checked)
      {
        PasswordChanged();
      }
    }

    private void crbAutoUpdateOff_CheckedChanged(object sender, EventArgs e)
    {
      crbAutoUpdate_CheckedChanged();
    }

    private void crbAutoUpdateOn_CheckedChanged(object sender, EventArgs e)
    {
      crbAutoUpdate_CheckedChanged();
    }

    /// <summary>
    /// As with the password pair, the second line reads the first line's result, leaving the two
    /// buttons opposite.
    /// </summary>
    private void crbAutoUpdate_CheckedChanged()
    {
      crbAutoUpdateOn.Checked = !crbAutoUpdateOff.Checked;
      crbAutoUpdateOff.Checked = !crbAutoUpdateOn.Checked;
    }


    private void crbSetScreenOff_CheckedChanged(object sender, EventArgs e)
    {
      crbSetScreen_CheckedChanged();
    }

    private void crbSetScreenOn_CheckedChanged(object sender, EventArgs e)
    {
      crbSetScreen_CheckedChanged();
    }
    private void crbSetScreen_CheckedChanged()
    {
      crbSetScreenOn.Checked = !crbSetScreenOff.Checked;
      crbSetScreenOff.Checked = !crbSetScreenOn.Checked;
    }

    /// <summary>
    /// Enabled only when the new password is applied, it requires both boxes non-empty and
    /// identical under a case-sensitive comparison. It stores the MD5Encrypt result and the plain
    /// length only if bPasswordChanged is set. Otherwise the existing stored password stays.
    /// </summary>
    private void btnApply_Click(object sender, EventArgs e)
    {
      if (crbPasswordOn.Checked)
      {
        if (txtPassword.Text != "" && txtRePass.Text != "")
        {
          if (string.Compare(txtPassword.Text, txtRePass.Text, false) != 0)
          {
            MessageBoxEx.Show(Resources.Strings.Thepasswordyouinputisnotcorrect);
            SfxSound.Play("SFX006");
            // Keeps the button from ending a modal dialog, so the user can correct the entry.
            btnApply.DialogResult = DialogResult.None;
            return;
          }
          else
          {
            string pwd = ParentControlCfg.MD5Encrypt(txtPassword.Text);
            if (bPasswordChanged)
            {
              PCCfgObject.Password = pwd;
              PCCfgObject.PasswordLength = txtPassword.Text.Length;
            }
          }
        }
        else
        {
          MessageBoxEx.Show(Resources.Strings.Thenewpasswordyouwantsetmustinputone);
          btnApply.DialogResult = DialogResult.None;
          return;
        }
      }
      else
      {
        // Turning protection off also wipes the stored hash and length, so turning it on later
        // needs a new password.
        PCCfgObject.Password = "";
        PCCfgObject.PasswordLength = 0;
      }

      if (crbPasswordOn.Checked)
      {
        PCCfgObject.IsSetPassword = true;
      }
      else if (crbPasswordOff.Checked)
      {
        PCCfgObject.IsSetPassword = false;
      }

      // Compares the saved value with the new choice before it is overwritten, so the restart
      // notice appears only when the setting actually changes.
      if (PCCfgObject.IsSetScreenResolution != crbSetScreenOn.Checked)
      {
        MessageBoxEx.Show(Resources.Strings.TheApplicationMustBeRestartedTheResolutionChange);
      }
      PCCfgObject.IsSetScreenResolution = crbSetScreenOn.Checked;
      PCCfgObject.IsAllowAutoUpdate = crbAutoUpdateOn.Checked;

      // If neither erase button is checked, the stored value is left as it was.
      if (crbEraseOn.Checked)
      {
        PCCfgObject.EraseCameraVideosAfterImport = true;
      }
      else if (crbEraseOff.Checked)
      {
        PCCfgObject.EraseCameraVideosAfterImport = false;
      }

      PCCfgObject.HideVideoAlreadyImported = ccbHideVideo.Checked;

      // Everything is saved together, and the dialog closes only after a successful save call.
      PCCfgObject.Save();

      this.Close();
    }

    /// <summary>
    /// Get information from cfg.
    /// </summary>
    private void GetInfoFromCfg()
    {
      if (PCCfgObject.IsSetPassword)
      {
        crbPasswordOn.Checked = true;
        txtPassword.Enabled = txtRePass.Enabled = true;
      }
      else
      {
        crbPasswordOff.Checked = true;
        txtPassword.Enabled = txtRePass.Enabled = false;
      }

      string strPassword = "";
      int pwdlength = PCCfgObject.PasswordLength;

      if (pwdlength != 0)
      {
        for (int i = 0; i < pwdlength; i++)
        {
          strPassword += "*";
        }
      }

      txtPassword.Text = strPassword;
      txtRePass.Text = strPassword;

      if (PCCfgObject.IsSetScreenResolution)
      {
        crbSetScreenOn.Checked = true;
      }
      else
      {
        crbSetScreenOff.Checked = true;
      }

      if (PCCfgObject.IsAllowAutoUpdate)
      {
        crbAutoUpdateOn.Checked = true;
      }
      else
      {
        crbAutoUpdateOff.Checked = true;
      }

      if (PCCfgObject.EraseCameraVideosAfterImport)
      {
        crbEraseOn.Checked = true;
      }
      else
      {
        crbEraseOff.Checked = true;
      }

      ccbHideVideo.Checked = PCCfgObject.HideVideoAlreadyImported;
    }

    /// <summary>
    /// Culture must be set before the lookups so each Strings property resolves in rc.CI. This
    /// replaces the designer's English text and tooltips.
    /// </summary>
    private void GetResources()
    {
      //international strings
      Strings.Culture = rc.CI;

      lblParentControl.Text = Strings.ParentalControls;
      lblgbPassword.Text = Strings.SetPassword;
      lblgbAutoUpdate.Text = Strings.Autoupdatefirmwaresoftware ;
      lblgbAutoUpdate2.Text = Strings.Autoupdatefirmwaresoftware2 ;
      lblgbSetScreen.Text = Strings.SetScreenNewResolution;
      lblAccessRight.Text = Strings.ToAccessParentalControls;
      lblConfirmPassword.Text = Strings.ConformPassword;
      lblSetPassword.Text = Strings.NewPassword;
      btnImport.Text = Strings.ImportPhotos;
      lblImportVideosFromFolder.Text = Strings.ImportFromFolder;
      lblEraseCam.Text = Strings.EraseAllVideosOnCameraNow;
      btnApply.Text = Strings.OK;
      crbPasswordOff.Text = Strings.Off;
      crbPasswordOn.Text = Strings.On;
      crbAutoUpdateOff.Text = Strings.Off;
      crbAutoUpdateOn.Text = Strings.On;
      crbSetScreenOff.Text = Strings.Off;
      crbSetScreenOn.Text = Strings.On;
      crbEraseOn.Text = Strings.On;
      crbEraseOff.Text = Strings.Off;

      // The localized word is wrapped in parentheses here rather than inside the resource.
      lblRecommendedUpdate.Text = "(" + Strings.recommended + ")";
      lblRecommendedSetScreen.Text = "(" + Strings.recommended + ")";
      lblEraseVideoAfter.Text = Strings.EraseVideoOnCameraAfterImport;

      toolTip1.SetToolTip(this.btnClose, Strings.CloseandCancel);
      toolTip1.SetToolTip(this.btnApply, Strings.Apply);
      toolTip1.SetToolTip(this.btnImport, Strings.ImportPhotos);
      toolTip1.SetToolTip(this.btnDelCam, Strings.EraseAllVideosOnCameraNow);
    }


    private void btnClose_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void txtPassword_Click(object sender, EventArgs e)
    {
      if (!bPasswordChanged)
      {
        PasswordChanged();
      }
    }

    private void txtRePass_Click(object sender, EventArgs e)
    {
      if (!bPasswordChanged)
      {
        PasswordChanged();
      }
    }

    /// <summary>
    /// Clears the placeholders and marks the password as user-edited, so Apply will hash and store
    /// whatever is typed next. It also clears KeyBordHook.IsLockedSpaceKey while the user types.
    /// </summary>
    private void PasswordChanged()
    {
      bPasswordChanged = true;
      txtPassword.Text = "";
      txtRePass.Text = "";
      if (KeyBordHook.IsLockedSpaceKey)
      {
        KeyBordHook.IsLockedSpaceKey = false;
      }
    }

    private void trackSound_MouseUp(object sender, MouseEventArgs e)
    {
      SfxSound.PlayLooping("SFX010");
    }

    /// <summary>
    /// Every entry into the first box clears both boxes, including any half-typed confirmation.
    /// </summary>
    private void txtPassword_Enter(object sender, EventArgs e)
    {
      PasswordChanged();
    }

    private void SetVolumePlay(int VolumeValues)
    {
      VolumeControl.SetVolume(VolumeValues * 650);
      SfxSound.PlayLooping("SFX010");
    }

    private void trackSound_Leave(object sender, System.EventArgs e)
    {
      SfxSound.Stop();
    }

    /// <summary>
    /// Called after GetInfoFromCfg, so the limit of 12 applies to typing, not to placeholders
    /// already loaded.
    /// </summary>
    private void SettingValidation()
    {
      txtPassword.MaxLength = 12;
      txtRePass.MaxLength = 12;
    }

    private void txtPassword_KeyDown(object sender, KeyEventArgs e)
    {
    }

    /// <summary>
    /// Unlike the first box, entering the confirmation box does not clear the text. It only
    /// releases the lock flag.
    /// </summary>
    private void txtRePass_Enter(object sender, EventArgs e)
    {
      if (KeyBordHook.IsLockedSpaceKey)
      {
        KeyBordHook.IsLockedSpaceKey = false;
      }

    }

    /// <summary>
    /// Leaving either box sets KeyBordHook.IsLockedSpaceKey again, and the early return only skips
    /// setting it when it is already true.
    /// </summary>
    private void txtPassword_Leave(object sender, EventArgs e)
    {
      if (KeyBordHook.IsLockedSpaceKey)
      {
        return;
      }
      KeyBordHook.IsLockedSpaceKey = true;
    }

    private void txtRePass_Leave(object sender, EventArgs e)
    {
      if (KeyBordHook.IsLockedSpaceKey)
      {
        return;
      }
      KeyBordHook.IsLockedSpaceKey = true;
    }

    /// <summary>
    /// After a Yes confirmation it deletes every *.AVI file under the first drive from
    /// Common.GetImportDrives, searching all subfolders. If no drive is found, nothing happens. The
    /// first exception, from the search or any delete, ends the loop and is logged, so later files
    /// are left in place.
    /// </summary>
    private void btnDelCam_Click(object sender, EventArgs e)
    {
      DialogResult dr = MessageBoxEx.Show(ZenneVio.RenmeVex.Controls.MessageBoxEx.MessageIcon.Question, Resources.Strings.EraseAllVideosOnCameraNowAreYouSure);
      if (dr == DialogResult.Yes)
      {
        List<string> listDrives = Common.GetImportDrives();
        
        if (listDrives.Count > 0)
        {
          try
          {            
            string[] files = Directory.GetFiles(listDrives[0], "*.AVI", SearchOption.AllDirectories);

            foreach (string fileName in files)
            {
              File.Delete(fileName);
            }
          }
          catch (Exception ex)
          {
            Trace.Error("delete from device", ex);
          }
        }
      }
    }

    private void ParentControlN_MouseMove(object sender, MouseEventArgs e)
    {
      // Each mouse move over the form resets the cursor clip to a rectangle from the screen origin
      // sized PCCfgObject.Width by PCCfgObject.Height.
      Cursor.Clip = new Rectangle(0, 0, PCCfgObject.Width, PCCfgObject.Height);
    }
  }
}
