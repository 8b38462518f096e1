/*
 * Renders one thumbnail tile for a bound file row: a drop shadow, an optional background fill, the
 * scaled thumbnail, a frame that is highlighted when selected, and a clickable favorite star.
 * BindData copies the row's fields into the tile and subscribes to the row's ThumbnailLoaded
 * event, so the image area repaints when the thumbnail arrives. Each size change recomputes three
 * shared rectangles (image, frame and star) through either the fixed-size or the auto-size layout,
 * and both painting and hit testing read those rectangles. Mouse down decides whether a press
 * belongs to the thumbnail, the star or the background, and the flags it sets drive drag, click,
 * double-click and the background events. Toggling the star writes the flag back to the row and
 * saves it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using ZenneVio.RenmeVex.DAL;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Utils.Common;
using ZenneVio.RenmeVex.ImageFilter;
using ZenneVio.RenmeVex.ImageFilter.Filters;
using ZenneVio.RenmeVex.ImageLib.Properties;

namespace ZenneVio.RenmeVex.ImageLib
{
	public class PhotoUnitBox : Control
	{
		private IContainer components;
		/// <summary>
		/// Null until BindData and again after Dispose. ThumbImage dereferences it, so the tile
		/// must be bound before it paints or builds a cursor.
		/// </summary>
		private ThumbDataSet.File_TableRow m_DataSource;

		#region Custom property
		private bool m_FixedSize;
		private bool m_ShowFavoriteIcon = true;
		private bool m_ShowShadow = true;
		private bool m_FavoriteFlag;
		private bool m_Selected;
		/// <summary>
		/// Drop shadow width in pixels. ShowShadow switches it between 4 and 0, and both layouts
		/// reserve this much room for it.
		/// </summary>
		private int m_ShadowPixel = 4;
		private int m_HighlightPixel = 5;

		/// <summary>
		/// Used only for the aspect ratio in layout. BindData replaces the 160x120 default with the
		/// row's thumbnail size, and the constructor also uses this default as the first control
		/// size.
		/// </summary>
		private Size m_ImageSize = new Size(160, 120);
		/// <summary>
		/// Room reserved for the star. FavoriteFlag updates it from whichever star image is drawn
		/// next, but layout only picks up the new size at the next size change.
		/// </summary>
		private Size m_IconSize = Properties.Resources.Star_G.Size;

		/// <summary>
		/// All three rectangles stay empty until a layout runs, and an empty rectangle contains no
		/// point, so hit tests before then match nothing.
		/// </summary>
		private Rectangle m_ThumbImageRect = new Rectangle(new Point(0, 0), new Size(0, 0));
		private Rectangle m_FavoriteIconRect = new Rectangle(new Point(0, 0), new Size(0, 0));
		private Rectangle m_FrameRect = new Rectangle(new Point(0, 0), new Size(0, 0));

		/// <summary>
		/// Color.Empty means DrawThumb skips the background fill.
		/// </summary>
		private Color m_ThumbBackColor = Color.Empty;
		private Color m_ThumbFrameColor = Color.LightGray;

		/// <summary>
		/// Set by OnMouseDown and cleared by OnMouseUp. WinForms raises Click and DoubleClick
		/// before MouseUp, so these flags are still set when OnClick and OnDoubleClick read them.
		/// </summary>
		private bool m_IsMouseDownOnThumb;
		private bool m_IsMouseDownOnStar;

		/// <summary>
		/// Lazily built drag cursor. OnLostFocus and Dispose clear it through ThumbCursor, which
		/// disposes the old one.
		/// </summary>
		private Cursor m_ThumbCursor;

		private string m_Directory;
		private string m_FileName;
		private MediaType m_MediaType;
		private string m_checksumCode;

		/// <summary>
		/// Both star images must be assigned before FavoriteFlag changes or a star is painted,
		/// because those steps read their sizes or draw them directly.
		/// </summary>
		public Image FavoriteNormalImage;
		public Image FavoriteSelectedImage;
		#endregion

		#region Events
		public event MouseEventHandler BackgroundMouseDown;
		public event MouseEventHandler BackgroundMouseUp;
		public event EventHandler ThumbDoubleClick;
		public event EventHandler ThumbSelect;
		public event ItemDragEventHandler ItemDrag;
		#endregion

		public PhotoUnitBox()
		{
			InitializeComponent();
			
			// Double-buffered user painting lets OnPaint clear and redraw the whole tile without
			// flicker.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Selectable, false);
			// This raises OnSizeChanged, and since FixedSize defaults to false, the auto-size
			// layout gives the rectangles their first values.
			this.Size = m_ImageSize;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hides Component.Dispose() rather than overriding it: it detaches and disposes the bound
		/// row and the drag cursor, then the tile itself, so a removed tile gets no more paint
		/// messages.
		/// </summary>
		public void Dispose()
		{
			if (this.m_DataSource != null)
			{
				this.m_DataSource.ThumbnailLoaded -= new EventHandler(OnLoadThumbnail);
				this.m_DataSource.Dispose();
				this.m_DataSource = null;
			}
			this.ThumbCursor = null;
			base.Dispose();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PhotoUnitBox
			// 
			this.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.CausesValidation = false;
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties
		public Rectangle BoxRectangle
		{
			get
			{
				return this.m_ThumbImageRect;
			}
		}
		[
		Category("Appearance")
		]
		public Image ThumbImage
		{
			get
			{
				return this.m_DataSource.Thumbnail;
			}
		}
		public Cursor ThumbCursor
		{
			get
			{
				// Built on first read: the thumbnail is scaled to the image rectangle's size,
				// given an unselected frame, passed through a Transparent filter and turned into a
				// cursor from its icon handle. Without a thumbnail, the shared default cursor is
				// cached instead.
				if (this.m_ThumbCursor == null)
				{
					if (this.ThumbImage != null)
					{
						Bitmap bm = (Bitmap)this.ThumbImage.GetThumbnailImage(this.m_ThumbImageRect.Width, this.m_ThumbImageRect.Height, null, this.Handle);
						Graphics g = Graphics.FromImage(bm);
						this.DrawFrame(g, new Rectangle(0, 0, bm.Width, bm.Height), false);
						g.Dispose();

						FilterColorToColor filter = new Transparent(0.6f);
						Bitmap newbm = filter.Apply(bm);

						this.m_ThumbCursor = new Cursor(newbm.GetHicon());
						bm.Dispose();
						newbm.Dispose();
					}
					else
					{
						this.m_ThumbCursor = Cursors.Default;
					}
				}
				return this.m_ThumbCursor;
			}
			set
			{
				// The previous cursor is disposed before being replaced, including when clearing
				// with null; the shared default cursor is only let go.
				if (this.m_ThumbCursor != null)
				{
					if (this.m_ThumbCursor != Cursors.Default)
						this.m_ThumbCursor.Dispose();
					this.m_ThumbCursor = null;
				}
				this.m_ThumbCursor = value;
			}
		}
		public Color ThumbBackColor
		{
			get
			{
				return this.m_ThumbBackColor;
			}
			set
			{
				this.m_ThumbBackColor = value;
			}
		}
		public Color ThumbFrameColor
		{
			get
			{
				return this.m_ThumbFrameColor;
			}
			set
			{
				this.m_ThumbFrameColor = value;
			}
		}

		[Category("Appearance")]
		public bool ShowShadow
		{
			get 
			{ 
				return m_ShowShadow; 
			}
			set 
			{ 
				m_ShowShadow = value; 
				if (this.m_ShowShadow)
				{
					this.m_ShadowPixel = 4;
				}
				else
				{
					this.m_ShadowPixel = 0;
				}
			}
		}
		[Category("Appearance")]
		public bool ShowFavoriteIcon
		{
			get 
			{ 
				return m_ShowFavoriteIcon; 
			}
			set 
			{ 
				m_ShowFavoriteIcon = value;
			}
		}
		[Category("Appearance")]
		public bool Selected
		{
			get 
			{ 
				return m_Selected; 
			}
			set 
			{
				// Ignored while the tile is hidden. On a real change, only the frame area is
				// repainted, because the selected pens are drawn inset within m_FrameRect.
				if (this.Visible == false) return;
				if (this.m_Selected != value)
				{
					this.m_Selected = value;
					this.Invalidate(m_FrameRect);
				}
			}
		}
		[Category("Appearance")]
		public bool FixedSize
		{
			get
			{
				return m_FixedSize;
			}
			set
			{
				m_FixedSize = value;
			}
		}
		[Category("Appearance")]
		public bool FavoriteFlag
		{
			get 
			{ 
				return m_FavoriteFlag; 
			}
			set
			{
				// Acts only on a change. BindData sets the backing field directly, so loading a
				// row never calls Save. Saving happens only when a bound row's stored flag differs
				// from the new one.
				if (m_FavoriteFlag != value)
				{
					m_FavoriteFlag = value;
					m_IconSize = (m_FavoriteFlag ? FavoriteNormalImage : FavoriteSelectedImage).Size;

					if (!object.Equals(null, this.m_DataSource))
					{
						if (this.m_FavoriteFlag != this.m_DataSource.FavoriteFlag)
						{
							this.m_DataSource.FavoriteFlag = this.m_FavoriteFlag;
							this.m_DataSource.Save();
						}
					}
				}
			}
		}
		[Category("Appearance")]
		public string Directory
		{
			get
			{
				return this.m_Directory;
			}
			set
			{
				this.m_Directory = value;
			}
		}
		public string Path
		{
			get
			{
				// Path.Combine throws on null, and BindData never sets Directory, so callers must
				// set it before reading Path.
				return System.IO.Path.Combine(Directory, FileName);
			}
		}
		[Category("Appearance")]
		public string FileName
		{
			get
			{
				return this.m_FileName;
			}
			set
			{
				this.m_FileName = value;
			}
		}
		public MediaType MediaType
		{
			get
			{
				return m_MediaType;
			}
		}
		public string ChecksumCode
		{
			get
			{
				return this.m_checksumCode;
			}
		}

		#endregion

		public void BindData(ThumbDataSet.File_TableRow dataSource)
		{
			this.m_DataSource = dataSource;
			// Dispose removes this same handler before disposing the row.
			this.m_DataSource.ThumbnailLoaded += new EventHandler(OnLoadThumbnail);

			this.BindData();
		}

		protected void BindData()
		{
			m_FavoriteFlag = this.m_DataSource.FavoriteFlag;
			this.Name = string.Format("pubox_{0}", this.m_DataSource.FileUID);
			this.FileName = this.m_DataSource.FileName;
			this.Text = this.FileName;
			this.m_MediaType = (MediaType)this.m_DataSource.MediaType;
			this.m_checksumCode = this.m_DataSource.Thumb0UID;
			// This changes only the aspect ratio used by layout. The rectangles keep their old
			// values until the next size change, although Invalidate repaints now.
			this.m_ImageSize = new Size(this.m_DataSource.ThumbWith, this.m_DataSource.ThumbHeight);

			this.Invalidate();
		}

		public void Delete()
		{
			// Does nothing when unbound. The tile itself stays in place and remains bound.
			if (this.m_DataSource != null)
			{
				this.m_DataSource.Delete();
			}
		}

		public void DrawThumb(Graphics g)
		{
			if (g == null) return;
			int left = m_FrameRect.X;
			int top = m_FrameRect.Y;
			int width = m_FrameRect.Width;
			int height = m_FrameRect.Height;

			#region Draw the shadow around the box
			int alpha;
			if (m_ShadowPixel > 0)
			{
				// Each shadow line fades by this step. With 4 px, alpha is 255/4 = 63, so the
				// lines go 255, 192, 129, 66 from the frame outward.
				alpha = 255 / m_ShadowPixel;
			}
			else
			{
				alpha = 0;
			}
			for (int j=0; j<m_ShadowPixel; j++)
			{
				Pen pen = new Pen(Color.FromArgb(255 - alpha * j, Color.DarkGray), 1);

				pen.Alignment = PenAlignment.Center;
				int i = 0;
				// The outermost line starts 1 px later and ends 2 px sooner on both edges, which
				// softens the corners.
				if (j == m_ShadowPixel - 1)
				{
					i = 1;
				}
				// The lines are drawn along the frame's bottom and right edges, j px outward, and
				// start 4 px in from the top-left so the shadow only trails down and to the right.
				g.DrawLine(pen, new Point(left + 4 + i, top + height + j), new Point(left + width + j - 1 - 2 * i, top + height + j));
				g.DrawLine(pen, new Point(left + width + j, top + 4 + i), new Point(left + width + j, top + height + j - 2 * i));
				
				pen.Dispose();
			}
			#endregion

			#region Fill thumb bg color
			if (this.ThumbBackColor != Color.Empty)
			{
				using (SolidBrush brush = new SolidBrush(this.ThumbBackColor))
				{
					g.FillRectangle(brush, m_FrameRect);
				}
			}
			#endregion
			
			#region Draw the thumb
			if (this.ThumbImage != null)
			{
				// Any exception from drawing the image is swallowed, so painting still goes on to
				// the frame and the star.
				try
				{
					g.DrawImage(this.ThumbImage, m_ThumbImageRect);
				}
				catch
				{
				}
			}
			#endregion
		}

		private void DrawFrame(Graphics g)
		{
			DrawFrame(g, m_FrameRect, Selected);
		}
		private void DrawFrame(Graphics g, Rectangle frameRect, bool selected)
		{
			if (selected)
			{
				// The 1 px wider white pen is drawn first and the yellow pen over it, both inset,
				// which leaves a thin white ring inside the highlight.
				Rectangle outerRect = new Rectangle(frameRect.Location, frameRect.Size);
				Rectangle innerRect = new Rectangle(frameRect.Location, frameRect.Size);
				Pen outerPen = new Pen(Color.FromArgb(255, 224, 1), m_HighlightPixel);
				outerPen.Alignment = PenAlignment.Inset;
				Pen innerPen = new Pen(Color.White, m_HighlightPixel + 1);
				innerPen.Alignment = PenAlignment.Inset;

				g.DrawRectangle(innerPen, innerRect);
				g.DrawRectangle(outerPen, outerRect);

				outerPen.Dispose();
				innerPen.Dispose();
			}
			else
			{
				Rectangle outerRect = new Rectangle(frameRect.Location, frameRect.Size);
				// The white border starts 1 px inside the colored one and is drawn after it, so it
				// overlaps the colored border's inner pixel.
				Rectangle innerRect = new Rectangle(frameRect.Left + 1, frameRect.Top + 1, frameRect.Width - 2, frameRect.Height - 2);
				Pen outerPen = new Pen(this.m_ThumbFrameColor, 2);
				outerPen.Alignment = PenAlignment.Inset;
				Pen innerPen = new Pen(Color.White, 2);
				innerPen.Alignment = PenAlignment.Inset;

				g.DrawRectangle(outerPen, outerRect);
				g.DrawRectangle(innerPen, innerRect);

				outerPen.Dispose();
				innerPen.Dispose();
			}
		}
		private void DrawFavoriteIcon(Graphics g)
		{
			if (g == null) return;
			
			#region Draw the favorite icon
			if (this.m_ShowFavoriteIcon)
			{
				if (this.m_FavoriteFlag)
				{
					g.DrawImage(FavoriteNormalImage, m_FavoriteIconRect);
				}
				else
				{
					g.DrawImage(FavoriteSelectedImage, m_FavoriteIconRect);
				}
			}
			#endregion
		}

		private void SetFixedSize()
		{
			// Returns early at zero width or height, because the ratios below would then be zero
			// or negative.
			if (this.Width == 0 || this.Height == 0)
				return;

			int Width = this.Width;
			int Height = this.Height;
			if (m_ShowFavoriteIcon)
			{
				// When the star is shown, it takes the bottom of the control: its height, plus the
				// shadow, plus 2 px gap, are removed from the space the image gets.
				Height = this.Height - (m_IconSize.Height + m_ShadowPixel + 2);
			}
			int sumwidth = Width - m_ShadowPixel * 2;
			int sumheight = Height - m_ShadowPixel * 2;
			int whitewidth = (Width - sumwidth) / 2;
			int whiteheight = (Height - sumheight) / 2;

			// The image is scaled by the smaller ratio so that it fits inside the area after
			// removing a shadow margin from each side. For example, at Width 168, Height 128 (star
			// hidden), 4 px shadow and a 320x240 image, both ratios are 0.5, so the image becomes
			// 160x120 at (4,4). The frame starts at x 4, y 0 and is 164x124.
			double widthProp = 1.0 * sumwidth / m_ImageSize.Width;
			double heightProp = 1.0 * sumheight / m_ImageSize.Height;

			double prop = widthProp < heightProp ? widthProp : heightProp;

			this.m_ThumbImageRect.Width = (int)(m_ImageSize.Width * prop);
			this.m_ThumbImageRect.Height = (int)(m_ImageSize.Height * prop);

			this.m_ThumbImageRect.X = (Width - m_ThumbImageRect.Width) / 2;
			this.m_ThumbImageRect.Y = (Height - m_ThumbImageRect.Height) / 2;

			this.m_FrameRect.X = m_ShadowPixel;
			this.m_FrameRect.Y = 0;
			this.m_FrameRect.Width = whitewidth + sumwidth;
			this.m_FrameRect.Height = whiteheight + sumheight;

			if (m_ShowFavoriteIcon)
			{
				int width = m_IconSize.Width;
				int height = m_IconSize.Height;
				int x = (this.Width - width) / 2;
				int y = this.Height - height;

				this.m_FavoriteIconRect.X = x;
				this.m_FavoriteIconRect.Y = y;
				this.m_FavoriteIconRect.Width = width;
				this.m_FavoriteIconRect.Height = height;
			}

			this.Invalidate();
		}

		private void SetAutoSize()
		{
			// The longer image side is scaled to the width minus one shadow width. For example, at
			// Width 164, a 4 px shadow and a 320x240 image, prop is 2.0, the image is 160x120, and
			// imageX is (164-160-4)/2 = 0, which leaves the shadow room on the right.
			int maxSide = this.Width - m_ShadowPixel;
			int fixWidth = this.Width;

			double prop;

			if (m_ImageSize.Width > m_ImageSize.Height)
			{
				prop = (double)m_ImageSize.Width / maxSide;
			}
			else
			{
				prop = (double)m_ImageSize.Height / maxSide;
			}

			int imageWidth = (int)(m_ImageSize.Width / prop);
			int imageHeight = (int)(m_ImageSize.Height / prop);

			int imageX = (fixWidth - imageWidth - m_ShadowPixel) / 2;
			int imageY = 0;

			this.m_ThumbImageRect.X = imageX;
			this.m_ThumbImageRect.Y = imageY;
			this.m_ThumbImageRect.Width = imageWidth;
			this.m_ThumbImageRect.Height = imageHeight;

			this.m_FrameRect.X = imageX;
			this.m_FrameRect.Y = imageY;
			this.m_FrameRect.Width = imageWidth;
			this.m_FrameRect.Height = imageHeight;

			if (this.m_ShowFavoriteIcon)
			{
				int iconWidth = m_IconSize.Width;
				int iconHeight = m_IconSize.Height;
				int iconX = (fixWidth - iconWidth) / 2;
				// The star sits below the image, past the shadow and a 2 px gap, and is centred on
				// the full width. The control's Height is then set to end exactly at the star.
				int iconY = imageY + imageHeight + this.m_ShadowPixel + 2;

				this.m_FavoriteIconRect.X = iconX;
				this.m_FavoriteIconRect.Y = iconY;
				this.m_FavoriteIconRect.Width = iconWidth;
				this.m_FavoriteIconRect.Height = iconHeight;

				this.Height = this.m_FavoriteIconRect.Bottom;
			}
			else
			{
				// Setting Height here raises OnSizeChanged again. That second pass computes the
				// same Height, so no further change happens and the recursion stops.
				this.Height = this.m_ThumbImageRect.Bottom + this.m_ShadowPixel;
			}

			this.Invalidate();
		}

		private void SetAutoSize2()
		{
			int fixWidth = this.Width;

			double prop;

			if (m_ImageSize.Width > m_ImageSize.Height)
			{
				prop = (double)m_ImageSize.Width / (fixWidth - this.m_ShadowPixel * 2);
			}
			else
			{
				prop = (double)m_ImageSize.Height / (fixWidth - this.m_ShadowPixel * 2);
			}

			int imageWidth = (int)(m_ImageSize.Width / prop);
			int imageHeight = (int)(m_ImageSize.Height / prop);

			int imageX = (fixWidth - imageWidth) / 2;
			int imageY = 0;

			this.m_ThumbImageRect.X = imageX;
			this.m_ThumbImageRect.Y = imageY;
			this.m_ThumbImageRect.Width = imageWidth;
			this.m_ThumbImageRect.Height = imageHeight;

			this.m_FrameRect.X = imageX;
			this.m_FrameRect.Y = imageY;
			this.m_FrameRect.Width = imageWidth;
			this.m_FrameRect.Height = imageHeight;

			if (this.m_ShowFavoriteIcon)
			{
				int iconWidth = m_IconSize.Width;
				int iconHeight = m_IconSize.Height;
				int iconX = imageX + (imageWidth - iconWidth) / 2;
				int iconY = imageY + imageHeight + this.m_ShadowPixel + 2;

				this.m_FavoriteIconRect.X = iconX;
				this.m_FavoriteIconRect.Y = iconY;
				this.m_FavoriteIconRect.Width = iconWidth;
				this.m_FavoriteIconRect.Height = iconHeight;

				this.Height = this.m_ThumbImageRect.Top + this.m_ThumbImageRect.Height + this.m_ShadowPixel + 2 + this.m_FavoriteIconRect.Height;
			}
			else
			{
				this.Height = this.m_ThumbImageRect.Top + this.m_ThumbImageRect.Height + this.m_ShadowPixel + 2;
			}

			this.Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
			// The rectangles depend on the control's size, so every resize must run one of the two
			// layouts before the next paint or hit test.
			if (this.m_FixedSize)
			{
				this.SetFixedSize();
			}
			else
			{
				this.SetAutoSize();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			if (e.Button != MouseButtons.Left)
				return;

			// The frame is tested first, so a point inside both the frame and the star counts as
			// the thumbnail. Missing both clears the thumb flag and forwards the press to
			// BackgroundMouseDown.
			if (this.m_FrameRect.Contains(e.Location))
			{
				this.m_IsMouseDownOnThumb = true;
				return;
			}

			if (this.m_FavoriteIconRect.Contains(e.Location))
			{
				this.m_IsMouseDownOnStar = true;
			}
			else
			{
				this.m_IsMouseDownOnThumb = false;
				if (this.BackgroundMouseDown != null)
				{
					this.BackgroundMouseDown(this, e);
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (e.Button != MouseButtons.Left)
				return;
			
			// A drag starts once the pointer leaves the image rectangle with the left button held
			// after a press on the frame. ItemDrag is raised on every such move until mouse up
			// clears the flag.
			if (this.m_IsMouseDownOnThumb && !this.m_ThumbImageRect.Contains(e.Location))
			{
				this.OnThumbDrag(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			
			if (e.Button != MouseButtons.Left)
				return;

			// Only a release whose press hit neither the thumbnail nor the star goes to
			// BackgroundMouseUp.
			if (this.m_IsMouseDownOnThumb)
			{
				this.m_IsMouseDownOnThumb = false;
			}
			else if (this.m_IsMouseDownOnStar)
			{
				this.m_IsMouseDownOnStar = false;
			}
			else
			{
				if (this.BackgroundMouseUp != null)
				{
					this.BackgroundMouseUp(this, e);
				}
			}
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (this.m_IsMouseDownOnThumb)
			{
				this.Focus();
				if (this.ThumbSelect != null)
				{
					this.ThumbSelect(this, null);
				}
			}
			else if (this.m_IsMouseDownOnStar)
			{
				// Going through the property saves the new flag to the bound row. Only the star
				// area is repainted.
				this.FavoriteFlag = !this.FavoriteFlag;
				this.Invalidate(m_FavoriteIconRect);
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			
			// For a double click, the flag comes from the second press, which OnMouseDown has just
			// evaluated.
			if (this.m_IsMouseDownOnThumb)
			{
				if (this.ThumbDoubleClick != null)
				{
					this.ThumbDoubleClick(this, null);
				}
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			// Disposes the cached drag cursor so the next read rebuilds it from the current
			// thumbnail and size.
			this.ThumbCursor = null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Clearing to the parent's background requires a parent at paint time. The frame is
			// drawn after DrawThumb so it covers the image edges, and the star is drawn last.
			e.Graphics.Clear(this.Parent.BackColor);
			
			this.DrawThumb(e.Graphics);
			this.DrawFrame(e.Graphics);
			this.DrawFavoriteIcon(e.Graphics);
		}

		private void OnLoadThumbnail(object sender, EventArgs e)
		{
			// Repaints only the image area once the row reports that its thumbnail has loaded.
			this.Invalidate(this.m_ThumbImageRect);
		}
		
		private void OnThumbDrag(MouseEventArgs e)
		{
			if (this.ItemDrag != null)
			{
				// Only the mouse button is passed on. Handlers use the sender to find the tile
				// being dragged.
				this.ItemDrag(this, new ItemDragEventArgs(e.Button));
			}
		}
	}
}
