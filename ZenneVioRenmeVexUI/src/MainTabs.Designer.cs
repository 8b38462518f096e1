namespace ZenneVio.RenmeVex.UI
{
    partial class MainTabs
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTabs));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.btnClose = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.galleryTab = new ZenneVio.RenmeVex.UI.GalleryTab();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(693, 4);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(126, 46);
            this.pictureBoxLogo.TabIndex = 9;
            this.pictureBoxLogo.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Active = false;
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnClose.ButtonBorder = false;
            this.btnClose.CustomMouseDownSFX = "SFX003";
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.FocusRectangleEnabled = false;
            this.btnClose.Image = null;
            this.btnClose.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnClose.ImageBorderEnabled = false;
            this.btnClose.ImageDropShadow = false;
            this.btnClose.ImageFocused = null;
            this.btnClose.ImageInactive = null;
            this.btnClose.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.close_s;
            this.btnClose.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.close;
            this.btnClose.ImagePressed = null;
            this.btnClose.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnClose.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnClose.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnClose.Location = new System.Drawing.Point(954, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.OffsetPressedContent = true;
            this.btnClose.Size = new System.Drawing.Size(50, 50);
            this.btnClose.StretchImage = true;
            this.btnClose.TabIndex = 8;
            this.btnClose.TextDropShadow = false;
            this.toolTip1.SetToolTip(this.btnClose, "Exit");
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // galleryTab
            // 
            this.galleryTab.BackColor = System.Drawing.SystemColors.Control;
            this.galleryTab.BackgroundImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.gallery_background;
            this.galleryTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.galleryTab.Location = new System.Drawing.Point(14, 54);
            this.galleryTab.Name = "galleryTab";
            this.galleryTab.Size = new System.Drawing.Size(996, 693);
            this.galleryTab.TabIndex = 3;
            // 
            // MainTabs
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.galleryTab);
            this.DoubleBuffered = true;
            this.Name = "MainTabs";
            this.Size = new System.Drawing.Size(1024, 768);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainTabs_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GalleryTab galleryTab;
        private System.Windows.Forms.ToolTip toolTip1;
        private Controls.BitmapButton btnClose;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
    }
}
