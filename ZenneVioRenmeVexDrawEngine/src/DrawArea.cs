/*
 * Runs a photo-editing canvas control: a background photo plus separate draw, frame and overlay
 * layers, all stretched onto a centred work rectangle whose size and zoom factors are recomputed
 * from the photo's aspect ratio whenever the photo, the control size or the orientation changes.
 * Mouse, key and wheel input is forwarded to the ActiveOption. Each edit sits between
 * BeginCustomDraw, which clones the layers named by the option's Layer into a pending snapshot,
 * and EndCustomDraw, which either pushes that snapshot onto a bounded undo list or puts its images
 * back. Undo pops the newest snapshot and clones it back into the live layers. Helpers convert
 * between client, work-area and image-pixel coordinates using the work-area offset and the two
 * zoom ratios, and drag-and-drop, animation playback and the flattened MergeImage build on the
 * same layers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ZenneVio.RenmeVex.Utils;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenneVio.RenmeVex.DrawEngine
{
    public partial class DrawArea : Control
    {
        #region Control
        /// <summary>
        /// EndCustomDraw only trims when the count already exceeds this value, so the list reaches
        /// six snapshots: at five entries nothing is removed before the add, and at six the oldest
        /// is removed first, so the count stays at six.
        /// </summary>
        private const int UNDO_LIMIT = 5;

        /// <summary>
        /// Target path for saving, built by SetFilePath inside the save-photo folder. It is not the
        /// path the photo was loaded from, and the OriginalImage setter resets it to empty.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Source file of the current frame. MergeImage reloads from it because the in-memory frame
        /// is only at work-area size.
        /// </summary>
        private string _framePath;
        /// <summary>
        /// Source file of the current overlay, reloaded by MergeImage for the same reason as the
        /// frame path.
        /// </summary>
        private string _overLayPath;
        private OptionObject _activeOption;
        /// <summary>
        /// On-screen rectangle, in client coordinates, onto which every layer is stretched. It is
        /// exposed as WorkArea and set only by the two fit methods.
        /// </summary>
        private Rectangle _workRectangle;
        /// <summary>
        /// Work rectangle grown by 5 pixels on each side, painted white by DrawFrame as a border.
        /// </summary>
        private Rectangle _whiteRectangle;
        /// <summary>
        /// Last selection in work-area coordinates, taken from the option on a mouse-up inside the
        /// work area. SelectRectangle scales it to image pixels.
        /// </summary>
        private Rectangle _selectRectangle;
        /// <summary>
        /// Full image bounds in pixels, (0, 0, width, height) of the background, used to clip in
        /// GetOrgRectangle and as the target size in MergeImage.
        /// </summary>
        private Rectangle _orgRect;
        /// <summary>
        /// Background photo at full pixel size. The OriginalImage and BackImage properties both
        /// read this field.
        /// </summary>
        private Image _backImage;
        /// <summary>
        /// Transparent layer the options paint on, sized to the background in pixels. When it is
        /// null nothing has been loaded, and OnPaint draws nothing.
        /// </summary>
        private Image _drawImage;
        /// <summary>
        /// Frame bitmap scaled to the work-area size at load time, so its pixel size follows the
        /// screen, not the photo.
        /// </summary>
        private Image _frameImage;
        /// <summary>
        /// Press position in work-area coordinates, the start point for the selection computed on
        /// mouse-up.
        /// </summary>
        private Point _lastPoint;
        /// <summary>
        /// Unsaved-change flag behind CanSave. EndCustomDraw(true) sets it, and Clear and the
        /// OriginalImage setter reset it.
        /// </summary>
        private bool _drawChange;
        /// <summary>
        /// Snapshot taken by BeginCustomDraw and held until EndCustomDraw either pushes it onto the
        /// undo list or restores from it.
        /// </summary>
        private UndoObject _bufferUndoObject;
        /// <summary>
        /// Top-most image painted over everything else, exposed as FontPage.
        /// </summary>
        private Image _topLevelImage;
        private bool _canDropPhoto;
        private bool _canDropProject;
        private bool _canDropFrame;
        private bool _canDropOverLay;
        private bool _fitPhoto;
        /// <summary>
        /// True between a left press that started an edit and the matching release. It gates the
        /// move, leave and up forwarding.
        /// </summary>
        private bool _mousedown;
        private Image _overlayImage;
        /// <summary>
        /// Current animation frame painted by OnPaint while _animating is set.
        /// </summary>
        private Image _animateActiveImage;
        /// <summary>
        /// Animation target in work-area coordinates. OnPaint offsets it to client coordinates, and
        /// the completion handler maps it to image pixels through the scaled Graphics.
        /// </summary>
        private Rectangle _animateRect;
        private bool _animating;
        private AnimateImage _animateImage;
        /// <summary>
        /// Image pixels per work-area pixel on each axis. For example, a 4000-pixel-wide photo
        /// shown 580 pixels wide gives about 6.9. Both are recomputed whenever the work area is
        /// fitted.
        /// </summary>
        private float _zoomX = 1f;
        private float _zoomY = 1f;
        /// <summary>
        /// Undo stack with the newest snapshot at the end. Each entry owns the cloned images in its
        /// surface and disposes them when it is popped, trimmed or cleared.
        /// </summary>
        private List<UndoObject> _undo = new List<UndoObject>(UNDO_LIMIT);
        /// <summary>
        /// Reset to Empty by every EndCustomDraw that passes its visibility check.
        /// </summary>
        private Rectangle _clipRect = Rectangle.Empty;

        /// <summary>
        /// Owner-drawn with double buffering and a full repaint on resize, so the layered OnPaint
        /// composes off-screen and redraws the stretched layers whenever the size changes.
        /// </summary>
        public DrawArea()
        {
            // Creates the timer container and enables AllowDrop, which OnDragEnter checks before
            // accepting any drag.
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
        }
        #endregion

        #region Event override
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!Focused)
                {
                    Focus();
                }
                // Stored in work-area coordinates, relative to the work rectangle's top-left and
                // not yet zoomed, so OnMouseUp can pair it with the release point.
                _lastPoint = TraceDrawAreaPoint(e.Location);
                Rectangle rect = _workRectangle;
                // The work rectangle is grown by the cursor hot-spot offset, so a press whose
                // reported point falls just outside the edge still starts an edit.
                rect.Inflate(Cursor.HotSpot.X, Cursor.HotSpot.Y);
                if (OriginalImage != null && ActiveOption != null && rect.Contains(e.Location))
                {
                    // The snapshot has to be taken before the option's OnMouseDown paints
                    // anything; otherwise Undo would restore a state that already includes the
                    // first mark.
                    BeginCustomDraw();
                    _mousedown = true;
                    ActiveOption.OnMouseDown(this, e);
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            TraceDrawAreaPoint(e.Location);

            // Nothing is forwarded and the cursor falls back to the default until both a photo and
            // an option exist.
            if (OriginalImage != null && ActiveOption != null)
            {
                // While a button is held, a move inside the work area goes to the option's
                // OnMouseMove, and a move outside goes to OnMouseLeave instead, so the option can
                // stop or clamp its stroke.
                if (_workRectangle.Contains(e.Location))
                {
                    if (_mousedown)
                    {
                        ActiveOption.OnMouseMove(this, e);
                    }
                }
                else if (_mousedown)
                {
                    ActiveOption.OnMouseLeave(this, e);
                }
                // Called on every move once a photo and an option exist, whether or not a button
                // is held and whether or not the pointer is inside the work area, so hover
                // feedback works too.
                ActiveOption.OnMousesMoving(this, e);
                if (ActiveOption.Cursor != null)
                {
                    // The cursor is assigned only when it differs, so the control's cursor is not
                    // set again on every mouse move.
                    if (!object.Equals(Cursor, ActiveOption.Cursor))
                    {
                        Cursor = ActiveOption.Cursor;
                    }
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }
            else
            {
                Cursor = Cursors.Default;
            }

            base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Point currentPoint = TraceDrawAreaPoint(e.Location);
            if (e.Button == MouseButtons.Left
                && OriginalImage != null && ActiveOption != null)
            {
                // A release outside the work area keeps the previous selection rectangle.
                if (_workRectangle.Contains(e.Location))
                {
                    _selectRectangle = ActiveOption.GetNormalizedRectangle(_lastPoint, currentPoint);
                }
                // The edit is committed only if this control saw the matching press.
                // EndCustomDraw(true) then pushes the snapshot taken on mouse-down onto the undo
                // list.
                if (_mousedown)
                {
                    ActiveOption.OnMouseUp(this, e);
                    EndCustomDraw(true);
                    _mousedown = false;
                }
            }
            base.OnMouseUp(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // Keys and wheel input are forwarded only once a photo and an option exist, after the
            // base handler has run.
            if (OriginalImage != null && ActiveOption != null)
            {
                ActiveOption.OnKeyPress(this, e);
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (OriginalImage != null && ActiveOption != null)
            {
                ActiveOption.OnMouseWheel(this, e);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no draw layer no photo has been loaded, so the control paints nothing at all,
            // not even its background.
            if (_drawImage == null)
                return;

            // Paint order sets the stacking: backdrop and white border, then the background photo,
            // the overlay, the draw layer, the frame, the running animation frame, and FontPage on
            // top. Every layer is stretched to WorkArea whatever its pixel size.
            DrawFrame(e.Graphics);

            if (_backImage != null)
            {
                e.Graphics.DrawImage(_backImage, WorkArea);
            }
            if (_overlayImage != null)
            {
                e.Graphics.DrawImage(_overlayImage, WorkArea);
            }
            if (_drawImage != null)
            {
                e.Graphics.DrawImage(_drawImage, WorkArea);
            }
            if (_frameImage != null)
            {
                e.Graphics.DrawImage(_frameImage, WorkArea);
            }

            if (_animating && _animateActiveImage != null)
            {
                // The animation rectangle is kept in work-area coordinates and only offset here,
                // not scaled, so it is drawn at its stored size.
                Rectangle clipRect= WorkAreaRect2ClientRect(_animateRect);
                e.Graphics.DrawImage(_animateActiveImage,clipRect);
            }

            if (FontPage != null)
            {
                e.Graphics.DrawImage(FontPage, WorkArea);
            }
            base.OnPaint(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // Refits the work rectangle and zoom ratios so the layers stay centred and in
            // proportion at the new size.
            FitWorkAreaForSameSize();
            base.OnSizeChanged(e);
        }
        #endregion

        #region Operator surface
        /// <summary>
        /// A single undo entry. _type decides which surface subtype Undo and EndCustomDraw cast
        /// _surface to, so the two must match the pairing set in BeginCustomDraw; a mismatch would
        /// raise an InvalidCastException.
        /// </summary>
        internal class UndoObject
        {
            public Layer _type;
            public Surface _surface;
        }
        /// <summary>
        /// Base snapshot type, which owns nothing itself. Subtypes dispose the cloned images they
        /// hold.
        /// </summary>
        internal class Surface : IDisposable
        {
            public virtual void Dispose()
            {
            }
        }
        /// <summary>
        /// Snapshot of a single image layer. Disposing it releases the image and nulls the field,
        /// so a second Dispose does nothing.
        /// </summary>
        internal class ImageSurface : Surface
        {
            #region Members

            public Image _image;
            #endregion

            #region Overrides
            public override void Dispose()
            {
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Distinct subtype, so a background snapshot can be told apart from a draw snapshot by
        /// cast.
        /// </summary>
        internal class BackGroundSurface : ImageSurface
        {

        }

        internal class DrawSurface : ImageSurface
        {

        }

        /// <summary>
        /// Snapshot of the draw, frame and overlay layers together, used for Layer.AllDraw. The
        /// frame and overlay may be null when those layers were absent, while the draw image is
        /// always set by BeginCustomDraw.
        /// </summary>
        internal class AllDrawSurface : Surface
        {
            #region Members

            public Image _drawImage;
            public Image _frameImage;
            public Image _overLayImage;
            #endregion

            #region Overrides
            public override void Dispose()
            {
                if (_drawImage != null)
                {
                    _drawImage.Dispose();
                    _drawImage = null;
                }
                if (_frameImage != null)
                {
                    _frameImage.Dispose();
                    _frameImage = null;
                }
                if (_overLayImage != null)
                {
                    _overLayImage.Dispose();
                    _overLayImage = null;
                }
                base.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// Frame snapshot whose image is null when no frame was loaded. Undo treats that null as
        /// "remove the frame".
        /// </summary>
        internal class FrameSurface : Surface
        {
            #region Members
            public Image _image;
            #endregion

            #region Overrides
            public override void Dispose()
            {
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }
            }
            #endregion
        }
        /// <summary>
        /// Overlay snapshot with the same null-means-absent rule as the frame snapshot.
        /// </summary>
        internal class OverFrameSurface : Surface
        {
            #region Members
            public Image _image;
            #endregion
            #region Overrides
            public override void Dispose()
            {
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }
            }
            #endregion
        }
        /// <summary>
        /// Snapshot of all four layers for Layer.All. The four sub-surfaces are created up front,
        /// so only their images can be null.
        /// </summary>
        internal class WholeSurface : Surface
        {
            #region Members

            public BackGroundSurface _background = new BackGroundSurface();
            public DrawSurface _draw = new DrawSurface();
            public FrameSurface _frame = new FrameSurface();
            public OverFrameSurface _overlay = new OverFrameSurface();
            #endregion

            #region Overrides
            public override void Dispose()
            {
                _background.Dispose();
                _draw.Dispose();
                _frame.Dispose();
                _overlay.Dispose();
            }
            #endregion

        }
        #endregion

        #region Methods
        /// <summary>
        /// Draw a frame to highlight the the work area
        /// </summary>
        /// <param name="g"></param>
        private void DrawFrame(Graphics g)
        {
            // Clears the whole client area to BackColor first, because with AllPaintingInWmPaint
            // set no separate background erase happens.
            using (SolidBrush backBrush = new SolidBrush(BackColor))
            {
                g.FillRectangle(backBrush, ClientRectangle);
            }
            g.FillRectangle(Brushes.White, _whiteRectangle);
        }



        /// <summary>
        /// Undo the last operator.
        /// </summary>
        public void Undo()
        {
            // When the control is hidden it returns before UndoChanged and Refresh, so nothing
            // changes.
            if (!Visible)
            {
                return;
            }
            if (_undo.Count > 0)
            {
                // Only the newest entry is restored. Each case disposes the live image for its
                // layer and installs a clone, because the snapshot itself is disposed right after
                // the switch.
                UndoObject ub = _undo[_undo.Count - 1];
                switch (ub._type)
                {
                    case Layer.Background:
                        if (_backImage != null)
                        {
                            _backImage.Dispose();
                        }
                        // Background and draw snapshots are cloned without null checks, since
                        // BeginCustomDraw always fills them from existing images.
                        _backImage = (Image)((BackGroundSurface)ub._surface)._image.Clone();
                        if (BackGroundChanged != null)
                        {
                            BackGroundChanged.Invoke(this, new EventArgs());
                        }
                        break;
                    case Layer.Draw:
                        if (_drawImage != null)
                        {
                            _drawImage.Dispose();
                        }
                        _drawImage = (Image)((DrawSurface)ub._surface)._image.Clone();
                        break;
                    case Layer.Frame:
                        if (_frameImage != null)
                        {
                            _frameImage.Dispose();
                        }
                        // A null frame in the snapshot means there was no frame before the edit,
                        // so the live frame is removed.
                        if (((FrameSurface)ub._surface)._image != null)
                        {
                            _frameImage = (Image)((FrameSurface)ub._surface)._image.Clone();
                        }
                        else
                        {
                            _frameImage = null;
                        }
                        break;
                    case Layer.OverLay:
                        if (_overlayImage != null)
                        {
                            _overlayImage.Dispose();
                        }
                        if (((OverFrameSurface)ub._surface)._image != null)
                        {
                            _overlayImage = (Image)((OverFrameSurface)ub._surface)._image.Clone();
                        }
                        else
                        {
                            _overlayImage = null;
                        }
                        break;
                    case Layer.AllDraw:
                        if (_frameImage != null)
                        {
                            _frameImage.Dispose();
                        }
                        if (((AllDrawSurface)ub._surface)._frameImage != null)
                        {
                            _frameImage = (Image)((AllDrawSurface)ub._surface)._frameImage.Clone();
                        }
                        else
                        {
                            _frameImage = null;
                        }
                        if (_overlayImage != null)
                        {
                            _overlayImage.Dispose();
                        }
                        if (((AllDrawSurface)ub._surface)._overLayImage != null)
                        {
                            _overlayImage = (Image)((AllDrawSurface)ub._surface)._overLayImage.Clone();
                        }
                        else
                        {
                            _overlayImage = null;
                        }
                        if (_drawImage != null)
                        {
                            _drawImage.Dispose();
                        }
                        _drawImage = (Image)((AllDrawSurface)ub._surface)._drawImage.Clone();
                        break;
                    case Layer.All:
                        if (_backImage != null)
                        {
                            _backImage.Dispose();
                        }
                        if (_drawImage != null)
                        {
                            _drawImage.Dispose();
                        }
                        if (_frameImage != null)
                        {
                            _frameImage.Dispose();
                        }
                        if (_overlayImage != null)
                        {
                            _overlayImage.Dispose();
                        }
                        // A whole-canvas snapshot may have other dimensions than the live layers,
                        // for example before a 90-degree rotation, so the work area is refitted
                        // after the images are restored.
                        _backImage = (Image)((WholeSurface)ub._surface)._background._image.Clone();
                        _drawImage = (Image)((WholeSurface)ub._surface)._draw._image.Clone();
                        if (((WholeSurface)ub._surface)._frame._image != null)
                        {
                            _frameImage = (Image)((WholeSurface)ub._surface)._frame._image.Clone();
                        }
                        else
                        {
                            _frameImage = null;
                        }
                        if (((WholeSurface)ub._surface)._overlay._image != null)
                        {
                            _overlayImage = (Image)((WholeSurface)ub._surface)._overlay._image.Clone();
                        }
                        else
                        {
                            _overlayImage = null;
                        }
                        FitWorkAreaForSameSize();
                        break;
                    default:
                        break;
                }
                // The entry is removed only after the restore, so if a clone throws, the snapshot
                // stays on the stack.
                ub._surface.Dispose();
                _undo.RemoveAt(_undo.Count - 1);
            }
            // Raised even when the stack was empty, so listeners can refresh their undo state
            // either way.
            if (UndoChanged != null)
            {
                UndoChanged.Invoke(this, new EventArgs());
            }
            Refresh();
        }
        /// <summary>
        /// Before you draw, must be called this function.
        /// </summary>
        public void BeginCustomDraw()
        {
            if (!Visible)
            {
                return;
            }
            if (ActiveOption != null)
            {
                // Only the layers named by the option's Layer are cloned, which keeps each
                // snapshot as small as that kind of edit allows. The snapshot stays pending until
                // EndCustomDraw.
                _bufferUndoObject = new UndoObject();
                _bufferUndoObject._type = ActiveOption.Layer;
                switch (ActiveOption.Layer)
                {
                    case Layer.Draw:
                        DrawSurface draw = new DrawSurface();
                        // Draw, background, all-draw and whole-canvas snapshots clone their images
                        // without null checks, so a photo must already be loaded.
                        draw._image = (Image)_drawImage.Clone();
                        _bufferUndoObject._surface = draw;
                        break;
                    case Layer.Background:
                        BackGroundSurface back = new BackGroundSurface();
                        back._image = (Image)_backImage.Clone();
                        _bufferUndoObject._surface = back;
                        break;
                    case Layer.Frame:
                        FrameSurface _frameSurface = new FrameSurface();
                        // A missing frame or overlay is recorded as a null image, which Undo later
                        // turns back into "no frame" or "no overlay".
                        if (_frameImage != null)
                        {
                            _frameSurface._image = (Image)_frameImage.Clone();
                        }
                        _bufferUndoObject._surface = _frameSurface;
                        break;
                    case Layer.OverLay:
                        OverFrameSurface _overLaySurface = new OverFrameSurface();
                        if (_overlayImage != null)
                        {
                            _overLaySurface._image = (Image)_overlayImage.Clone();
                        }
                        _bufferUndoObject._surface = _overLaySurface;
                        break;
                    case Layer.AllDraw:
                        AllDrawSurface draws = new AllDrawSurface();
                        if (_frameImage != null)
                            draws._frameImage = (Image)_frameImage.Clone();
                        if (_overlayImage != null)
                            draws._overLayImage = (Image)_overlayImage.Clone();
                        draws._drawImage = (Image)_drawImage.Clone();
                        _bufferUndoObject._surface = draws;
                        break;
                    case Layer.All:
                        WholeSurface whole = new WholeSurface();
                        whole._background._image = (Image)_backImage.Clone();
                        whole._draw._image = (Image)_drawImage.Clone();
                        if (_frameImage != null)
                        {
                            whole._frame._image = (Image)_frameImage.Clone();
                        }
                        if (_overlayImage != null)
                        {
                            whole._overlay._image = (Image)_overlayImage.Clone();
                        }
                        _bufferUndoObject._surface = whole;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// After you draw, must be called this function.
        /// </summary>
        /// <param name="bDraw">Whether to draw.</param>
        public void EndCustomDraw(bool bDraw)
        {
            if (!Visible)
            {

                return;
            }
            if (bDraw)
            {
                // Committing marks the canvas as changed for CanSave, then moves the pending
                // snapshot onto the undo stack, trimming the oldest entry as described at
                // UNDO_LIMIT.
                _drawChange = true;
                if (DrawChanged != null)
                {
                    DrawChanged.Invoke(this, new EventArgs());
                }
                if (_bufferUndoObject != null)
                {
                    if (_undo.Count > UNDO_LIMIT)
                    {
                        UndoObject firstUndoObject = _undo[0];
                        firstUndoObject._surface.Dispose();
                        _undo.RemoveAt(0);
                    }

                    _undo.Add(_bufferUndoObject);
                    if (UndoChanged != null)
                    {
                        UndoChanged.Invoke(this, new EventArgs());
                    }
                }
            }
            else
            {
                // Cancelling puts the snapshot's own images back without cloning, so ownership
                // passes to the live layers and the pending snapshot is dropped.
                if (_bufferUndoObject != null)
                {
                    switch (_bufferUndoObject._type)
                    {
                        case Layer.Background:
                            _backImage = ((BackGroundSurface)_bufferUndoObject._surface)._image;
                            if (BackGroundChanged != null)
                            {
                                BackGroundChanged.Invoke(this, new EventArgs());
                            }
                            break;
                        case Layer.Draw:
                            _drawImage = ((DrawSurface)_bufferUndoObject._surface)._image;
                            break;
                        case Layer.Frame:
                            _frameImage = ((FrameSurface)_bufferUndoObject._surface)._image;
                            break;
                        case Layer.OverLay:
                            _overlayImage = ((OverFrameSurface)_bufferUndoObject._surface)._image;
                            break;
                        case Layer.AllDraw:
                            _drawImage = ((AllDrawSurface)_bufferUndoObject._surface)._drawImage;
                            _frameImage = ((AllDrawSurface)_bufferUndoObject._surface)._frameImage;
                            _overlayImage = ((AllDrawSurface)_bufferUndoObject._surface)._overLayImage;
                            break;
                        case Layer.All:
                            _backImage = ((WholeSurface)_bufferUndoObject._surface)._background._image;
                            _drawImage = ((WholeSurface)_bufferUndoObject._surface)._draw._image;
                            _frameImage = ((WholeSurface)_bufferUndoObject._surface)._frame._image;
                            _overlayImage = ((WholeSurface)_bufferUndoObject._surface)._overlay._image;
                            break;
                        default:
                            break;
                    }
                }
                _bufferUndoObject = null;
            }
            // Both paths end by resetting the clip rectangle and repainting at once.
            ClipRectangle = Rectangle.Empty;
            Refresh();
        }
        /// <summary>
        /// Trace the control point to the DrawArea point.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Point TraceDrawAreaPoint(Point p)
        {
            // Subtracts the work rectangle's offset without any zoom. For example, with the work
            // area at (10, 20), client point (15, 30) becomes (5, 10).
            Point drawAreaPoint = new Point(p.X - WorkArea.X, p.Y - WorkArea.Y);
            return drawAreaPoint;
        }
        /// <summary>
        /// Trace the DrawArea point to the control point.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Point TraceClientPoint(Point p)
        {
            // Inverse of TraceDrawAreaPoint: it adds the work-area offset back, with no zoom.
            Point clientPoint = new Point(p.X + WorkArea.X, p.Y + WorkArea.Y);
            return clientPoint;
        }
        /// <summary>
        /// Clear all operator
        /// </summary>
        private void Clear()
        {
            // Disposes every layer and every undo snapshot and resets the change flag. FontPage,
            // the animation and the stored paths are left as they are.
            if (_backImage != null)
            {
                _backImage.Dispose();
                _backImage = null;
            }
            if (_drawImage != null)
            {
                _drawImage.Dispose();
                _drawImage = null;
            }
            if (_frameImage != null)
            {
                _frameImage.Dispose();
                _frameImage = null;
            }
            if (_overlayImage != null)
            {
                _overlayImage.Dispose();
                _overlayImage = null;
            }
            for (int i = 0; i < _undo.Count; i++)
            {
                UndoObject ub = _undo[i];
                // Null entries are skipped; each non-null entry's surface is disposed before the
                // list is emptied.
                if (ub != null)
                {
                    ub._surface.Dispose();
                }
            }
            _undo.Clear();
            _drawChange = false;
            // Both events are raised so listeners see the cleared save and undo state.
            if (DrawChanged != null)
            {
                DrawChanged.Invoke(this, new EventArgs());
            }
            if (UndoChanged != null)
            {
                UndoChanged.Invoke(this, new EventArgs());
            }
        }
        /// <summary>
        /// Clear all the Draw image instead
        /// </summary>
        public void EraseDraw()
        {
            if (!Visible)
            {
                return;
            }
            // The caller's option is swapped out for an AllDrawOption during the erase and
            // restored at the end. The snapshot BeginCustomDraw takes follows that option's Layer.
            OptionObject activeOption = ActiveOption;
            ActiveOption = new AllDrawOption();
            BeginCustomDraw();
            _drawImage.Dispose();
            // The draw layer is replaced with a blank bitmap at the photo's pixel size, so a photo
            // must be loaded. The background is left untouched.
            _drawImage = new Bitmap(OriginalImage.Width, OriginalImage.Height);

            if (_frameImage != null)
            {
                _frameImage.Dispose();
                _frameImage = null;
            }
            if (_overlayImage != null)
            {
                _overlayImage.Dispose();
                _overlayImage = null;
            }
            // Committed as one undo entry, so a single Undo brings back what the snapshot covered.
            EndCustomDraw(true);
            ActiveOption = activeOption;
        }
        /// <summary>
        /// Rotate the images and frame of the control.
        /// </summary>
        /// <param name="rotateFlipType">The rotation or flip to apply.</param>
        public void RotateByAngle(RotateFlipType rotateFlipType)
        {
            // The active option is replaced with a WholeOption and is not restored afterwards. The
            // snapshot BeginCustomDraw takes follows that option's Layer.
            ActiveOption = new WholeOption();
            BeginCustomDraw();
            if (_backImage != null)
            {
                // Each layer is rotated on a clone that replaces the live image; the snapshot
                // keeps its own unrotated copies for Undo.
                Image rotateBack = (Image)_backImage.Clone();
                rotateBack.RotateFlip(rotateFlipType);
                _backImage.Dispose();
                _backImage = rotateBack;
            }
            if (_drawImage != null)
            {
                Image drawImage = (Image)_drawImage.Clone();
                drawImage.RotateFlip(rotateFlipType);
                _drawImage.Dispose();
                _drawImage = drawImage;
            }
            if (_frameImage != null)
            {
                Image frameImage = (Image)_frameImage.Clone();
                frameImage.RotateFlip(rotateFlipType);
                _frameImage.Dispose();
                _frameImage = frameImage;
            }
            if (_overlayImage != null)
            {
                Image overlayImage = (Image)_overlayImage.Clone();
                overlayImage.RotateFlip(rotateFlipType);
                _overlayImage.Dispose();
                _overlayImage = overlayImage;
            }
            // A 90- or 270-degree turn swaps width and height, so the work rectangle and zoom
            // ratios must be refitted before EndCustomDraw repaints.
            FitWorkAreaForSameSize();
            EndCustomDraw(true);
        }
        /// <summary>
        /// Convert the control rectangle to the point in image.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle GetOrgRectangle(Rectangle rect)
        {
            // Scales work-area coordinates to image pixels, truncating toward zero, then clips to
            // the image bounds. For example, with both zooms at 2 on a 400×400 photo, (10, 10,
            // 300, 300) becomes (20, 20, 600, 600) and is clipped to (20, 20, 380, 380). With no
            // overlap the result is an empty rectangle.
            Rectangle orgRect = new Rectangle(
                (int)(rect.X * _zoomX),
                (int)(rect.Y * _zoomY),
                (int)(rect.Width * _zoomX),
                (int)(rect.Height * _zoomY));
            orgRect.Intersect(_orgRect);
            return orgRect;
        }
        /// <summary>
        /// Convert the control rectangle to the rectangle  in image keeping the size .
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle GetOrgSizeRectangle(Rectangle rect)
        {
            // Same scaling as GetOrgRectangle but without clipping, so the result may reach past
            // the image edges.
            Rectangle orgRect = new Rectangle(
                (int)(rect.X * _zoomX),
                (int)(rect.Y * _zoomY),
                (int)(rect.Width * _zoomX),
                (int)(rect.Height * _zoomY));
            return orgRect;
        }
        /// <summary>
        /// Convert the control rectangle to the rectangle  in image keeping the size .
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle GetSizeRectangle(Rectangle rect)
        {
            // Identical in computation to GetOrgSizeRectangle: it scales by the zoom ratios,
            // truncates and does not clip.
            Rectangle orgRect = new Rectangle(
                (int)(rect.X * _zoomX),
                (int)(rect.Y * _zoomY),
                (int)(rect.Width * _zoomX),
                (int)(rect.Height * _zoomY));
            return orgRect;
        }
        /// <summary>
        /// Convert the workarea rectangle to the Client rectangle.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle WorkAreaRect2ClientRect(Rectangle rect)
        {
            // Offsets only, with no scaling and no clipping, so the result can lie partly outside
            // the work area.
            Rectangle newRect = new Rectangle(
                rect.X + WorkArea.X,
                rect.Y + WorkArea.Y,
                rect.Width, rect.Height);
            return newRect;
        }

        /// <summary>
        /// Convert the workarea rectangle to the draw area rectangle.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle WorkAreaRect2DrawRect(Rectangle rect)
        {
            // Offsets and then clips to the work area. A rectangle lying wholly outside gives an
            // empty result.
            Rectangle newRect = new Rectangle(
                rect.X + WorkArea.X,
                rect.Y + WorkArea.Y,
                rect.Width, rect.Height);
            newRect.Intersect(WorkArea);
            return newRect;
        }

        /// <summary>
        /// Convert the workarea rectangle to the Client rectangle.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public RectangleF WorkAreaRect2ClientRectF(RectangleF rect)
        {

            RectangleF newRect = new RectangleF(
                rect.X + WorkArea.X,
                rect.Y + WorkArea.Y,
                rect.Width, rect.Height);
            // The float version of the offset-then-clip conversion. The integer WorkArea is
            // widened to a RectangleF for the intersection.
            newRect.Intersect(new RectangleF(WorkArea.X, WorkArea.Y,
                WorkArea.Width, WorkArea.Height));
            return newRect;
        }
        /// <summary>
        /// Convert the workarea points to the client points
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        public PointF[] WorkAreaPts2ClientPts(PointF[] pts)
        {
            // Each point is offset into client coordinates and clamped onto the work rectangle,
            // with the edges included. For example, with a work area of (10, 10, 100, 100), the
            // point (-5, 50) becomes (10, 60).
            PointF[] newpts = new PointF[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                float newx = pts[i].X + WorkArea.X;
                float newy = pts[i].Y + WorkArea.Y;

                if (newx < WorkArea.X)
                    newx = WorkArea.X;
                if (newx > WorkArea.X + WorkArea.Width)
                    newx = WorkArea.X + WorkArea.Width;

                if (newy < WorkArea.Y)
                    newy = WorkArea.Y;
                if (newy > WorkArea.Y + WorkArea.Height)
                    newy = WorkArea.Y + WorkArea.Height;

                newpts[i].X = newx;
                newpts[i].Y = newy;

            }
            return newpts;

        }

        /// <summary>
        /// Convert the workarea rectangle to the  self rectangle.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle WorkAreaRect2SelfRect(Rectangle rect)
        {
            // Returns the part of rect that lies inside the work area, relative to rect's own
            // origin, with negative offsets clamped to 0. For example, rect (50, 50, 100, 100)
            // against a work area of (60, 40, 200, 200) intersects as (60, 50, 90, 100) and yields
            // (10, 0, 90, 100).
            Rectangle newRect = Rectangle.Intersect(rect, WorkArea);
            newRect.X -= rect.X;
            newRect.Y -= rect.Y;
            if (newRect.X < 0)
            {
                newRect.X = 0;
            }
            if (newRect.Y < 0)
            {
                newRect.Y = 0;
            }
            return newRect;
        }
        private void SetFramePath(string framepath)
        {
            // A missing or empty path is reported through Trace.Warning, and the current frame is
            // kept.
            if (string.IsNullOrEmpty(framepath) || !File.Exists(framepath))
            {
                Trace.Warning("File path  does not exits {0}", framepath);
                return;
            }
            using (WaitCursorChanger waitCursor = new WaitCursorChanger(this))
            {
                _framePath = framepath;
                // The file is loaded, resampled to the current work-area size in screen pixels
                // rather than photo pixels, and the temporary bitmap is then released. The stored
                // path lets MergeImage reload it at full size.
                Bitmap tempFrame = (Bitmap)Bitmap.FromFile(_framePath);
                Rectangle rect = WorkAreaRect2SelfRect(WorkArea);
                if (_frameImage != null)
                {
                    _frameImage.Dispose();
                }
                _frameImage = new Bitmap(tempFrame, WorkArea.Width, WorkArea.Height);
                tempFrame.Dispose();
            }
        }
        private void SetOverFramePath(string framePath)
        {
            // Same rule as for the frame: a bad path is reported and the current overlay is kept.
            if (string.IsNullOrEmpty(framePath) || !File.Exists(framePath))
            {
                Trace.Warning("File path  does not exits {0}", framePath);
                return;
            }
            using (WaitCursorChanger waitCursor = new WaitCursorChanger(this))
            {
                _overLayPath = framePath;
                Bitmap tempFrame = (Bitmap)Bitmap.FromFile(_overLayPath);
                Rectangle rect = WorkAreaRect2SelfRect(WorkArea);
                if (_overlayImage != null)
                {
                    _overlayImage.Dispose();
                }
                // Like the frame, the overlay bitmap is sized to the work area at load time and
                // stretched again by OnPaint.
                _overlayImage = new Bitmap(tempFrame, WorkArea.Width, WorkArea.Height);
                tempFrame.Dispose();
            }
        }
        private void SetFilePath(string fullpath)
        {
            // A missing or empty path is reported through Trace.Warning, and the current photo and
            // save path are kept.
            if (string.IsNullOrEmpty(fullpath) || !File.Exists(fullpath))
            {
                Trace.Warning("File path  does not exits {0}", fullpath);
                return;
            }
            using (WaitCursorChanger waitCursor = new WaitCursorChanger(this))
            {
                Trace.Information("Open photo to edit {0} ", fullpath);

                string tempPath = fullpath;
                // Keeps the file name together with its leading backslash, so the path must
                // contain a backslash and a dot; otherwise Substring or Insert throws an
                // ArgumentOutOfRangeException.
                int pos = tempPath.LastIndexOf("\\");
                tempPath = tempPath.Substring(pos);
                int stridx = tempPath.LastIndexOf(".");
                int i = 1;
                string saveFilePtah = string.Empty;
                // Tries numbered suffixes before the extension until a free name is found in the
                // save folder. For example, "\cat.jpg" becomes "\cat_1.jpg", then "\cat_2.jpg" if
                // that exists.
                while (true)
                {
                    string suffer = string.Format("_{0}", i++);
                    string newPath = tempPath.Insert(stridx, suffer);
                    saveFilePtah = string.Format("{0}{1}", Folder.GetSavePhotoFolder(), newPath);
                    if (!File.Exists(saveFilePtah))
                    {
                        break;
                    }
                }
                Image tempImage = BitmapHelper.AutoResize7MP(fullpath);
                // When BitmapHelper.AutoResize7MP returns null, the previous photo and save path
                // stay in place.
                if (tempImage != null)
                {
                    // The setter copies the image into its own bitmap, so the temporary can be
                    // disposed straight away. The setter also blanks _filePath, which is why the
                    // save path is assigned after it.
                    OriginalImage = tempImage;
                    tempImage.Dispose();
                    _filePath = saveFilePtah;
                }
                Trace.Information("Editing orginal photo {0} and would save to {1}", fullpath, saveFilePtah);
            }
        }


        /// <summary>
        /// Draw the animeted 
        /// </summary>
        /// <param name="animates"></param>
        /// <param name="durations"></param>
        /// <param name="rect"></param>
        public void DrawAnimate(Bitmap[] animates, int[] durations, Rectangle rect)
        {
            // Any running animation is stopped before the new one starts, so only one plays at a
            // time.
            if (_animating && _animateImage != null)
            {
                _animateImage.Stop();
                _animating = false;
                _animateActiveImage = null;
            }

            _animateImage = new AnimateImage(animates, durations);
            _animateImage.OnFrameChanged += new EventHandler(_animateImage_OnFrameChanged);
            _animateImage.OnCompleted += new EventHandler(_animateImage_OnCompleted);
            _animateImage.Start();

            _animateRect = rect;
            // The first frame is shown at once, before the first frame-change callback, so the
            // array must hold at least one bitmap. The rectangle is in work-area coordinates.
            _animateActiveImage = animates[0];
            _animating= true;
        }
        /// <summary>
        /// When playback ends, the overlay stops being painted and the final frame is drawn
        /// permanently into the draw layer. This drawing is not recorded on the undo stack.
        /// </summary>
        void _animateImage_OnCompleted(object sender, EventArgs e)
        {
            _animating = false;
            // The Graphics property scales by the zoom ratios, so the work-area rectangle lands on
            // the matching image pixels. For example, at zoom 2, (10, 10, 50, 50) covers (20, 20,
            // 100, 100) of the draw layer.
            using (Graphics g = Graphics)
            {
                g.DrawImage(_animateImage.ActiveImage, _animateRect);
            }
            this.Invalidate();
        }
        void _animateImage_OnFrameChanged(object sender, EventArgs e)
        {
           // Each frame change only swaps the image reference and invalidates, leaving the actual
           // drawing to OnPaint.
           _animateActiveImage = _animateImage.ActiveImage;
           this.Invalidate();
        
        }

        private void FitWorkAreaForSameSize()
        {
            // Does nothing until a photo is loaded; FitWorkArea depends on this guard too.
            if (_backImage == null)
            {
                return;
            }
            if (WorkAreaFitPhoto)
            {
                FitWorkArea();
                return;
            }
            // Fits the photo's aspect ratio into a square of min(Width, Height) − 20 and centres
            // it. For example, a 4000×3000 photo in an 800×600 control gives size 580, a 580×435
            // work area at (110, 82), and _zoomX of about 6.9.
            float rate = (float)_backImage.Width / _backImage.Height;
            int size = Math.Min(Width - 20, Height - 20);
            int height = 0;
            int width = 0;
            int left = 0;
            int top = 0;
            if (rate > 1)
            {
                width = size;
                height = (int)(width / rate);
            }
            else
            {
                height = size;
                width = (int)(height * rate);
            }
            left = (Width - width) / 2;
            top = (Height - height) / 2;
            _workRectangle = new Rectangle(left, top, width, height);
            // The white border is the work rectangle grown by 5 pixels on each side, matching the
            // margin DrawFrame paints.
            _whiteRectangle = new Rectangle(
                _workRectangle.Location.X - 5,
                _workRectangle.Location.Y - 5,
                _workRectangle.Width + 10,
                _workRectangle.Height + 10);
            _zoomX = (float)_backImage.Width / WorkArea.Width;
            _zoomY = (float)_backImage.Height / WorkArea.Height;
            _orgRect = new Rectangle(0, 0, _backImage.Width, _backImage.Height);
        }

        /// <summary>
        /// Fills the control minus a 5-pixel margin on each side while keeping the photo's aspect
        /// ratio. For example, a 4000×3000 photo in an 800×600 control fails the strict Height test
        /// (600 is not above 800 × 0.75), so height is 590, width 786, and the area sits at (7, 5).
        /// </summary>
        private void FitWorkArea()
        {
            int width = 0;
            int height = 0;
            int imagew = Width;
            int imageh = Height;
            if (_backImage != null)
            {
                imageh = _backImage.Height;//numofy
                imagew = _backImage.Width;//numofx
            }


            // The aspect comparisons below use the full control size, while the resulting
            // dimensions use these margin-reduced sizes.
            int destw = Width - 10;
            int desth = Height - 10;

            if (imagew > imageh)
            {
                if (Width > Height)
                {
                    if (Height > Width * ((float)imageh / imagew))
                    {
                        width = destw;
                        height = (int)(destw * ((float)imageh / imagew));
                    }
                    else
                    {
                        height = desth;
                        width = (int)(height * ((float)imagew / imageh));
                    }
                }
                else
                {
                    width = destw;
                    height = (int)(destw * ((float)imageh / imagew));
                }
            }
            else
            {
                if (Width > Height)
                {
                    height = desth;
                    width = (int)(height * ((float)imagew / imageh));
                }
                else
                {
                    if (Height > Width * ((float)imageh / imagew))
                    {
                        width = destw;
                        height = (int)(width * ((float)imageh / imagew));
                    }
                    else
                    {
                        height = desth;
                        width = (int)(height * ((float)imagew / imageh));
                    }
                }
            }

            int left = (Width - width) / 2;
            int top = (Height - height) / 2;
            _workRectangle = new Rectangle(left, top, width, height);
            _whiteRectangle = new Rectangle(
                _workRectangle.Location.X - 5,
                _workRectangle.Location.Y - 5,
                _workRectangle.Width + 10,
                _workRectangle.Height + 10);
            // This method is reached only through FitWorkAreaForSameSize, which has already
            // checked the background, so the background is present here.
            _zoomX = (float)_backImage.Width / WorkArea.Width;
            _zoomY = (float)_backImage.Height / WorkArea.Height;
            _orgRect = new Rectangle(0, 0, _backImage.Width, _backImage.Height);
        }



        #endregion

        #region OnDragDrop
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // Drops are refused outright when AllowDrop is false.
            if (!AllowDrop)
            {
                return;
            }
            // Offers a move for a photo, overlay or project, and for a frame only when a photo is
            // loaded. The CanDrop flags are not consulted here, only in OnDragDrop.
            if ((drgevent.Data.GetDataPresent(typeof(DragDropFrame))
                && OriginalImage != null)
                || drgevent.Data.GetDataPresent(typeof(DragDropPhoto))
                || drgevent.Data.GetDataPresent(typeof(DragDropOverFrame))
                || drgevent.Data.GetDataPresent(typeof(DragDropProject)))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // A single drop can carry several payloads. They are handled in order photo, frame,
            // overlay, project, each gated by its CanDrop flag.
            if (CanDropPhoto && drgevent.Data.GetDataPresent(typeof(DragDropPhoto)))
            {
                DragDropPhoto drgDrop = drgevent.Data.GetData(typeof(DragDropPhoto)) as DragDropPhoto;
                // Assigning FilePath loads the photo through SetFilePath, which resets all layers
                // and the undo stack.
                FilePath = drgDrop.FilePath;
            }

            if (CanDropFrame && drgevent.Data.GetDataPresent(typeof(DragDropFrame)))
            {

                DragDropFrame drgDrop = drgevent.Data.GetData(typeof(DragDropFrame)) as DragDropFrame;
                SfxSound.Play("SFX008");
                // The frame load is bracketed by BeginCustomDraw and EndCustomDraw(true), so a
                // dropped frame becomes one undo entry. The active option is left null afterwards.
                ActiveOption = new FrameOption();
                BeginCustomDraw();
                FramePath = drgDrop.FilePath;
                EndCustomDraw(true);
                ActiveOption = null;

            }

            if (CanDropOverLay && drgevent.Data.GetDataPresent(typeof(DragDropOverFrame)))
            {
                DragDropOverFrame drgDrop = drgevent.Data.GetData(typeof(DragDropOverFrame)) as DragDropOverFrame;
                SfxSound.Play("SFX008");
                // The overlay is handled like the frame: loaded inside an undo bracket and
                // followed by a null active option.
                ActiveOption = new OverLayFrameOption();
                BeginCustomDraw();
                OverLayFramePath = drgDrop.FilePath;
                EndCustomDraw(true);
                ActiveOption = null;
            }

            // A project is only reported through ProjectDrop with its path. Loading it is left to
            // the handler.
            if (CanDropProject && drgevent.Data.GetDataPresent(typeof(DragDropProject)))
            {
                DragDropProject drgDrop = drgevent.Data.GetData(typeof(DragDropProject)) as DragDropProject;
                if (ProjectDrop != null)
                {
                    ProjectDrop.Invoke(this, new ProjectEventArgs(drgDrop.FilePath));
                }
            }
        }
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
        }
        #endregion

        #region Get or Set
        /// <summary>
        /// Reading returns the generated save path, not the path that was assigned.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { SetFilePath(value); }
        }

        public string FramePath
        {
            get { return _framePath; }
            set { SetFramePath(value); }
        }
        public string OverLayFramePath
        {
            get { return _overLayPath; }
            set { SetOverFramePath(value); }
        }
        public OptionObject ActiveOption
        {
            get { return _activeOption; }
            // Links the option back to this control so its handlers can reach the canvas. Null is
            // allowed and turns off input forwarding.
            set
            {
                _activeOption = value;
                if (_activeOption != null)
                {
                    _activeOption.DrawArea = this;
                }
            }
        }
        public Image OriginalImage
        {
            get { return _backImage; }
            set
            {
                if (value != null)
                {
                    // OriginalImageChanged is raised before anything is discarded, and only when a
                    // photo is being replaced after unsaved edits.
                    if (_backImage != null && _drawChange)
                    {
                        if (OriginalImageChanged != null)
                        {
                            OriginalImageChanged.Invoke(this, new EventArgs());
                        }
                    }
                    // Clear disposes the old layers and undo stack and raises DrawChanged and
                    // UndoChanged.
                    Clear();
                    // The caller's image is copied, so the caller keeps ownership of value. The
                    // draw layer starts blank at the same pixel size.
                    _backImage = new Bitmap(value);
                    _drawImage = new Bitmap(_backImage.Width, _backImage.Height);

                    FitWorkAreaForSameSize();
                    // Loading a photo makes the control visible; Undo, BeginCustomDraw and
                    // EndCustomDraw all do nothing while it is hidden.
                    Visible = true;
                    _drawChange = false;
                    // The save path is blanked; SetFilePath sets it again after this setter
                    // returns.
                    _filePath = string.Empty;
                    _orgRect = new Rectangle(0, 0, _backImage.Width, _backImage.Height);
                    if (ImageFileExisted != null)
                    {
                        ImageFileExisted.Invoke(this, new EventArgs());
                    }
                }
                else
                {
                    // Assigning null clears every layer and the undo stack without raising
                    // OriginalImageChanged.
                    Clear();
                }
                Refresh();
            }
        }

        public Image BackImage
        {
            get { return _backImage; }
            set
            {
                // Assigns only while the control is visible, and neither disposes the old image
                // nor refits the work area.
                if (Visible)
                {
                    _backImage = value;
                }
            }
        }

        public Image DrawImage
        {
            get { return _drawImage; }
        }

        public Image FrameImage
        {
            get { return _frameImage; }
        }
        public Image OverLayFrameImage
        {
            get { return _overlayImage; }
        }
        public Image FontPage
        {
            get { return _topLevelImage; }
            // Keeps its own copy of the assigned image and disposes the previous copy; null
            // removes the top layer.
            set
            {
                if (value == null)
                {
                    if (_topLevelImage != null)
                    {
                        _topLevelImage.Dispose();
                    }
                    _topLevelImage = null;
                    return;
                }
                if (_topLevelImage != null)
                {
                    _topLevelImage.Dispose();
                }
                // Copying lets the caller dispose its image right after assigning.
                _topLevelImage = new Bitmap(value);
            }
        }
        public Image MergeImage
        {
            // Flattens all layers into a new bitmap at the photo's pixel size, which the caller
            // then owns. It returns null when no photo is loaded.
            get
            {
                if (OriginalImage != null)
                {
                    Bitmap bit = new Bitmap(OriginalImage);
                    Graphics g = Graphics.FromImage(bit);
                    if (BackImage != null)
                    {
                        // BackImage and OriginalImage read the same field, so the photo is drawn
                        // again over the copy it was built from.
                        g.DrawImage(BackImage, 0, 0);
                    }
                    if (_overlayImage != null)
                    {
                        // The overlay and frame are reloaded from their files and stretched to the
                        // full image bounds, because the in-memory copies were scaled to the
                        // smaller work-area size. Their files must therefore still exist.
                        Image overlayImage = Image.FromFile(OverLayFramePath);
                        g.DrawImage(overlayImage, _orgRect);
                        overlayImage.Dispose();
                    }
                    if (DrawImage != null)
                    {
                        g.DrawImage(DrawImage, 0, 0);
                    }
                    if (FrameImage != null)
                    {
                        Image frame = Image.FromFile(FramePath);
                        g.DrawImage(frame, _orgRect);
                        frame.Dispose();
                    }
                    if (FontPage != null)
                    {
                        // FontPage is drawn at its own pixel size from the top-left, unlike
                        // OnPaint, which stretches it to the work area.
                        g.DrawImage(FontPage, 0, 0);
                    }
                    g.Dispose();

                    return bit;
                }
                return null;
            }
        }

        public Rectangle WorkArea
        {
            get { return _workRectangle; }
        }

        public Graphics Graphics
        {
            get
            {
                // Returns a new Graphics on the draw layer, which the caller must dispose. The
                // scale transform maps work-area coordinates to image pixels, so options can draw
                // in the same units as the mouse points.
                Graphics _drawAreaGraphics = Graphics.FromImage(_drawImage);
                Matrix m = new Matrix();
                m.Scale(_zoomX, _zoomY, MatrixOrder.Append);
                _drawAreaGraphics.Transform = m;
                return _drawAreaGraphics;
            }
        }

        public Graphics WorkAreaGraphics
        {
            get
            {
                // Draws straight onto the control surface. The caller must dispose it, and
                // anything drawn this way is lost on the next repaint.
                return CreateGraphics();
            }
        }
        public bool CanSave
        {
            // Backed by the unsaved-change flag, which EndCustomDraw(true) sets and a new photo or
            // Clear resets.
            get { return _drawChange; }
            set { _drawChange = value; }
        }

        public bool CanUndo
        {
            get { return (_undo.Count > 0); }
        }
        public Rectangle SelectRectangle
        {
            get
            {
                // Scales the last selection from work-area units to image pixels by truncation,
                // without clipping it to the image.
                Rectangle _selectDrawRectangle = new Rectangle(
                    (int)(_selectRectangle.X * _zoomX),
                    (int)(_selectRectangle.Y * _zoomY),
                    (int)(_selectRectangle.Width * _zoomX),
                    (int)(_selectRectangle.Height * _zoomY));
                return _selectDrawRectangle;
            }
        }


        public Rectangle ClipRectangle
        {
            get { return _clipRect; }
            set { _clipRect = value; }
        }

        public bool CanDropPhoto
        {
            // The four CanDrop flags gate only OnDragDrop. OnDragEnter still offers the drop
            // effect when a flag is off.
            get { return _canDropPhoto; }
            set { _canDropPhoto = value; }
        }
        public bool CanDropProject
        {
            get { return _canDropProject; }
            set { _canDropProject = value; }
        }
        public bool CanDropFrame
        {
            get { return _canDropFrame; }
            set { _canDropFrame = value; }
        }
        public bool CanDropOverLay
        {
            get { return _canDropOverLay; }
            set { _canDropOverLay = value; }
        }
        public bool WorkAreaFitPhoto
        {
            // Chooses between FitWorkArea (fill the control) and the square-based fit. It takes
            // effect at the next refit: on a resize, a new photo, a rotation or an undo of a
            // whole-canvas snapshot.
            get { return _fitPhoto; }
            set { _fitPhoto = value; }
        }
        #endregion 
        
        #region Events
        /// <summary>
        /// Raised when Draw Changed
        /// </summary>
        [Category("Behavior"), Description("Occurs when the draw is changed.")]
        public event EventHandler DrawChanged;
        
        /// <summary>
        /// Raised when the background is changed
        /// </summary>
        [Category("Behavior"), Description("Occurs when the background is changed.")]
        public event EventHandler BackGroundChanged;
        
        /// <summary>
        /// Raised when the undo is changed
        /// </summary>
        [Category("Behavior"), Description("Occurs when the undo is changed.")]
        public event EventHandler UndoChanged;
        
        /// <summary>
        /// Raised when the original photo is changed
        /// </summary>
        [Category("Behavior"), Description("Occurs when the original photo is changed.")]
        public event EventHandler OriginalImageChanged;
        
        /// <summary>
        /// Raised when the file existed
        /// </summary>
        [Category("Behavior"), Description("Occurs when the image file existed")]
        public event EventHandler ImageFileExisted;

        /// <summary>
        /// Raised when user drag a project.
        /// </summary>
        [Category("Behavior"), Description("Occurs when the drag a project")]
        public event EventHandler ProjectDrop;
        #endregion

    }
}
