/*
 * Hosts a VideoPlayerC control inside a centred frame panel and drives it with a play/pause
 * button, a progress slider and two size buttons. The constructor opens the clip and records the
 * form's placement. OnLoad then lays out the frame and calls Initialize, which starts a
 * System.Timers.Timer whose ticks are marshalled onto the UI thread to move the slider. VideoPlay
 * and VideoPause retry the control's Play and Pause calls, then set the button image, the timer
 * and currentPlayState from the state the control reports, and raise PlayStatusChanged. Slider
 * values are the control's time values multiplied by 100.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Timers;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.DrawEngine;


namespace ZenneVio.RenmeVex.UI
{
    /// <summary>
    /// Form that hosts a VideoPlayerC inside the framed panelFrame. Every change to the play state is
    /// reported through PlayStatusChanged.
    /// </summary>
    public class VideoPlayer : System.Windows.Forms.Form
    {
        #region EventsDefine

        /// <summary>
        /// play status changed event
        /// </summary>
        public EventHandler<Playparas> PlayStatusChanged;
        #endregion


        #region Static Member
        /// <summary>
        /// Bounds the size of oversized sources, which are halved at most twice to fit it. It is
        /// also the area that full mode fits the video into, and it is passed to Play.
        /// </summary>
        private static Size VIDEO_MAX_SIZE = new Size(640, 480);
        /// <summary>
        /// Scale between control time and slider units: a duration of 12.5 gives a slider maximum
        /// of 1250, and seeking divides by 100. It also sets the 100 ms wait between the two retry
        /// batches in VideoPlay and VideoPause.
        /// </summary>
        private const int SPEED_RATE = 100;
        #endregion

        #region Delegate define
        /// <summary>
        /// Signature of the callback that UpdateStatus queues onto the UI thread with BeginInvoke.
        /// </summary>
        private delegate void UpdateEventsHandler(object sender, EventArgs e);
        #endregion

        #region properties
        /// <summary>
        /// Changes only after the control confirms a play or pause, or when btnClose_Click sets
        /// Close. Because it starts as Playing, the first press of the play/pause button goes to
        /// VideoPause.
        /// </summary>
        private PlayState currentPlayState = PlayState.Playing;
        private GroupButton groupBtn = new GroupButton();
        private ResourceCulture rc = new ResourceCulture();
        #endregion

        #region field region
        string sourceFilesPath;

        #endregion

        #region constructors

        /// <summary>
        /// Construct Function
        /// </summary>
        public VideoPlayer()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Construct function
        /// </summary>
        /// <param name="videoFilesPath">Path of the video file</param>
        public VideoPlayer(string videoFilesPath, Point beginCoordinate, Size formSize)
            : this()
        {
            videoPlayerControl = new VideoPlayerC();
            this.panelFrame.Controls.Add(videoPlayerControl);

            this.currentFormCoordinate = beginCoordinate;
            this.currentFormSize = formSize;
            // The setter throws on a null or empty path, so construction stops before the control
            // is given the file or asked to play.
            this.SourceFilesPath = videoFilesPath;
            videoPlayerControl.VideoFile = videoFilesPath;
            // The result of this first Play(true, ...) call is kept and exposed through
            // IsVideoInit.
            isInit = videoPlayerControl.Play(true, VIDEO_MAX_SIZE);
        }
        #endregion

        #region Method Region
        protected override void OnClosed(EventArgs e)
        {
            // The timer is stopped before the control is disposed, so no new ticks start reading
            // the control's position once it is gone.
            this.updateTime.Stop();
            if (!PCCfgObject.IsSound)
            {
                videoPlayerControl.ControlMute();
            }
            this.videoPlayerControl.Dispose();
            base.OnClosed(e);
        }
        #endregion

        #region properties

        public bool IsVideoInit
        {
            get
            {
                return isInit;
            }
        }
        public string SourceFilesPath
        {
            get
            {
                return sourceFilesPath;
            }
            set
            {
                // The value is stored before it is checked, so a rejected null or empty path is
                // still left in the field when the exception is thrown.
                sourceFilesPath = value;
                if (string.IsNullOrEmpty(sourceFilesPath))
                {
                    throw new Exception("Can't found files!!");
                }
            }
        }
        public PlayState CurrentPlayState
        {
            get
            {
                return currentPlayState;
            }
        }


        #endregion

        #region member
        BitmapButton btnPausePlay;
        Panel panelFrame;
        ColorSlider colorSliderProgress;
        BitmapButton btnClose;
        BitmapButton btnFull;
        VideoPlayerC videoPlayerControl;

        bool isInit = false;
        System.Windows.Forms.Panel panelVideo;
        BitmapButton btnSmall;
        System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Placement passed to the constructor, applied to the form by LocalOfShowInfo.
        /// </summary>
        Point currentFormCoordinate;
        Size currentFormSize;
        /// <summary>
        /// Passed to the first sizing in Initialize; the size buttons track their choice in
        /// currentFullScreen instead.
        /// </summary>
        bool isFullScreen = false;
        System.Timers.Timer updateTime;

        #endregion

        #region custom functions
        private void SetVideoScreenSize(bool fullScreen)
        {
            // Without a control or a known source width there is nothing to size, and the layout
            // is left as it is.
            if (videoPlayerControl == null || videoPlayerControl.GetVideoSourceWidth == 0)
            {
                return;
            }

            int sourceHeight = videoPlayerControl.GetVideoSourceHeight;
            int sourceWidth = videoPlayerControl.GetVideoSourceWidth;

            // A source above 640 by 480 on either axis is halved, and halved again if still too
            // large. For example, 1920x1080 becomes 960x540 and then 480x270.
            if (sourceHeight > VIDEO_MAX_SIZE.Height || sourceWidth > VIDEO_MAX_SIZE.Width)
            {
                sourceHeight = sourceHeight / 2;
                sourceWidth = sourceWidth / 2;
                if (sourceHeight > VIDEO_MAX_SIZE.Height || sourceWidth > VIDEO_MAX_SIZE.Width)
                {
                    sourceHeight = sourceHeight / 2;
                    sourceWidth = sourceWidth / 2;
                }
            }

            int destHeight = sourceHeight;
            int destWidth = sourceWidth;

            int sizeRate;
            MathAlgorithm.GreatestComDivisor(sourceHeight, sourceWidth, out sizeRate);
            // Dividing both sides by sizeRate gives the base unit of the aspect ratio: 480x270
            // with a sizeRate of 30 gives 16 by 9.
            int forOneRateHeight = sourceHeight / sizeRate;
            int forOneRateWidth = sourceWidth / sizeRate;

            int canSetHeightRate = 1;
            int canSetWidthRate = 1;
            int finalRate = 1;

            if (fullScreen)
            {
                // Full mode takes the largest whole multiple of the unit that fits both axes:
                // 480/9 = 53 and 640/16 = 40, so the minimum, 40, gives 640 wide by 360 high.
                // Outside full mode, the halved source size is used unchanged.
                canSetHeightRate = VIDEO_MAX_SIZE.Height / forOneRateHeight;
                canSetWidthRate = VIDEO_MAX_SIZE.Width / forOneRateWidth;

                finalRate = Math.Min(canSetHeightRate, canSetWidthRate);

                destHeight = forOneRateHeight * finalRate;
                destWidth = forOneRateWidth * finalRate;
            }
            videoPlayerControl.WindowProportional = new VideoWindowProportional(destWidth, destHeight);
            videoPlayerControl.SetVideoWindow(destWidth, destHeight);

            int destTop = panelFrame.Top;
            int destLeft = panelFrame.Left;
            // The frame is centred inside panelFrame, and the vertical centre leaves room for the
            // button row. When the frame is larger than the panel on an axis, panelFrame's own Top or
            // Left is used instead.
            if (panelFrame.Height >= destHeight)
            {
                destTop = (panelFrame.Height - destHeight - btnPausePlay.Height) / 2;
            }
            if (panelFrame.Width >= destWidth)
            {
                destLeft = (panelFrame.Width - destWidth) / 2;
            }

            // The location is relative to panelFrame, because the control is a child of that
            // panel.
            videoPlayerControl.Location = new Point(destLeft, destTop);
            videoPlayerControl.Refresh();
        }

        /// <summary>
        /// Repeats the halving and full-mode fitting of SetVideoScreenSize and returns true when
        /// the fitted size is larger than the halved source on either axis. A 320x240 source
        /// reduces to a 4x3 unit with multiple 160, giving 640x480, so it returns true. A 640x480
        /// source fits to 640x480, so it returns false.
        /// </summary>
        private bool CanStretch()
        {
            // A zero width or height would leave a zero divisor below, so such a clip is not
            // stretched.
            if (videoPlayerControl.GetVideoSourceWidth == 0 || videoPlayerControl.GetVideoSourceHeight == 0)
            {
                return false;
            }
            int sourceHeight = videoPlayerControl.GetVideoSourceHeight;
            int sourceWidth = videoPlayerControl.GetVideoSourceWidth;

            if (sourceHeight > VIDEO_MAX_SIZE.Height || sourceWidth > VIDEO_MAX_SIZE.Width)
            {
                sourceHeight = sourceHeight / 2;
                sourceWidth = sourceWidth / 2;
                if (sourceHeight > VIDEO_MAX_SIZE.Height || sourceWidth > VIDEO_MAX_SIZE.Width)
                {
                    sourceHeight = sourceHeight / 2;
                    sourceWidth = sourceWidth / 2;
                }
            }

            int destHeight = sourceHeight;
            int destWidth = sourceWidth;

            int sizeRate;
            MathAlgorithm.GreatestComDivisor(sourceHeight, sourceWidth, out sizeRate);
            int forOneRateHeight = sourceHeight / sizeRate;
            int forOneRateWidth = sourceWidth / sizeRate;

            int canSetHeightRate = 1;
            int canSetWidthRate = 1;
            int finalRate = 1;


            canSetHeightRate = VIDEO_MAX_SIZE.Height / forOneRateHeight;
            canSetWidthRate = VIDEO_MAX_SIZE.Width / forOneRateWidth;

            finalRate = Math.Min(canSetHeightRate, canSetWidthRate);

            destHeight = forOneRateHeight * finalRate;
            destWidth = forOneRateWidth * finalRate;

            if (destHeight > sourceHeight || destWidth > sourceWidth)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region private method define
        protected override void OnLoad(EventArgs e)
        {
            // Grouping btnFull and btnSmall together lets the two size buttons act as one set,
            // with btnSmall marked active as the starting mode.
            groupBtn.AddButton(btnFull);
            groupBtn.AddButton(btnSmall);


            this.btnSmall.Active = true;
            // The pause image matches currentPlayState, which starts as Playing.
            btnPausePlay.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_pause;
            btnPausePlay.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_pause_s;

            this.BackColor = Color.FromArgb(228, 249, 255);
            // This must run before Initialize, because it sets the form and panelFrame sizes that
            // SetVideoScreenSize centres against.
            LocalOfShowInfo();

            Initialize();

            // Locks the space key through KeyBordHook, setting the flag only if it is not already
            // set.
            if (!KeyBordHook.IsLockedSpaceKey) KeyBordHook.IsLockedSpaceKey = true;
            // base.OnLoad runs last, so Load event subscribers see the form after layout and
            // playback setup.
            base.OnLoad(e);
        }

        /// <summary>
        /// Cuctom initialize method
        /// </summary>
        private void Initialize()
        {
            //set video width and height
            SetVideoScreenSize(isFullScreen);
            // The file is assigned again and started with Play(false, ...) after the first sizing
            // pass.
            videoPlayerControl.VideoFile = this.SourceFilesPath;
            videoPlayerControl.Play(false, VIDEO_MAX_SIZE);

            // The slider maximum comes from the clip duration at this point, in units of 1/100.
            colorSliderProgress.Maximum = (int)(videoPlayerControl.GetDuration * SPEED_RATE);

            // With no SynchronizingObject, Elapsed is raised on a thread-pool thread, so
            // UpdateStatus must marshal to the UI thread. The short interval makes the slider
            // follow playback closely.
            updateTime = new System.Timers.Timer();
            updateTime.Elapsed += new ElapsedEventHandler(this.updateTime_Elapsed); // Uses an event handler
            updateTime.Interval = 2;  // 2 milliseconds
            updateTime.AutoReset = true;  // true=Repeatedly  false=Once
            updateTime.Enabled = true;  // Start the timer
            // Sets currentFullScreen to false and reapplies the original-size layout now that the
            // clip has been started.
            btnSmall_Click(null, null);
            // Photo clip types hide the video control and both size buttons. Other clips hide only
            // the size buttons when CanStretch reports that full mode would not enlarge the
            // picture.
            if (videoPlayerControl.CurrentClipType == ClipType.OtherPhotos || videoPlayerControl.CurrentClipType == ClipType.OldPhotos)
            {
                this.btnSmall.Visible = this.btnFull.Visible = this.videoPlayerControl.Visible = false;
            }
            else
            {
                if (CanStretch() == false)
                {
                    this.btnSmall.Visible = this.btnFull.Visible = false;
                }
            }
        }

        private void updateTime_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// update ui delegate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateUI(object sender, EventArgs e)
        {
            // Current position in slider units, for example 7.31 becomes 731.
            int durationCurrent = (int)(videoPlayerControl.GetDurationCurrent * SPEED_RATE);

            // Reaching the end while Playing stops the timer, pins the slider at its maximum and
            // pauses, and the return skips the normal update. At the end while not Playing,
            // nothing changes.
            if (durationCurrent >= colorSliderProgress.Maximum
                 && currentPlayState == PlayState.Playing)
            {
                this.updateTime.Stop();
                colorSliderProgress.Value = colorSliderProgress.Maximum;
                VideoPause();
                return;
            }

            if (durationCurrent < colorSliderProgress.Maximum)
            {
                colorSliderProgress.Value = durationCurrent >= colorSliderProgress.Maximum
                    ? colorSliderProgress.Maximum
                    : durationCurrent;
            }
        }

        /// <summary>
        /// update status
        /// </summary>
        private void UpdateStatus()
        {
            // Timer ticks arrive off the UI thread and are queued without waiting. The two-element
            // array supplies a null sender and null EventArgs for UpdateUI's two parameters.
            if (this.InvokeRequired)
            {
                UpdateEventsHandler handler = new UpdateEventsHandler(UpdateUI);
                this.BeginInvoke(handler, new object[2]);
                return;
            }
            UpdateUI(this, null);
        }

        /// <summary>
        /// Put all data to UI
        /// </summary>
        private void LocalOfShowInfo()
        {
            // The culture is set before the strings are read, so the tooltips come from the
            // resources for ResourceCulture's culture.
            ZenneVio.RenmeVex.UI.Resources.Strings.Culture = rc.CI;

            toolTip1.SetToolTip(btnFull, ZenneVio.RenmeVex.UI.Resources.Strings.PlayFitWindow);
            toolTip1.SetToolTip(btnSmall, ZenneVio.RenmeVex.UI.Resources.Strings.PlayOrgSize);
            toolTip1.SetToolTip(btnClose, ZenneVio.RenmeVex.UI.Resources.Strings.BackToGallery);
            toolTip1.SetToolTip(btnPausePlay, ZenneVio.RenmeVex.UI.Resources.Strings.PlayPause);

            this.Location = currentFormCoordinate;
            this.Size = currentFormSize;

            // The frame gets a fixed 766x544 size and is centred in the form. In a 1024x768 form
            // it sits at (129, 112).
            panelFrame.Size = new Size(766, 544);
            panelFrame.Location = new Point((this.Width - panelFrame.Width) / 2, (this.Height - panelFrame.Height) / 2);
            this.panelFrame.BackgroundImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.film_bg;

            // btnClose is placed 5 px left of the frame: with the frame at X 129 and a 60 px
            // button, X is 64. The size buttons are aligned to btnClose's row, with btnFull 1 px
            // lower.
            btnClose.Location = new System.Drawing.Point(panelFrame.Location.X - btnClose.Width - 5, btnClose.Location.Y);
            btnSmall.Location = new System.Drawing.Point(btnSmall.Location.X, btnClose.Location.Y);
            btnFull.Location = new System.Drawing.Point(btnFull.Location.X, btnClose.Location.Y + 1);

        }
        #endregion

        /// <summary>
        /// Public entry point that goes through the same path as a button click, including the
        /// rewind when the clip is at its end.
        /// </summary>
        public void PausePlay()
        {
            btnPausePlay_Click(this, null);
        }

        /// <summary>
        /// Player video
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPausePlay_Click(object sender, EventArgs e)
        {
            // When a clip that is not playing stands at its duration in whole units, it is rewound
            // and the state is forced to Pause, so the switch below starts playback from the
            // beginning. A playing clip is paused wherever it is.
            if (currentPlayState != PlayState.Playing && (int)videoPlayerControl.GetDurationCurrent == (int)videoPlayerControl.GetDuration)
            {
                videoPlayerControl.GetPlayState = PlayState.Pause;
                currentPlayState = PlayState.Pause;
                videoPlayerControl.SeekPosition(0);
            }
            switch (currentPlayState)
            {
                case PlayState.Close:
                case PlayState.Ready:
                case PlayState.Pause:
                    VideoPlay();
                    break;
                case PlayState.Playing:
                    VideoPause();
                    break;
            }
            // The trace records the state after the switch, that is, the outcome of the click.
            Trace.Information(string.Format("play button onclick CurrentPlayState:{0}", currentPlayState.ToString()));
        }

        public void VideoPlay()
        {
            // The handler is copied to a local so that the null check and the call use the same
            // delegate even if subscribers change in between.
            EventHandler<Playparas> playstatusChanged = this.PlayStatusChanged;

            #region PauseRun
            int result = -1;
            // Play is tried up to 10 times until it returns 0. If every try fails, the calling
            // thread waits 100 ms and tries up to 10 more times, so there are at most 20 calls.
            for (int i = 0; i < 10; i++)
            {
                result = videoPlayerControl.Play();
                if (result == 0)
                {
                    break;
                }
            }

            if (result != 0)
            {
                Thread.Sleep(SPEED_RATE);

                for (int i = 0; i < 10; i++)
                {
                    result = videoPlayerControl.Play();
                    if (result == 0)
                    {
                        break;
                    }
                }
            }

            // The outcome is read from the control's GetPlayState, not from result. If the control
            // is not playing, the button, timer and state stay as they were and no event is
            // raised.
            if (videoPlayerControl.GetPlayState == PlayState.Playing)
            {
                btnPausePlay.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_pause;
                btnPausePlay.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_pause_s;
                btnPausePlay.Refresh();

                updateTime.Start();
                currentPlayState = PlayState.Playing;

                if (playstatusChanged != null)
                {
                    playstatusChanged(this, new Playparas(PlayState.Playing));
                }
            }
            #endregion
        }

        /// <summary>
        /// Pause Clip
        /// </summary>
        public void VideoPause()
        {
            EventHandler<Playparas> playstatusChanged = this.PlayStatusChanged;

            #region IF PlayNow Pause Else Run
            // Uses the same retry pattern as VideoPlay: up to 10 calls, a 100 ms wait, then up to
            // 10 more calls.
            int result = -1;
            for (int i = 0; i < 10; i++)
            {
                result = videoPlayerControl.Pause();
                if (result == 0)
                {
                    break;
                }
            }

            if (result != 0)
            {
                Thread.Sleep(SPEED_RATE);

                for (int i = 0; i < 10; i++)
                {
                    result = videoPlayerControl.Pause();
                    if (result == 0)
                    {
                        break;
                    }
                }
            }

            // Any state the control reports other than Playing counts as paused here, and the form
            // records Pause.
            if (videoPlayerControl.GetPlayState != PlayState.Playing)
            {
                btnPausePlay.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_play;
                btnPausePlay.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_play_s;
                btnPausePlay.Refresh();

                updateTime.Stop();
                currentPlayState = PlayState.Pause;

                if (playstatusChanged != null)
                {
                    playstatusChanged.Invoke(this, new Playparas(PlayState.Pause));
                }
            }
            #endregion
        }

        /// <summary>
        /// Adjust the progress of the video when value changed of the slider
        /// </summary>
        private void colorSliderProgress_Scroll(object sender, ScrollEventArgs e)
        {
            // Integer division drops the fraction, so slider value 1249 seeks to position 12.
            int index = colorSliderProgress.Value /
                SPEED_RATE;

            videoPlayerControl.SeekPosition(index);
            // A clip that is not playing is only repositioned. A playing clip gets the timer
            // started again so the slider follows the new position.
            if (currentPlayState != PlayState.Playing)
            {
                return;
            }
            updateTime.Start();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            EventHandler<Playparas> playstatusChanged = this.PlayStatusChanged;
            // Close is recorded and announced before the form closes, so subscribers see the new
            // state while the form still exists. OnClosed then stops the timer and disposes the
            // control.
            currentPlayState = PlayState.Close;

            if (playstatusChanged != null)
            {
                playstatusChanged(this, new Playparas(this.currentPlayState));
            }

            Close();
        }

        /// <summary>
        /// full screen play
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFull_Click(object sender, EventArgs e)
        {
            // Records full mode and fits the video into 640 by 480 in steps of its reduced aspect
            // ratio.
            currentFullScreen = true;
            SetVideoScreenSize(currentFullScreen);
        }

        /// <summary>
        /// small size play
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSmall_Click(object sender, EventArgs e)
        {
            // Records original-size mode and shows the source at its size after any halving.
            currentFullScreen = false;
            SetVideoScreenSize(currentFullScreen);
        }

        /// <summary>
        /// The last mode chosen through the size buttons.
        /// </summary>
        bool currentFullScreen = false;

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Required designer variable.
        /// </summary> 

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Sets up the designer layout. LocalOfShowInfo later replaces panelFrame's size, position
        /// and background, and moves btnClose, btnSmall and btnFull; panelVideo starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelVideo = new System.Windows.Forms.Panel();
            this.btnClose = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnFull = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelFrame = new System.Windows.Forms.Panel();
            this.btnSmall = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.btnPausePlay = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.colorSliderProgress = new ZenneVio.RenmeVex.Controls.ColorSlider();
            this.panelFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelVideo
            // 
            this.panelVideo.BackColor = System.Drawing.Color.Black;
            this.panelVideo.Location = new System.Drawing.Point(255, 3);
            this.panelVideo.Name = "panelVideo";
            this.panelVideo.Size = new System.Drawing.Size(163, 101);
            this.panelVideo.TabIndex = 0;
            this.panelVideo.Visible = false;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // btnClose
            // 
            this.btnClose.Active = false;
            this.btnClose.BackColor = System.Drawing.Color.Silver;
            this.btnClose.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnClose.ButtonBorder = false;
            this.btnClose.CustomMouseDownSFX = "SFX003";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.FocusRectangleEnabled = true;
            this.btnClose.Image = null;
            this.btnClose.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnClose.ImageBorderEnabled = true;
            this.btnClose.ImageDropShadow = true;
            this.btnClose.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.backto_btn_s;
            this.btnClose.ImageInactive = null;
            this.btnClose.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.backto_btn_s;
            this.btnClose.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.backto_btn;
            this.btnClose.ImagePressed = null;
            this.btnClose.InnerBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.btnClose.InnerBorderColor_Focus = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.btnClose.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnClose.Location = new System.Drawing.Point(2, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.OffsetPressedContent = true;
            this.btnClose.Size = new System.Drawing.Size(60, 60);
            this.btnClose.StretchImage = false;
            this.btnClose.TabIndex = 11;
            this.btnClose.TextDropShadow = true;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnFull
            // 
            this.btnFull.Active = false;
            this.btnFull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFull.BackColor = System.Drawing.Color.Transparent;
            this.btnFull.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnFull.ButtonBorder = false;
            this.btnFull.CustomMouseDownSFX = "SFX003";
            this.btnFull.FocusRectangleEnabled = true;
            this.btnFull.Image = null;
            this.btnFull.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnFull.ImageBorderEnabled = true;
            this.btnFull.ImageDropShadow = true;
            this.btnFull.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_big_s;
            this.btnFull.ImageInactive = null;
            this.btnFull.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_big_s;
            this.btnFull.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_big;
            this.btnFull.ImagePressed = null;
            this.btnFull.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnFull.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnFull.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnFull.Location = new System.Drawing.Point(614, 9);
            this.btnFull.Name = "btnFull";
            this.btnFull.OffsetPressedContent = true;
            this.btnFull.Size = new System.Drawing.Size(50, 40);
            this.btnFull.StretchImage = false;
            this.btnFull.TabIndex = 12;
            this.btnFull.Text = "Full";
            this.btnFull.TextDropShadow = true;
            this.btnFull.UseVisualStyleBackColor = false;
            this.btnFull.Click += new System.EventHandler(this.btnFull_Click);
            //
            // btnSmall
            //
            this.btnSmall.Active = false;
            this.btnSmall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSmall.BackColor = System.Drawing.Color.Transparent;
            this.btnSmall.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnSmall.ButtonBorder = false;
            this.btnSmall.CustomMouseDownSFX = "SFX003";
            this.btnSmall.FocusRectangleEnabled = true;
            this.btnSmall.Image = null;
            this.btnSmall.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnSmall.ImageBorderEnabled = true;
            this.btnSmall.ImageDropShadow = true;
            this.btnSmall.ImageFocused = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_small_s;
            this.btnSmall.ImageInactive = null;
            this.btnSmall.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_small_s;
            this.btnSmall.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_small;
            this.btnSmall.ImagePressed = null;
            this.btnSmall.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnSmall.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnSmall.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnSmall.Location = new System.Drawing.Point(559, 8);
            this.btnSmall.Name = "btnSmall";
            this.btnSmall.OffsetPressedContent = true;
            this.btnSmall.Size = new System.Drawing.Size(50, 40);
            this.btnSmall.StretchImage = false;
            this.btnSmall.TabIndex = 101;
            this.btnSmall.Text = "Full";
            this.btnSmall.TextDropShadow = true;
            this.btnSmall.UseVisualStyleBackColor = false;
            this.btnSmall.Click += new System.EventHandler(this.btnSmall_Click);
            // 
            // panelFrame
            // 
            this.panelFrame.Controls.Add(this.btnPausePlay);
            this.panelFrame.Controls.Add(this.panelVideo);
            this.panelFrame.Controls.Add(this.colorSliderProgress);
            this.panelFrame.Location = new System.Drawing.Point(69, 4);
            this.panelFrame.Margin = new System.Windows.Forms.Padding(0);
            this.panelFrame.Name = "panelFrame";
            this.panelFrame.Size = new System.Drawing.Size(479, 432);
            this.panelFrame.TabIndex = 2;
            // 
            // btnPausePlay
            // 
            this.btnPausePlay.Active = false;
            this.btnPausePlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPausePlay.BackColor = System.Drawing.Color.Transparent;
            this.btnPausePlay.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnPausePlay.ButtonBorder = false;
            this.btnPausePlay.CustomMouseDownSFX = "SFX003";
            this.btnPausePlay.FocusRectangleEnabled = true;
            this.btnPausePlay.Image = null;
            this.btnPausePlay.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnPausePlay.ImageBorderEnabled = true;
            this.btnPausePlay.ImageDropShadow = true;
            this.btnPausePlay.ImageFocused = null;
            this.btnPausePlay.ImageInactive = null;
            this.btnPausePlay.ImageMouseOver = null;
            this.btnPausePlay.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.video_play;
            this.btnPausePlay.ImagePressed = null;
            this.btnPausePlay.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnPausePlay.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnPausePlay.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnPausePlay.Location = new System.Drawing.Point(54, 387);
            this.btnPausePlay.Name = "btnPausePlay";
            this.btnPausePlay.OffsetPressedContent = true;
            this.btnPausePlay.Size = new System.Drawing.Size(49, 38);
            this.btnPausePlay.StretchImage = false;
            this.btnPausePlay.TabIndex = 3;
            this.btnPausePlay.TextDropShadow = true;
            this.btnPausePlay.UseVisualStyleBackColor = false;
            this.btnPausePlay.Click += new System.EventHandler(this.btnPausePlay_Click);
            // 
            // colorSliderProgress
            // 
            this.colorSliderProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.colorSliderProgress.BackColor = System.Drawing.Color.Transparent;
            this.colorSliderProgress.BackImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.back;
            this.colorSliderProgress.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(211)))), ((int)(((byte)(236)))));
            this.colorSliderProgress.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSliderProgress.CustomMouseDownSFX = null;
            this.colorSliderProgress.LargeChange = ((uint)(5u));
            this.colorSliderProgress.Location = new System.Drawing.Point(106, 393);
            this.colorSliderProgress.Name = "colorSliderProgress";
            this.colorSliderProgress.Size = new System.Drawing.Size(312, 34);
            this.colorSliderProgress.SmallChange = ((uint)(1u));
            this.colorSliderProgress.TabIndex = 4;
            this.colorSliderProgress.Text = "colorSlider1";
            this.colorSliderProgress.Thumb = global::ZenneVio.RenmeVex.UI.Properties.Resources.thumb;
            this.colorSliderProgress.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSliderProgress.UseImage = true;
            this.colorSliderProgress.ValidImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.value;
            this.colorSliderProgress.Scroll += new System.Windows.Forms.ScrollEventHandler(this.colorSliderProgress_Scroll);
            // 
            // VideoPlayer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(663, 443);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFull);
            this.Controls.Add(this.btnSmall);
            this.Controls.Add(this.panelFrame);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "VideoPlayer";
            this.Text = "VideoPlayer";
            this.panelFrame.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
        #endregion

    }
}
