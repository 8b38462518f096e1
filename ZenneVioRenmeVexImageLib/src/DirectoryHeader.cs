/*
 * Shows a non-selectable header with a folder icon, a bold directory caption and a dashed
 * light-gray rule under the caption. DirectoryName falls back to Path when given an empty string,
 * so Path has to be set first for that fallback to show anything.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ZenneVio.RenmeVex.ImageLib.Properties;

namespace ZenneVio.RenmeVex.ImageLib
{
	public class DirectoryHeader : Control
	{       
		private IContainer components;
		private PictureBox dirIcon;
		private Label lblDirectoryName;
		private string m_Path;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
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
		private void InitializeComponent()
		{
			this.lblDirectoryName = new System.Windows.Forms.Label();
			this.dirIcon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.dirIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDirectoryName
			// 
			this.lblDirectoryName.AutoSize = true;
			this.lblDirectoryName.BackColor = System.Drawing.Color.Transparent;
			this.lblDirectoryName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0x86)));
			this.lblDirectoryName.Location = new System.Drawing.Point(0, 0);
			this.lblDirectoryName.Name = "lblDirectoryName";
			this.lblDirectoryName.Size = new System.Drawing.Size(100, 23);
			this.lblDirectoryName.TabIndex = 0;
			this.lblDirectoryName.Text = "label1";
			// 
			// dirIcon
			// 
			this.dirIcon.BackColor = System.Drawing.Color.Transparent;
			this.dirIcon.Image = ((System.Drawing.Image)(Properties.Resources.Folder_Close));
			this.dirIcon.Location = new System.Drawing.Point(0, 0);
			this.dirIcon.Name = "dirIcon";
			this.dirIcon.Size = new System.Drawing.Size(34, 30);
			this.dirIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.dirIcon.TabIndex = 0;
			this.dirIcon.TabStop = false;
			// 
			// DirectoryHeader
			// 
			this.CausesValidation = false;
			this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.Size = new System.Drawing.Size(100, 40);
			((System.ComponentModel.ISupportInitialize)(this.dirIcon)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public DirectoryHeader()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.Selectable, false);

			this.Controls.Add(dirIcon);
			this.Controls.Add(lblDirectoryName);

			// These positions replace the designer's (0,0) locations. Because the icon uses
			// AutoSize mode, its size comes from its image.
			dirIcon.Left = 3;
			dirIcon.Top = 2;
			lblDirectoryName.Left = dirIcon.Bottom + 5;
			lblDirectoryName.Top = 5;
		}
		
		public string DirectoryName
		{
			get
			{
				return this.lblDirectoryName.Text;
			}
			set
			{
				if (value.Length == 0)
				{
					this.lblDirectoryName.Text = this.Path;
					return;
				}
				this.lblDirectoryName.Text = value;
			}
		}
		public string Path
		{
			get
			{
				return this.m_Path;
			}
			set
			{
				this.m_Path = value;
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Pen p = new Pen(Color.LightGray, 2);
			p.DashStyle = DashStyle.Dash;

			// The rule runs from 2 px right of the icon to 10 px before the right edge, 2 px below
			// the caption, so it follows the caption's height.
			e.Graphics.DrawLine(p, new Point(dirIcon.Right + 2, lblDirectoryName.Bottom + 2), new Point(Width - 10, lblDirectoryName.Bottom + 2));
			p.Dispose();
		}
	}
}
