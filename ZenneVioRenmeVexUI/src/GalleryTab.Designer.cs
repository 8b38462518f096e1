namespace ZenneVio.RenmeVex.UI
{
    partial class GalleryTab
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalleryTab));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnParentControl = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnHelp = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnDelete = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnImport = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnPlayVideo = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.m_PhotoViewer = new ZenneVio.RenmeVex.ImageLib.PhotoViewer();
            this.btnFilterByEdit = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnFilterByFavorite = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnFilterByNone = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnFilterByVideo = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnFilterByPhoto = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // btnParentControl
            // 
            this.btnParentControl.Active = false;
            this.btnParentControl.BackColor = System.Drawing.SystemColors.Control;
            this.btnParentControl.BorderColor = System.Drawing.SystemColors.Control;
            this.btnParentControl.ButtonBorder = false;
            this.btnParentControl.CustomMouseDownSFX = "SFX003";
            this.btnParentControl.FlatAppearance.BorderSize = 0;
            this.btnParentControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnParentControl.FocusRectangleEnabled = false;
            this.btnParentControl.Image = null;
            this.btnParentControl.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnParentControl.ImageBorderEnabled = false;
            this.btnParentControl.ImageDropShadow = false;
            this.btnParentControl.ImageFocused = null;
            this.btnParentControl.ImageInactive = null;
            this.btnParentControl.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.parent_control_s;
            this.btnParentControl.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.parent_control;
            this.btnParentControl.ImagePressed = null;
            this.btnParentControl.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnParentControl.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnParentControl.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnParentControl.Location = new System.Drawing.Point(886, 13);
            this.btnParentControl.Name = "btnParentControl";
            this.btnParentControl.OffsetPressedContent = true;
            this.btnParentControl.Size = new System.Drawing.Size(46, 46);
            this.btnParentControl.StretchImage = true;
            this.btnParentControl.TabIndex = 13;
            this.btnParentControl.TextDropShadow = false;
            this.toolTip1.SetToolTip(this.btnParentControl, "Parental Control");
            this.btnParentControl.UseVisualStyleBackColor = false;
            this.btnParentControl.Click += new System.EventHandler(this.btnParentControl_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Active = false;
            this.btnHelp.BackColor = System.Drawing.Color.White;
            this.btnHelp.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnHelp.ButtonBorder = false;
            this.btnHelp.CustomMouseDownSFX = "SFX003";
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.FocusRectangleEnabled = true;
            this.btnHelp.Image = null;
            this.btnHelp.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnHelp.ImageBorderEnabled = false;
            this.btnHelp.ImageDropShadow = true;
            this.btnHelp.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.help_btn_s;
            this.btnHelp.ImageInactive = null;
            this.btnHelp.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.help_btn_s;
            this.btnHelp.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.help_btn;
            this.btnHelp.ImagePressed = null;
            this.btnHelp.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnHelp.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnHelp.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnHelp.Location = new System.Drawing.Point(938, 10);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.OffsetPressedContent = true;
            this.btnHelp.Size = new System.Drawing.Size(42, 48);
            this.btnHelp.StretchImage = true;
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "bitmapButton1";
            this.btnHelp.TextDropShadow = true;
            this.toolTip1.SetToolTip(this.btnHelp, "Help");
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Active = false;
            this.btnDelete.BorderColor = System.Drawing.SystemColors.Control;
            this.btnDelete.ButtonBorder = false;
            this.btnDelete.CustomMouseDownSFX = "SFX003";
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.FocusRectangleEnabled = false;
            this.btnDelete.Image = null;
            this.btnDelete.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnDelete.ImageBorderEnabled = false;
            this.btnDelete.ImageDropShadow = true;
            this.btnDelete.ImageFocused = null;
            this.btnDelete.ImageInactive = global::ZenneVio.RenmeVex.UI.Properties.Resources.delete_btn_d;
            this.btnDelete.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.delete_btn_s;
            this.btnDelete.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.delete_btn;
            this.btnDelete.ImagePressed = null;
            this.btnDelete.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDelete.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDelete.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDelete.Location = new System.Drawing.Point(199, 17);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.OffsetPressedContent = true;
            this.btnDelete.Size = new System.Drawing.Size(75, 62);
            this.btnDelete.StretchImage = true;
            this.btnDelete.TabIndex = 4;
            this.btnDelete.TextDropShadow = true;
            this.toolTip1.SetToolTip(this.btnDelete, "Remove photo");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnImport
            // 
            this.btnImport.Active = false;
            this.btnImport.BorderColor = System.Drawing.SystemColors.Control;
            this.btnImport.ButtonBorder = false;
            this.btnImport.CustomMouseDownSFX = "SFX003";
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.FocusRectangleEnabled = false;
            this.btnImport.Image = null;
            this.btnImport.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnImport.ImageBorderEnabled = false;
            this.btnImport.ImageDropShadow = true;
            this.btnImport.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.import_btn_s;
            this.btnImport.ImageInactive = global::ZenneVio.RenmeVex.UI.Properties.Resources.import_btn_d;
            this.btnImport.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.import_btn_s;
            this.btnImport.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.import_btn;
            this.btnImport.ImagePressed = null;
            this.btnImport.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnImport.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnImport.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnImport.Location = new System.Drawing.Point(20, 17);
            this.btnImport.Name = "btnImport";
            this.btnImport.OffsetPressedContent = true;
            this.btnImport.Size = new System.Drawing.Size(75, 62);
            this.btnImport.StretchImage = true;
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "bitmapButton1";
            this.btnImport.TextDropShadow = true;
            this.toolTip1.SetToolTip(this.btnImport, "Import from camera");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnPlayVideo
            // 
            this.btnPlayVideo.Active = false;
            this.btnPlayVideo.BorderColor = System.Drawing.SystemColors.Control;
            this.btnPlayVideo.ButtonBorder = false;
            this.btnPlayVideo.CustomMouseDownSFX = "SFX003";
            this.btnPlayVideo.FlatAppearance.BorderSize = 0;
            this.btnPlayVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlayVideo.FocusRectangleEnabled = false;
            this.btnPlayVideo.Image = null;
            this.btnPlayVideo.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnPlayVideo.ImageBorderEnabled = false;
            this.btnPlayVideo.ImageDropShadow = true;
            this.btnPlayVideo.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.playvideo_btn_s;
            this.btnPlayVideo.ImageInactive = global::ZenneVio.RenmeVex.UI.Properties.Resources.playvideo_btn_d;
            this.btnPlayVideo.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.playvideo_btn_s;
            this.btnPlayVideo.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.playvideo_btn;
            this.btnPlayVideo.ImagePressed = null;
            this.btnPlayVideo.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnPlayVideo.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnPlayVideo.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnPlayVideo.Location = new System.Drawing.Point(108, 17);
            this.btnPlayVideo.Name = "btnPlayVideo";
            this.btnPlayVideo.OffsetPressedContent = true;
            this.btnPlayVideo.Size = new System.Drawing.Size(75, 62);
            this.btnPlayVideo.StretchImage = true;
            this.btnPlayVideo.TabIndex = 1;
            this.btnPlayVideo.Text = "bitmapButton2";
            this.btnPlayVideo.TextDropShadow = true;
            this.toolTip1.SetToolTip(this.btnPlayVideo, "SlidShow");
            this.btnPlayVideo.UseVisualStyleBackColor = true;
            this.btnPlayVideo.Click += new System.EventHandler(this.btnPlayVideo_Click);
            // 
            // m_PhotoViewer
            // 
            this.m_PhotoViewer.AutoScroll = true;
            this.m_PhotoViewer.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.m_PhotoViewer.BackColor = System.Drawing.Color.FromArgb(228, 249, 255);
            this.m_PhotoViewer.ColumnCount = 6;
            this.m_PhotoViewer.ConnectionString = null;
            this.m_PhotoViewer.DirectoryFilter = "*.*";
            this.m_PhotoViewer.EnableMouseWheel = true;
            this.m_PhotoViewer.EnableMultiSelect = true;
            this.m_PhotoViewer.FilterEdit = false;
            this.m_PhotoViewer.FilterImport = false;
            this.m_PhotoViewer.FilterNotFavorite = false;
            this.m_PhotoViewer.FilterPhoto = false;
            this.m_PhotoViewer.FilterProject = false;
            this.m_PhotoViewer.FilterVideo = false;
            this.m_PhotoViewer.FixedThumbnailSize = false;
            this.m_PhotoViewer.HeaderBackColor = System.Drawing.Color.FromArgb(228, 249, 255);
            this.m_PhotoViewer.HighLightColor = System.Drawing.Color.FromArgb(234, 251, 255);
            this.m_PhotoViewer.Location = new System.Drawing.Point(10, 88);
            this.m_PhotoViewer.Name = "m_PhotoViewer";
            this.m_PhotoViewer.NormalColor = System.Drawing.Color.FromArgb(228, 249, 255);
            this.m_PhotoViewer.PhotoAnchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_PhotoViewer.RowCount = 5;
            this.m_PhotoViewer.ShadowWidth = 3;
            this.m_PhotoViewer.ShowExtendDir = false;
            this.m_PhotoViewer.ShowFavoriteIcon = true;
            this.m_PhotoViewer.ShowHeader = true;
            this.m_PhotoViewer.ShowShadow = true;
            this.m_PhotoViewer.Size = new System.Drawing.Size(976, 552);
            this.m_PhotoViewer.TabIndex = 11;
            this.m_PhotoViewer.ThumbBackColor = System.Drawing.Color.Empty;
            this.m_PhotoViewer.ThumbFrameColor = System.Drawing.Color.LightGray;
            this.m_PhotoViewer.ThumbMargin = new System.Windows.Forms.Padding(8, 8, 3, 3);
            this.m_PhotoViewer.ThumbnailSize = new System.Drawing.Size(160, 120);
            this.m_PhotoViewer.Visible = false;
            this.m_PhotoViewer.SelectedFileClick += new ZenneVio.RenmeVex.Utils.Common.FileEventHandler(this.m_PhotoViewer_SelectedFileClick);
            this.m_PhotoViewer.FileSelectChange += new ZenneVio.RenmeVex.Utils.Common.FileEventHandler(this.m_PhotoViewer_FileSelect);
            this.m_PhotoViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_PhotoViewer_KeyDown);
            // 
            // btnFilterByEdit
            // 
            this.btnFilterByEdit.Active = false;
            this.btnFilterByEdit.BorderColor = System.Drawing.SystemColors.Control;
            this.btnFilterByEdit.ButtonBorder = false;
            this.btnFilterByEdit.CustomMouseDownSFX = "SFX003";
            this.btnFilterByEdit.FlatAppearance.BorderSize = 0;
            this.btnFilterByEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilterByEdit.FocusRectangleEnabled = false;
            this.btnFilterByEdit.Image = null;
            this.btnFilterByEdit.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnFilterByEdit.ImageBorderEnabled = false;
            this.btnFilterByEdit.ImageDropShadow = true;
            this.btnFilterByEdit.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.edit_sort_s;
            this.btnFilterByEdit.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnFilterByEdit.ImageInactive")));
            this.btnFilterByEdit.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.edit_sort_s;
            this.btnFilterByEdit.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.edit_sort;
            this.btnFilterByEdit.ImagePressed = null;
            this.btnFilterByEdit.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnFilterByEdit.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnFilterByEdit.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnFilterByEdit.Location = new System.Drawing.Point(847, 645);
            this.btnFilterByEdit.Name = "btnFilterByEdit";
            this.btnFilterByEdit.OffsetPressedContent = true;
            this.btnFilterByEdit.Size = new System.Drawing.Size(61, 39);
            this.btnFilterByEdit.StretchImage = true;
            this.btnFilterByEdit.TabIndex = 4;
            this.btnFilterByEdit.TextDropShadow = true;
            this.btnFilterByEdit.UseVisualStyleBackColor = true;
            this.btnFilterByEdit.Visible = false;
            this.btnFilterByEdit.Click += new System.EventHandler(this.btnFilterByEdit_Click);
            // 
            // btnFilterByFavorite
            // 
            this.btnFilterByFavorite.Active = false;
            this.btnFilterByFavorite.BorderColor = System.Drawing.SystemColors.Control;
            this.btnFilterByFavorite.ButtonBorder = false;
            this.btnFilterByFavorite.CustomMouseDownSFX = "SFX003";
            this.btnFilterByFavorite.FlatAppearance.BorderSize = 0;
            this.btnFilterByFavorite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilterByFavorite.FocusRectangleEnabled = false;
            this.btnFilterByFavorite.Image = null;
            this.btnFilterByFavorite.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnFilterByFavorite.ImageBorderEnabled = false;
            this.btnFilterByFavorite.ImageDropShadow = true;
            this.btnFilterByFavorite.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.favorite_sort_s;
            this.btnFilterByFavorite.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnFilterByFavorite.ImageInactive")));
            this.btnFilterByFavorite.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.favorite_sort_s;
            this.btnFilterByFavorite.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.favorite_sort;
            this.btnFilterByFavorite.ImagePressed = null;
            this.btnFilterByFavorite.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnFilterByFavorite.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnFilterByFavorite.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnFilterByFavorite.Location = new System.Drawing.Point(79, 645);
            this.btnFilterByFavorite.Name = "btnFilterByFavorite";
            this.btnFilterByFavorite.OffsetPressedContent = true;
            this.btnFilterByFavorite.Size = new System.Drawing.Size(46, 39);
            this.btnFilterByFavorite.StretchImage = true;
            this.btnFilterByFavorite.TabIndex = 3;
            this.btnFilterByFavorite.Text = "bitmapButton4";
            this.btnFilterByFavorite.TextDropShadow = true;
            this.btnFilterByFavorite.UseVisualStyleBackColor = true;
            this.btnFilterByFavorite.Click += new System.EventHandler(this.btnFilterByFavorite_Click);
            // 
            // btnFilterByNone
            // 
            this.btnFilterByNone.Active = false;
            this.btnFilterByNone.BorderColor = System.Drawing.SystemColors.Control;
            this.btnFilterByNone.ButtonBorder = false;
            this.btnFilterByNone.CustomMouseDownSFX = "SFX003";
            this.btnFilterByNone.FlatAppearance.BorderSize = 0;
            this.btnFilterByNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilterByNone.FocusRectangleEnabled = false;
            this.btnFilterByNone.Image = null;
            this.btnFilterByNone.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnFilterByNone.ImageBorderEnabled = false;
            this.btnFilterByNone.ImageDropShadow = true;
            this.btnFilterByNone.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.all_sort_s;
            this.btnFilterByNone.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnFilterByNone.ImageInactive")));
            this.btnFilterByNone.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.all_sort_s;
            this.btnFilterByNone.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.all_sort;
            this.btnFilterByNone.ImagePressed = null;
            this.btnFilterByNone.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnFilterByNone.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnFilterByNone.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnFilterByNone.Location = new System.Drawing.Point(644, 645);
            this.btnFilterByNone.Name = "btnFilterByNone";
            this.btnFilterByNone.OffsetPressedContent = true;
            this.btnFilterByNone.Size = new System.Drawing.Size(47, 39);
            this.btnFilterByNone.StretchImage = true;
            this.btnFilterByNone.TabIndex = 0;
            this.btnFilterByNone.Text = "bitmapButton1";
            this.btnFilterByNone.TextDropShadow = true;
            this.btnFilterByNone.UseVisualStyleBackColor = true;
            this.btnFilterByNone.Visible = false;
            this.btnFilterByNone.Click += new System.EventHandler(this.btnFilterByNone_Click);
            // 
            // btnFilterByVideo
            // 
            this.btnFilterByVideo.Active = false;
            this.btnFilterByVideo.BorderColor = System.Drawing.SystemColors.Control;
            this.btnFilterByVideo.ButtonBorder = false;
            this.btnFilterByVideo.CustomMouseDownSFX = "SFX003";
            this.btnFilterByVideo.FlatAppearance.BorderSize = 0;
            this.btnFilterByVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilterByVideo.FocusRectangleEnabled = false;
            this.btnFilterByVideo.Image = null;
            this.btnFilterByVideo.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnFilterByVideo.ImageBorderEnabled = false;
            this.btnFilterByVideo.ImageDropShadow = true;
            this.btnFilterByVideo.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_sort_s;
            this.btnFilterByVideo.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnFilterByVideo.ImageInactive")));
            this.btnFilterByVideo.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_sort_s;
            this.btnFilterByVideo.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_sort;
            this.btnFilterByVideo.ImagePressed = null;
            this.btnFilterByVideo.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnFilterByVideo.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnFilterByVideo.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnFilterByVideo.Location = new System.Drawing.Point(29, 645);
            this.btnFilterByVideo.Name = "btnFilterByVideo";
            this.btnFilterByVideo.OffsetPressedContent = true;
            this.btnFilterByVideo.Size = new System.Drawing.Size(46, 39);
            this.btnFilterByVideo.StretchImage = true;
            this.btnFilterByVideo.TabIndex = 2;
            this.btnFilterByVideo.Text = "bitmapButton3";
            this.btnFilterByVideo.TextDropShadow = true;
            this.btnFilterByVideo.UseVisualStyleBackColor = true;
            this.btnFilterByVideo.Click += new System.EventHandler(this.btnFilterByVideo_Click);
            // 
            // btnFilterByPhoto
            // 
            this.btnFilterByPhoto.Active = false;
            this.btnFilterByPhoto.BorderColor = System.Drawing.SystemColors.Control;
            this.btnFilterByPhoto.ButtonBorder = false;
            this.btnFilterByPhoto.CustomMouseDownSFX = "SFX003";
            this.btnFilterByPhoto.FlatAppearance.BorderSize = 0;
            this.btnFilterByPhoto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilterByPhoto.FocusRectangleEnabled = false;
            this.btnFilterByPhoto.Image = null;
            this.btnFilterByPhoto.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnFilterByPhoto.ImageBorderEnabled = false;
            this.btnFilterByPhoto.ImageDropShadow = true;
            this.btnFilterByPhoto.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.photo_sort_s;
            this.btnFilterByPhoto.ImageInactive = ((System.Drawing.Image)(resources.GetObject("btnFilterByPhoto.ImageInactive")));
            this.btnFilterByPhoto.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.photo_sort_s;
            this.btnFilterByPhoto.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.photo_sort;
            this.btnFilterByPhoto.ImagePressed = null;
            this.btnFilterByPhoto.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnFilterByPhoto.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnFilterByPhoto.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnFilterByPhoto.Location = new System.Drawing.Point(697, 645);
            this.btnFilterByPhoto.Name = "btnFilterByPhoto";
            this.btnFilterByPhoto.OffsetPressedContent = true;
            this.btnFilterByPhoto.Size = new System.Drawing.Size(46, 39);
            this.btnFilterByPhoto.StretchImage = true;
            this.btnFilterByPhoto.TabIndex = 1;
            this.btnFilterByPhoto.Text = "bitmapButton2";
            this.btnFilterByPhoto.TextDropShadow = true;
            this.btnFilterByPhoto.UseVisualStyleBackColor = true;
            this.btnFilterByPhoto.Visible = false;
            this.btnFilterByPhoto.Click += new System.EventHandler(this.btnFilterByPhoto_Click);
            // 
            // GalleryTab
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.gallery_background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.btnParentControl);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.m_PhotoViewer);
            this.Controls.Add(this.btnFilterByEdit);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnFilterByFavorite);
            this.Controls.Add(this.btnFilterByNone);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnFilterByVideo);
            this.Controls.Add(this.btnFilterByPhoto);
            this.Controls.Add(this.btnPlayVideo);
            this.DoubleBuffered = true;
            this.Name = "GalleryTab";
            this.Size = new System.Drawing.Size(996, 693);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenneVio.RenmeVex.Controls.BitmapButton btnImport;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnPlayVideo;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnDelete;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnFilterByPhoto;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnFilterByVideo;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnFilterByNone;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnFilterByFavorite;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnFilterByEdit;
        private System.Windows.Forms.ToolTip toolTip1;
        private ZenneVio.RenmeVex.ImageLib.PhotoViewer m_PhotoViewer;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnHelp;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnParentControl;
    }
}
