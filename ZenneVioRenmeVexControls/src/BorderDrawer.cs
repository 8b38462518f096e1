/*
 * Draws a solid border around a window from its message handling. DrawBorder checks each message
 * passed in from a WndProc. For the three paint-related messages, it paints the border in
 * BorderColor directly onto the whole window's device context.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenneVio.RenmeVex.Controls
{
	public class BorderDrawer
	{
		private static int WM_NCPAINT = 0x85;
		private static int WM_ERASEBKGND = 0x14;
		private static int WM_PAINT = 0x000F;
		public const int DCX_CLIPSIBLINGS = 0x00000010;
		public const int DCX_CACHE = 0x00000002;
		public const int DCX_WINDOW = 0x00000001;

		private Color borderColor = Color.Black;
		[DllImport("user32.dll")]
		private static extern IntPtr GetDCEx(IntPtr hwnd, IntPtr hrgnclip, uint fdwOptions);
		[DllImport("user32.dll")]
		private static extern int ReleaseDC(IntPtr hwnd, IntPtr hDC);

		public void DrawBorder(ref Message message, int width, int height)
		{
			// Other messages are ignored, so this can be called for every message.
			if (message.Msg == WM_NCPAINT || message.Msg == WM_ERASEBKGND || message.Msg == WM_PAINT) {
				// With DCX_WINDOW, point 0,0 is the window's outer corner.
				IntPtr hDC = GetDCEx(message.HWnd, IntPtr.Zero, DCX_WINDOW | DCX_CACHE | DCX_CLIPSIBLINGS);
				if (hDC != IntPtr.Zero) {
					Graphics g = Graphics.FromHdc(hDC);
					Rectangle rect = new Rectangle(0, 0, width, height);
					ControlPaint.DrawBorder(g, rect, this.borderColor, ButtonBorderStyle.Solid);
					// Result 1 marks the message as handled, but it is set only when a device
					// context was obtained.
					message.Result = (IntPtr)1;
					g.Dispose();
					ReleaseDC(message.HWnd, hDC);
				}
			}
		}
		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				borderColor = value;
			}
		}

	}
}
