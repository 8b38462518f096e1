/*
 * A Panel whose border is painted by a BorderDrawer after each message gets normal handling.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenneVio.RenmeVex.Controls
{
	public class BorderPanel : Panel
	{
		BorderDrawer borderDrawer = new BorderDrawer();

		protected override void WndProc(ref Message m)
		{
			// Base handling runs first, so the border is drawn over whatever the panel painted.
			base.WndProc(ref m);
			borderDrawer.DrawBorder(ref m, Width, Height);
		}

		public Color BorderColor
		{
			get  {return borderDrawer.BorderColor;}
			set
			{
				borderDrawer.BorderColor = value;
				Invalidate();
			}
		}
	}
}
