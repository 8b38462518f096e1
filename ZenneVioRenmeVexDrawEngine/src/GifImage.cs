using System.Drawing;
using System.Drawing.Imaging;

namespace ZenneVio.RenmeVex.DrawEngine
{
    /// <summary>
    /// Steps through the frames of an animated GIF. With IsLoopGif false the frame index passes
    /// the last frame after it has been returned, so a caller's loop ends.
    /// </summary>
    public class GifImage
    {
        private readonly Image _gif;
        private readonly FrameDimension _dimension;
        private int _currentFrame;

        public GifImage(Image gif)
        {
            _gif = gif;
            _dimension = new FrameDimension(gif.FrameDimensionsList[0]);
            GifFrameCount = gif.GetFrameCount(_dimension);
            IsLoopGif = true;
        }

        public bool IsLoopGif { get; set; }

        public int GifFrameCount { get; private set; }

        public int GifCurrentFrame
        {
            get { return _currentFrame; }
        }

        /// <summary>
        /// A copy of the current frame; then moves on to the next one.
        /// </summary>
        public Image GetNextFrame()
        {
            _gif.SelectActiveFrame(_dimension, _currentFrame);
            Image frame = new Bitmap(_gif);
            _currentFrame++;
            if (_currentFrame >= GifFrameCount && IsLoopGif)
                _currentFrame = 0;
            return frame;
        }
    }
}
