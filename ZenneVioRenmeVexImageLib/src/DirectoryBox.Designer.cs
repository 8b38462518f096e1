namespace ZenneVio.RenmeVex.ImageLib
{
    partial class DirectoryBox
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
            // The boxes, the star images and the catalogue handlers go too (DirectoryBox.cs).
            if (disposing)
            {
                Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Header = new ZenneVio.RenmeVex.ImageLib.DirectoryHeader();
            this.SuspendLayout();
            // 
            // m_Header
            // 
            this.m_Header.CausesValidation = false;
            this.m_Header.DirectoryName = "Photo by Taylor";
            this.m_Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_Header.Location = new System.Drawing.Point(3, 0);
            this.m_Header.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.m_Header.Name = "m_Header";
            this.m_Header.Path = null;
            this.m_Header.Size = new System.Drawing.Size(0, 33);
            this.m_Header.TabIndex = 1;
            // 
            // DirectoryBox
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CausesValidation = false;
            this.Controls.Add(this.m_Header);
            this.Size = new System.Drawing.Size(180, 100);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
