namespace ZenneVio.RenmeVex.UI
{
    partial class Helper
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelHelp = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labInstruction = new System.Windows.Forms.Label();
            this.labInstInfo = new System.Windows.Forms.Label();
            this.labCustomer = new System.Windows.Forms.Label();
            this.labCusInfo = new System.Windows.Forms.Label();
            this.labSoftware = new System.Windows.Forms.Label();
            this.labSystemInfo = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.labOS = new System.Windows.Forms.Label();
            this.labPatch = new System.Windows.Forms.Label();
            this.labCpu = new System.Windows.Forms.Label();
            this.labMem = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Active = false;
            this.btnClose.BorderColor = System.Drawing.Color.DarkBlue;
            this.btnClose.ButtonBorder = false;
            this.btnClose.CustomMouseDownSFX = "SFX003";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.FocusRectangleEnabled = true;
            this.btnClose.Image = null;
            this.btnClose.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnClose.ImageBorderEnabled = true;
            this.btnClose.ImageDropShadow = true;
            this.btnClose.ImageFocused = null;
            this.btnClose.ImageInactive = null;
            this.btnClose.ImageMouseOver = global::ZenneVio.RenmeVex.UI.Properties.Resources.close_help_s;
            this.btnClose.ImageNormal = global::ZenneVio.RenmeVex.UI.Properties.Resources.close_help;
            this.btnClose.ImagePressed = null;
            this.btnClose.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnClose.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnClose.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnClose.Location = new System.Drawing.Point(495, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.OffsetPressedContent = true;
            this.btnClose.Size = new System.Drawing.Size(40, 40);
            this.btnClose.StretchImage = false;
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "bitmapButton1";
            this.btnClose.TextDropShadow = true;
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(119, 356);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(313, 43);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Example Toys, Inc., a subsidiary of Sample Holdings, Inc. Springfield, ST 00000 U.S.A. c2008 Sample Holdings, Inc. All Rights Reserved R and TM designate U.S. trademarks of Sample Holdings, Inc.";
            // 
            // labelHelp
            // 
            this.labelHelp.AutoSize = true;
            this.labelHelp.BackColor = System.Drawing.Color.Transparent;
            this.labelHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHelp.Location = new System.Drawing.Point(53, 17);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Size = new System.Drawing.Size(54, 24);
            this.labelHelp.TabIndex = 2;
            this.labelHelp.Text = "Help";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // labInstruction
            // 
            this.labInstruction.AutoSize = true;
            this.labInstruction.BackColor = System.Drawing.Color.Transparent;
            this.labInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInstruction.Location = new System.Drawing.Point(23, 87);
            this.labInstruction.Name = "labInstruction";
            this.labInstruction.Size = new System.Drawing.Size(158, 20);
            this.labInstruction.TabIndex = 3;
            this.labInstruction.Text = "Instruction Manual";
            // 
            // labInstInfo
            // 
            this.labInstInfo.BackColor = System.Drawing.Color.Transparent;
            this.labInstInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInstInfo.Location = new System.Drawing.Point(23, 107);
            this.labInstInfo.Name = "labInstInfo";
            this.labInstInfo.Size = new System.Drawing.Size(291, 90);
            this.labInstInfo.TabIndex = 4;
            this.labInstInfo.Text = "Instruction Manual";
            // 
            // labCustomer
            // 
            this.labCustomer.AutoSize = true;
            this.labCustomer.BackColor = System.Drawing.Color.Transparent;
            this.labCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCustomer.Location = new System.Drawing.Point(23, 197);
            this.labCustomer.Name = "labCustomer";
            this.labCustomer.Size = new System.Drawing.Size(150, 20);
            this.labCustomer.TabIndex = 5;
            this.labCustomer.Text = "Customer Service";
            // 
            // labCusInfo
            // 
            this.labCusInfo.BackColor = System.Drawing.Color.Transparent;
            this.labCusInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCusInfo.Location = new System.Drawing.Point(23, 217);
            this.labCusInfo.Name = "labCusInfo";
            this.labCusInfo.Size = new System.Drawing.Size(291, 83);
            this.labCusInfo.TabIndex = 6;
            this.labCusInfo.Text = "Instruction Manual";
            // 
            // labSoftware
            // 
            this.labSoftware.AutoSize = true;
            this.labSoftware.BackColor = System.Drawing.Color.Transparent;
            this.labSoftware.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSoftware.Location = new System.Drawing.Point(332, 87);
            this.labSoftware.Name = "labSoftware";
            this.labSoftware.Size = new System.Drawing.Size(147, 20);
            this.labSoftware.TabIndex = 7;
            this.labSoftware.Text = "Software Version";
            // 
            // labSystemInfo
            // 
            this.labSystemInfo.AutoSize = true;
            this.labSystemInfo.BackColor = System.Drawing.Color.Transparent;
            this.labSystemInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSystemInfo.Location = new System.Drawing.Point(332, 197);
            this.labSystemInfo.Name = "labSystemInfo";
            this.labSystemInfo.Size = new System.Drawing.Size(165, 20);
            this.labSystemInfo.TabIndex = 8;
            this.labSystemInfo.Text = "System Information";
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.BackColor = System.Drawing.Color.Transparent;
            this.labVersion.Location = new System.Drawing.Point(333, 112);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(49, 13);
            this.labVersion.TabIndex = 9;
            this.labVersion.Text = "1.0.0.0.4";
            // 
            // labOS
            // 
            this.labOS.AutoSize = true;
            this.labOS.BackColor = System.Drawing.Color.Transparent;
            this.labOS.Location = new System.Drawing.Point(333, 222);
            this.labOS.Name = "labOS";
            this.labOS.Size = new System.Drawing.Size(51, 13);
            this.labOS.TabIndex = 10;
            this.labOS.Text = "Windows";
            // 
            // labPatch
            // 
            this.labPatch.AutoSize = true;
            this.labPatch.BackColor = System.Drawing.Color.Transparent;
            this.labPatch.Location = new System.Drawing.Point(333, 235);
            this.labPatch.Name = "labPatch";
            this.labPatch.Size = new System.Drawing.Size(77, 13);
            this.labPatch.TabIndex = 11;
            this.labPatch.Text = "Service Pack2";
            // 
            // labCpu
            // 
            this.labCpu.BackColor = System.Drawing.Color.Transparent;
            this.labCpu.Location = new System.Drawing.Point(333, 248);
            this.labCpu.Name = "labCpu";
            this.labCpu.Size = new System.Drawing.Size(191, 65);
            this.labCpu.TabIndex = 12;
            this.labCpu.Text = "4GZ";
            // 
            // labMem
            // 
            this.labMem.AutoSize = true;
            this.labMem.BackColor = System.Drawing.Color.Transparent;
            this.labMem.Location = new System.Drawing.Point(333, 324);
            this.labMem.Name = "labMem";
            this.labMem.Size = new System.Drawing.Size(34, 13);
            this.labMem.TabIndex = 13;
            this.labMem.Text = "512M";
            this.labMem.Visible = false;
            // 
            // Helper
            // 
            this.AcceptButton = this.btnClose;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::ZenneVio.RenmeVex.UI.Properties.Resources.help_background;
            this.ClientSize = new System.Drawing.Size(544, 408);
            this.Controls.Add(this.labMem);
            this.Controls.Add(this.labCpu);
            this.Controls.Add(this.labPatch);
            this.Controls.Add(this.labOS);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.labSystemInfo);
            this.Controls.Add(this.labSoftware);
            this.Controls.Add(this.labCusInfo);
            this.Controls.Add(this.labCustomer);
            this.Controls.Add(this.labInstInfo);
            this.Controls.Add(this.labInstruction);
            this.Controls.Add(this.labelHelp);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Helper";
            this.Radius = 15;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Helper_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenneVio.RenmeVex.Controls.BitmapButton btnClose;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labInstruction;
        private System.Windows.Forms.Label labInstInfo;
        private System.Windows.Forms.Label labCustomer;
        private System.Windows.Forms.Label labCusInfo;
        private System.Windows.Forms.Label labSoftware;
        private System.Windows.Forms.Label labSystemInfo;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label labOS;
        private System.Windows.Forms.Label labPatch;
        private System.Windows.Forms.Label labCpu;
        private System.Windows.Forms.Label labMem;
    }
}
