/*
 * Runs the gallery page: a photo viewer grid with filter buttons below it, and import, play,
 * delete, parental-control and help buttons above it. Selection events from the viewer decide
 * which buttons are enabled. Clicking a video opens one VideoPlayer window over the viewer, held
 * in _frmPlayer until it closes. The import, delete, parental-control and help actions are wrapped
 * in PauseClip and PlayClip, so a playing clip pauses while the dialog is up and resumes
 * afterwards. A camera plug-in event, or an import drive already present at load, queues the
 * import wizard through BeginInvoke, and the importWizard field stops a second wizard from opening
 * while one is shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ZenneVio.RenmeVex.ImageLib;
using System.Drawing.Imaging;
using System.Media;
using ZenneVio.RenmeVex.Utils.Common;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Controls;

namespace ZenneVio.RenmeVex.UI
{
    public partial class GalleryTab : UserControl
    {
        /// <summary>
        /// Holds the five filter buttons as one group once OnLoad adds them; btnFilterByNone is
        /// marked Active before it is added, so the group starts on "all".
        /// </summary>
        private GroupButton _sortGroup = new GroupButton();
        /// <summary>
        /// Created in OnLoad; its plug-in event can queue the import wizard.
        /// </summary>
        private DigitalCameraDevice _driverDetector;
        /// <summary>
        /// Non-null only while the import wizard dialog is open; btnImport_Click and the plug-in
        /// handler check it so a second wizard is not opened.
        /// </summary>
        private ImportWizard importWizard;
        private Point pt;
        /// <summary>
        /// Bound to btnImport_Click in OnLoad and passed to BeginInvoke, so the wizard opens from
        /// the message loop after the current event returns rather than inside it.
        /// </summary>
        private AutoImportEventsHander autoImportVideo;
        /// <summary>
        /// The single open video player window, or null. It is set when a video is clicked and
        /// cleared on close, on a confirmed delete button click, or by the video and favorite
        /// filters.
        /// </summary>
        private VideoPlayer _frmPlayer;

        /// <summary>
        /// Same shape as EventHandler so btnImport_Click can be bound to it; BeginInvoke passes two
        /// nulls as sender and e.
        /// </summary>
        private delegate void AutoImportEventsHander(object sender, EventArgs e);

        /// <summary>
        /// Order matters: GetResources sets tooltips on controls that InitializeComponent creates,
        /// and InitButtonStatus then disables Play and Delete until the viewer reports a selection.
        /// </summary>
        public GalleryTab()
        {
            InitializeComponent();
            GetResources();
            InitButtonStatus();
        }

        /// <summary>
        /// Filters start on "all", the viewer loads and shows everything, and then the camera
        /// detector is wired. If Import is enabled, no wizard is open and Common.GetImportDrives
        /// finds at least one drive, the wizard is queued. A device already attached at load is
        /// therefore handled like a fresh plug-in.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            btnFilterByNone.Active = true;

            _sortGroup.AddButton(btnFilterByEdit);
            _sortGroup.AddButton(btnFilterByFavorite);
            _sortGroup.AddButton(btnFilterByNone);
            _sortGroup.AddButton(btnFilterByPhoto);
            _sortGroup.AddButton(btnFilterByVideo);

            m_PhotoViewer.BindData();
            m_PhotoViewer.ShowAll();

            _driverDetector = new DigitalCameraDevice();
            _driverDetector.DevicePlugin += new DigitalCameraDevice.DeviceEventHandler(_driverDetector_DevicePlugin);
            _driverDetector.DeviceRemove += new DigitalCameraDevice.DeviceEventHandler(_driverDetector_DeviceRemove);
            autoImportVideo = new AutoImportEventsHander(btnImport_Click);
            if (btnImport.Enabled && importWizard == null && Common.GetImportDrives().Count > 0)
            {
                // new object[2] supplies the null sender and EventArgs, which btnImport_Click does
                // not read.
                this.BeginInvoke(autoImportVideo, new object[2]);
            }
        }

        void _driverDetector_DeviceRemove(object sender, DriveDetectorEventArgs e)
        {
        }

        /// <summary>
        /// Queues the wizard through BeginInvoke rather than calling it directly, so the detector's
        /// handler returns before the modal dialog starts.
        /// </summary>
        void _driverDetector_DevicePlugin(object sender, DriveDetectorEventArgs e)
        {
            if (importWizard == null)
            {
                this.BeginInvoke(autoImportVideo, new object[2]);
            }
        }

        /// <summary>
        /// The viewer starts hidden in the designer, so it is made visible before the control
        /// itself is shown. Because this method uses new rather than override, a call made through
        /// a Control or UserControl reference skips this step.
        /// </summary>
        public new void Show()
        {
            m_PhotoViewer.Visible = true;
            base.Show();
        }

        /// <summary>
        /// Each time the tab becomes visible with nothing selected, the first file is selected.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // default select the first file.
            if (this.Visible)
            {
                if (m_PhotoViewer.GetSelectedFiles().Count == 0)
                    m_PhotoViewer.SelectFirstFile();
            }
        }

        /// <summary>
        /// Screen coordinates of the viewer's top-left corner; together with ActiveSize it is
        /// passed to the VideoPlayer constructor to place the player.
        /// </summary>
        private Point ImagePoint
        {
            get
            {
                return this.m_PhotoViewer.PointToScreen(new Point(0, 0));
            }
        }
        private Size ActiveSize
        {
            get
            {
                return this.m_PhotoViewer.Size;
            }
        }

        #region button event
        /// <summary>
        /// Pauses any playing clip, shows the wizard modally on top, then resumes and releases it.
        /// The field is cleared only after ShowDialog returns, so it marks the whole time the
        /// dialog is open.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // A queued plug-in that runs while the wizard is open does not open a second one.
            if (importWizard != null)
                return;
            PlayState ps = new PlayState();
            PauseClip(ref ps);
            importWizard = new ImportWizard(false);
            importWizard.TopMost = true;
            importWizard.ShowDialog(this);
            PlayClip(ps);
            importWizard.Dispose();
            importWizard = null;
        }

        /// <summary>
        /// On a confirmed delete the player window is closed and dropped, so PlayClip then finds no
        /// player and nothing resumes. If the user declines, a clip that was playing resumes.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            PlayState ps = new PlayState();
            PauseClip(ref ps);
            if (DeleteSelectedFiles())
            {
                if (_frmPlayer != null)
                {
                    _frmPlayer.Close();
                    _frmPlayer = null;
                }
            }
            PlayClip(ps);
        }

        /// <summary>
        /// Shows every file and selects the first; this filter and the photo filter leave an open
        /// player alone, unlike the video and favorite filters.
        /// </summary>
        private void btnFilterByNone_Click(object sender, EventArgs e)
        {
            m_PhotoViewer.ShowAll();
            m_PhotoViewer.SelectFirstFile();
        }

        private void btnFilterByPhoto_Click(object sender, EventArgs e)
        {
            m_PhotoViewer.ShowOnlyPhoto();
            m_PhotoViewer.SelectFirstFile();
        }

        /// <summary>
        /// UserConfirmClosed closes any open player and returns true on every path, so the video
        /// filter always applies once the player is gone.
        /// </summary>
        private void btnFilterByVideo_Click(object sender, EventArgs e)
        {
            if (UserConfirmClosed())
            {
                m_PhotoViewer.ShowOnlyVideo();
                m_PhotoViewer.SelectFirstFile();
            }
        }

        /// <summary>
        /// As with the video filter, any player is closed first and then only favorites are shown.
        /// </summary>
        private void btnFilterByFavorite_Click(object sender, EventArgs e)
        {
            if (UserConfirmClosed())
            {
                m_PhotoViewer.ShowOnlyFavorite();
                m_PhotoViewer.SelectFirstFile();
            }
        }

        private void btnFilterByEdit_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Records the player's state into status only when a player exists; without one, the
        /// caller's starting value stays. A clip in the Playing state is paused, and PlayClip later
        /// uses the recorded state to resume it.
        /// </summary>
        private void PauseClip(ref PlayState status)
        {
            if (_frmPlayer != null)
            {
                status = _frmPlayer.CurrentPlayState;
                if (status == PlayState.Playing)
                    _frmPlayer.VideoPause();
            }
 
        }
        /// <summary>
        /// Resumes only a player that was playing when PauseClip ran.
        /// </summary>
        private void PlayClip(PlayState status)
        {
            if (_frmPlayer != null && status == PlayState.Playing)
                _frmPlayer.VideoPlay();
        }

        /// <summary>
        /// Any non-empty selection enables Delete. With one file, StatusSelectionType decides Play.
        /// Two or more files disable Play even when all are videos, because btnPlayVideo_Click acts
        /// only on a single file. An empty selection disables both buttons.
        /// </summary>
        private void m_PhotoViewer_FileSelect(object sender, FileEventArgs e)
        {
            if (e.Files.Count > 0)
            {
                // select one file.
                if (e.Files.Count == 1)
                {
                    StatusSelectionType(e.Files[0].MediaType);
                }
                else
                {
                        btnPlayVideo.Enabled = false;
                }
                btnDelete.Enabled = true;
            }
            else
            {
                btnDelete.Enabled = false;
                btnPlayVideo.Enabled = false;
            }
        }

        /// <summary>
        /// Returns at the first video found; an empty list gives false.
        /// </summary>
        private bool HasVideoSelect(MediaFileList mfList)
        {
            foreach (MediaFile mf in mfList)
            {
                if (mf.MediaType == MediaType.Video)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stops at the first Photo; Image entries do not count, and an empty list gives false.
        /// </summary>
        private bool HasPhotoSelect(MediaFileList mfList)
        {
            foreach (MediaFile mf in mfList)
            {
                if (mf.MediaType == MediaType.Photo)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only videos do anything here. A click while a player is open calls PausePlay on that
        /// player instead of opening another window.
        /// </summary>
        private void m_PhotoViewer_SelectedFileClick(object sender, FileEventArgs e)
        {
            StatusSelectionType(e.MediaType);
            switch(e.MediaType)
            {
                case MediaType.Video:
                    if (_frmPlayer != null)
                    {
                        _frmPlayer.PausePlay();
                    }
                    else
                    {
                        // If the player reports that the video could not be initialised, a codec
                        // message is shown and the player is disposed before it is ever shown.
                        _frmPlayer = new VideoPlayer(e.FilePath, ImagePoint, ActiveSize);
                        if (!_frmPlayer.IsVideoInit)
                        {
                            MessageBoxEx.Show(MessageBoxEx.MessageIcon.Information, UI.Resources.Strings.CodecIncorrect);
                            _frmPlayer.Dispose();
                            _frmPlayer = null;
                            return;
                        }
                        // The stored thumbnail is looked up by path and checksum; the thumbnail
                        // check and prompt run only when the database has one.
                        string chksum = Checksum.GetChecksum(e.FilePath);
                        Image thumb = PhotoImporter.GetDatabaseThumb(e.FilePath, chksum);
                        if (thumb != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            thumb.Save(stream, ImageFormat.Png);
                            thumb.Dispose();
                            // When Common.CheckVideoThumb fails, the user chooses. Yes refreshes
                            // the stored thumbnail and goes on to play; any other answer disposes
                            // the unshown player and stops.
                            if (!Common.CheckVideoThumb(e.FilePath))
                            {
                                DialogResult re = MessageBoxEx.Show(MessageBoxEx.MessageIcon.Information,
                                UI.Resources.Strings.DoYouWantToContinuePlayVideo);
                                if (re == DialogResult.Yes)
                                {
                                    string checksum = Checksum.GetChecksum(e.FilePath);
                                    PhotoImporter.UpdateThumb(e.FilePath, checksum);
                                }
                                else
                                {
                                    _frmPlayer.Dispose();
                                    _frmPlayer = null;
                                    return;
                                }
                            }
                        }

                        // Handlers are attached only after every check passes, so the early-return
                        // paths leave no subscriptions. Show(this) opens the player modeless with
                        // this control as owner.
                        _frmPlayer.FormClosed +=new FormClosedEventHandler(_frmPlayer_FormClosed);
                        _frmPlayer.PlayStatusChanged += new EventHandler<Playparas>(PlayEvents);
                        _frmPlayer.Show(this);
                        // Play stays disabled while the player runs; PlayEvents enables it again
                        // when the state leaves Playing.
                        btnPlayVideo.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Disables Play while the clip is Playing and enables it in any other state; events that
        /// arrive after _frmPlayer is cleared change nothing.
        /// </summary>
        private void PlayEvents(object sender, Playparas pp)
        {
            if (_frmPlayer != null)
            {
                if (pp.CurrentState == PlayState.Playing)
                    btnPlayVideo.Enabled = false;
                else
                    btnPlayVideo.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the field however the player closed, including closes started by PageChange and
        /// UserConfirmClosed, and returns focus to this tab.
        /// </summary>
        void _frmPlayer_FormClosed(object sender, FormClosedEventArgs e)
        {
            _frmPlayer = null;
            this.Focus();
        }
        #endregion

        #region private methods
        /// <summary>
        /// The Strings culture is set first so every later lookup, here and in the message boxes,
        /// uses it. These localized tooltips replace the ones set in InitializeComponent; the
        /// photo, none and edit filter buttons have no tooltip.
        /// </summary>
        private void GetResources()
        {
            ResourceCulture res = new ResourceCulture();
            UI.Resources.Strings.Culture = res.CI;

            toolTip1.SetToolTip(this.btnDelete, UI.Resources.Strings.RemoveVideo);
            toolTip1.SetToolTip(this.btnFilterByFavorite, UI.Resources.Strings.ShowFavorite);
            toolTip1.SetToolTip(this.btnImport, UI.Resources.Strings.ImportWizard);
            toolTip1.SetToolTip(this.btnFilterByVideo, UI.Resources.Strings.ShowVideos);
            toolTip1.SetToolTip(this.btnPlayVideo, UI.Resources.Strings.PlayVideo);
            toolTip1.SetToolTip(this.btnParentControl, UI.Resources.Strings.ParentalControls);
            toolTip1.SetToolTip(this.btnHelp, UI.Resources.Strings.Help);
            toolTip1.ShowAlways = true;
        }

        /// <summary>
        /// Pressing Delete in the viewer asks for confirmation and, if files were removed, selects
        /// the first remaining file. This path does not close an open player.
        /// </summary>
        private void m_PhotoViewer_KeyDown(object sender, KeyEventArgs e)
        {
                if (e.KeyCode == Keys.Delete)
                {
                    if (DeleteSelectedFiles())
                    {
                        m_PhotoViewer.SelectFirstFile();
                    }
                }
        }

        /// <summary>
        /// Picks the confirmation text from the selection, asks the user, and deletes only on Yes.
        /// It returns whether anything was deleted, and returns false at once for an empty
        /// selection.
        /// </summary>
        private bool DeleteSelectedFiles()
        {
            MediaFileList selectedFiles = m_PhotoViewer.GetSelectedFiles();
            if (selectedFiles.Count <= 0)
                return false;
            string str = string.Empty;
            if (selectedFiles.Count > 1)
            {
                // Image and Photo count as one kind. Photo, Image, Photo keeps isSameKind true; Photo,
                // Video sets it false.
                MediaType toCheckWith = selectedFiles[0].MediaType;
                bool isSameKind = true;
                for (int i = 1; i < selectedFiles.Count; i++)
                {
                    if (toCheckWith == MediaType.Image || toCheckWith == MediaType.Photo)
                    {
                        if (selectedFiles[i].MediaType != MediaType.Image && selectedFiles[i].MediaType != MediaType.Photo)
                            isSameKind = false;
                    }
                    else if (toCheckWith != selectedFiles[i].MediaType)
                    {
                        isSameKind = false;
                    }
                }
                // Mixed selections use the plural video text. For example, Video, Video gives
                // DelVideos; Image, Photo gives DelPhotos; Photo, Video is mixed and also gives
                // DelVideos.
                if (isSameKind)
                {
                    if (toCheckWith == MediaType.Video)
                    {
                        str = UI.Resources.Strings.DelVideos;
                    }
                    else
                    {
                        str = UI.Resources.Strings.DelPhotos;
                    }
                }
                else
                {
                    str = UI.Resources.Strings.DelVideos;
                }
            }
            else
            {
                // With one file, every type other than Video, Image included, gets the photo text.
                MediaType type = selectedFiles[0].MediaType;
                if (type == MediaType.Video)
                {
                    str = UI.Resources.Strings.DelVideo;
                }
                else
                {
                    str = UI.Resources.Strings.DelPhoto;
                }
            }
            // RemoveVideo is the box title whatever the selection holds; any answer but Yes leaves
            // the files in place.
            if (MessageBoxEx.Show(MessageBoxEx.MessageIcon.Question, str, UI.Resources.Strings.RemoveVideo) != DialogResult.Yes)
            {
                return false;
            }
            m_PhotoViewer.DeleteSelectedFiles();
            return true;
        }

        /// <summary>
        /// Closes the player before the view changes. The FormClosed handler also clears the field,
        /// and this method clears it again.
        /// </summary>
        private bool UserConfirmClosed()
        {
            if (_frmPlayer == null)
                return true;

            _frmPlayer.Close();
            _frmPlayer = null;
            return true;
        }

        /// <summary>
        /// True when Folder.GetRemovableDrive returns a non-empty path, false for null or empty.
        /// </summary>
        private bool DetectRemovableDrive()
        {
            bool detected = true;

            string importPath = Folder.GetRemovableDrive();
            if (string.IsNullOrEmpty(importPath))
                detected = false;

            return detected;
        }
        #endregion


        #region private methods, for control toggle button status.

        /// <summary>
        /// Only Photo and Video change anything; Image and any other type leave both buttons as
        /// they were. Video also enables Delete.
        /// </summary>
        private void StatusSelectionType(MediaType whichType)
        {
            
            switch (whichType)
            {
                // A photo can't be played.
                case MediaType.Photo:
                    btnPlayVideo.Enabled = false;
                    break;
                case MediaType.Video:
                    btnDelete.Enabled = true;
                    btnPlayVideo.Enabled = true;
                    break;
            }
        }

        private void InitButtonStatus()
        {
            btnPlayVideo.Enabled = false;
            btnDelete.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Closes any open player when the page changes; the FormClosed handler then clears
        /// _frmPlayer.
        /// </summary>
        public void PageChange()
        {
            if (_frmPlayer != null)
            {
                _frmPlayer.Close();
            }
        }

        /// <summary>
        /// Acts only when exactly one video is selected, and reuses the click path. With a player
        /// already open, it calls PausePlay rather than opening a new one.
        /// </summary>
        private void btnPlayVideo_Click(object sender, EventArgs e)
        {
            MediaFileList list = m_PhotoViewer.GetSelectedFiles();
            if (list != null && list.Count == 1)
            {
                if (list[0].MediaType == MediaType.Video)
                {
                    FileEventArgs ea = new FileEventArgs(list[0]);
                    m_PhotoViewer_SelectedFileClick(this, ea);
                }
            }
        }

        /// <summary>
        /// Wrapped in PauseClip and PlayClip like the other dialogs; the dialog is shown only if
        /// its constructor left it undisposed.
        /// </summary>
        private void btnParentControl_Click(object sender, EventArgs e)
        {
            PlayState ps = new PlayState();
            PauseClip(ref ps);
            ParentPassword parentControl = new ParentPassword(false);
            if (parentControl != null && !parentControl.IsDisposed)
                parentControl.ShowDialog(this);

            PlayClip(ps);
        }

        /// <summary>
        /// Shows help modally on top while any playing clip is paused, then resumes the clip.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            PlayState ps = new PlayState();
            PauseClip(ref ps);
            Helper helper = new Helper();
            helper.TopMost = true;
            helper.ShowDialog(this);
            PlayClip(ps); 
        }
    }
}
