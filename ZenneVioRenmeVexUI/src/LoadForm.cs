/*
 * Shows a borderless, maximized splash form that, on its first activation, plays a sound when
 * PCCfgObject.IsSound is set and then steps once through the frames of a localized splash GIF.
 * RunAnimate drives the frames from the UI thread, and firstRun ensures the sequence runs only
 * once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.DrawEngine;
using ZenneVio.RenmeVex.UI.Resources;

namespace ZenneVio.RenmeVex.UI
{
    public class LoadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Construct Function
        /// </summary>
        public LoadForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stays true until the first activation, so later activations (for example when focus
        /// returns to the form) do not replay the sound or the animation.
        /// </summary>
        bool firstRun = true;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // User painting with double buffering lets each Invalidate in RunAnimate draw the new
            // frame without drawing the background separately.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (firstRun)
            {
                if(PCCfgObject.IsSound)
                {
                    SfxSound.Play("SFX001");
                }
                // Cleared before RunAnimate because its Application.DoEvents loop pumps messages;
                // a nested activation during the animation then finds firstRun false and does not
                // start a second loop.
                firstRun = false;
                RunAnimate();
            }
        }

        private void RunAnimate()
        {
            ResourceCulture resCulture = new ResourceCulture();
            // Strings.Culture is set before Splash_legal is read, so the image comes from the
            // resources for the culture that ResourceCulture reports.
            ZenneVio.RenmeVex.UI.Resources.Strings.Culture = resCulture.CI;
            this.BackgroundImage = global::ZenneVio.RenmeVex.UI.Resources.Strings.Splash_legal;
            ZenneVio.RenmeVex.DrawEngine.GifImage gif = new ZenneVio.RenmeVex.DrawEngine.GifImage(this.BackgroundImage);
            // With looping off, GifCurrentFrame can pass the last frame, which is what ends the
            // loop below.
            gif.IsLoopGif = false;

            // The loop ends once GifCurrentFrame is greater than the last frame index,
            // GifFrameCount - 1. DoEvents keeps the window painting and responding between frames,
            // and the thread waits 2 ms after each frame.
            while (gif.GifCurrentFrame <= gif.GifFrameCount - 1)
            {
                Application.DoEvents();
                this.BackgroundImage = gif.GetNextFrame();
                this.Invalidate();
                System.Threading.Thread.Sleep(2);
            }
        }


        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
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

        private void InitializeComponent()
        {
            this.labStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labStatus
            // 
            this.labStatus.AutoSize = true;
            this.labStatus.BackColor = System.Drawing.Color.White;
            this.labStatus.Location = new System.Drawing.Point(12, 424);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(0, 13);
            this.labStatus.TabIndex = 1;
            // 
            // LoadForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.Splash_legal;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labStatus);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LoadForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        private System.Windows.Forms.Label labStatus;
    }
}
