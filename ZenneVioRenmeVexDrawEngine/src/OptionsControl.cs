/*
 * Tracks which option is active on a DrawArea. OnOptionSelect raises OptionChanged, stores the
 * option as the area's ActiveOption and traces it; Active selects DefaultOption and DeActive
 * selects null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.DrawEngine
{
	public class OptionsControl : System.Windows.Forms.UserControl
	{	
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			// 
			// OptionsControl
			// 
			this.SuspendLayout();
			this.AutoScaleMode = AutoScaleMode.None;
			this.Name = "OptionsControl";
			this.Size = new System.Drawing.Size(207, 574);
			this.ResumeLayout(false);

		}

		public event OptionSelectHandle OptionChanged;

		private DrawArea _drawArea;

		public OptionsControl()
		{
			InitializeComponent();
		}

		public OptionsControl(DrawArea drawArea)
		{
			_drawArea = drawArea;
			InitializeComponent();
		}

		public void OnOptionSelect(OptionObject option)
		{
			// Object.Equals accepts nulls, so selecting the option that is already active,
			// including null twice, does nothing and raises no event.
			if (!Object.Equals(_drawArea.ActiveOption, option))
			{
				// Handlers run before ActiveOption is assigned, so they still see the previous
				// option on the DrawArea.
				if (OptionChanged != null)
					OptionChanged(this, option);
				_drawArea.ActiveOption = option;			
				Utils.Trace.Information("Active Option {0}", option==null?"None":option.ToString());
			}			
		}

		public DrawArea DrawArea
		{
			get { return _drawArea; }
		}

		/// <summary>
		/// The base returns null, so unless a subclass overrides this, Active clears the selection
		/// just as DeActive does.
		/// </summary>
		public virtual OptionObject DefaultOption
		{
			get
			{
				return null;
			}
		}

		public virtual void Active()
		{
			OnOptionSelect(DefaultOption);
		}

		public virtual void DeActive()
		{
			OnOptionSelect(null);
		}
	}	
}
