namespace ZenneVio.RenmeVex.DrawEngine
{
    partial class DrawArea
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private System.Windows.Forms.Timer AnimateTimer;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AnimateTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // AnimateTimer
            // 
            this.AnimateTimer.Interval = 1000;
          
            // 
            // DrawArea
            // 
            this.AllowDrop = true;
            this.Name = "DrawArea";
            this.ResumeLayout(false);

        }

        #endregion

      

        #region Controllers
        public enum DrawAreaMode
        {
            Horizontal=0,
            Vertical=1
        }

        #endregion
    }
}
