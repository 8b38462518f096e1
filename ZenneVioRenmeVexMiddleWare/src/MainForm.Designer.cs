namespace ZenneVio.RenmeVex.MiddleWare
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIconMiddle = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripMiddle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemRestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIconMiddle
            // 
            this.notifyIconMiddle.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIconMiddle.ContextMenuStrip = this.contextMenuStripMiddle;
            this.notifyIconMiddle.Text = "Kid Tough Digital Video Camera MiddleWare";
            // 
            // contextMenuStripMiddle
            // 
            this.contextMenuStripMiddle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem,
            this.systemRestoreToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStripMiddle.Name = "contextMenuStripMiddle";
            this.contextMenuStripMiddle.Size = new System.Drawing.Size(163, 70);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // systemRestoreToolStripMenuItem
            // 
            this.systemRestoreToolStripMenuItem.Name = "systemRestoreToolStripMenuItem";
            this.systemRestoreToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.systemRestoreToolStripMenuItem.Text = "System Restore";
            this.systemRestoreToolStripMenuItem.Click += new System.EventHandler(this.systemRestoreToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(2, 2);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.contextMenuStripMiddle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIconMiddle;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMiddle;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemRestoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    }
}
