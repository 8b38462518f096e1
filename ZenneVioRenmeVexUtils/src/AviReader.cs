/*
 * Parses a RIFF AVI file once, in the constructor, by walking its chunk tree: the main header
 * supplies frame timing, frame count and size, the first stream-format chunk supplies the codec,
 * and each stream-0 frame chunk inside a "movi" list has its offset and length recorded. The file
 * stays open so GetFrame can seek to a recorded offset later and decode those bytes as an image.
 * FrameGrabber opens a reader, picks a frame by fraction of the video, scales it onto a new bitmap
 * and disposes the reader.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// Reads an AVI (RIFF) file: frame size, frame rate and the first video stream's frames.
    /// MJPEG frames are decoded; other codecs are only described.
    /// </summary>
    public class AviReader : IDisposable
    {
        /// <summary>
        /// Held open for the reader's lifetime; only Dispose closes it.
        /// </summary>
        private readonly FileStream _file;
        /// <summary>
        /// Parallel to _sizes: entry i holds the data offset of frame i and _sizes[i] its byte
        /// length.
        /// </summary>
        private readonly List<long> _offsets = new List<long>();
        private readonly List<int> _sizes = new List<int>();
        /// <summary>
        /// Stays zero when no "avih" chunk is read, which makes FrameRate fall back to 25.
        /// </summary>
        private int _microSecPerFrame;
        private int _totalFrames;

        public int Width { get; private set; }
        public int Height { get; private set; }
        /// <summary>
        /// The video stream's compression, such as "MJPG".
        /// </summary>
        public string Codec { get; private set; }

        public AviReader(string path)
        {
            _file = File.OpenRead(path);
            try
            {
                if (ReadFourCC() != "RIFF")
                    throw new InvalidDataException("Not a RIFF file: " + path);
                uint size = ReadUInt();
                if (ReadFourCC() != "AVI ")
                    throw new InvalidDataException("Not an AVI file: " + path);
                // The RIFF size counts the bytes after the size field, so the file ends at 8 +
                // size; clamping to the real length stops the walk at the end of a truncated file.
                ReadChunks(Math.Min(_file.Length, 8 + size), false);
            }
            catch
            {
                // A failed constructor hands no object back to the caller, so the stream must be
                // closed here before rethrowing.
                _file.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The number of frames the header names; frames cut off the end of the file can't be read.
        /// </summary>
        public int FrameCount
        {
            // Max keeps a header count of zero from hiding the indexed chunks, so the count can
            // exceed what GetFrame can read.
            get { return Math.Max(_totalFrames, _offsets.Count); }
        }

        public double FrameRate
        {
            // For example, 40000 microseconds per frame gives 1000000 / 40000 = 25.0 frames per
            // second.
            get { return _microSecPerFrame > 0 ? 1000000.0 / _microSecPerFrame : 25; }
        }

        /// <summary>
        /// Length in seconds.
        /// </summary>
        public double Duration
        {
            // For example, 250 frames at 25 fps give 10 seconds.
            get { return FrameCount / FrameRate; }
        }

        public bool IsMjpeg
        {
            get { return Codec == "MJPG" || Codec == "mjpg"; }
        }

        private void ReadChunks(long end, bool inMovi)
        {
            while (_file.Position + 8 <= end)
            {
                string id = ReadFourCC();
                long size = ReadUInt();
                // Chunk data is padded to an even length, so a 5-byte chunk is followed by one pad
                // byte before the next header.
                long next = _file.Position + size + (size & 1);
                if (id == "LIST" || id == "RIFF")
                {
                    string type = ReadFourCC();
                    // The list size includes the 4-byte list type just read, hence the -4; the
                    // inner end is clamped to the outer one.
                    ReadChunks(Math.Min(end, _file.Position + size - 4), type == "movi");
                }
                else if (id == "avih")
                {
                    _microSecPerFrame = (int)ReadUInt();
                    // Follows the AVI main header layout: skips max bytes per second, padding
                    // granularity and flags before the total frame count.
                    _file.Position += 12;
                    _totalFrames = (int)ReadUInt();
                    // Skips initial frames, stream count and suggested buffer size to reach width
                    // and height.
                    _file.Position += 12;
                    Width = (int)ReadUInt();
                    Height = (int)ReadUInt();
                }
                else if (id == "strf" && Codec == null)
                {
                    // Skips the 16 bytes of a bitmap info header before its compression code
                    // (size, width, height, planes and bit count).
                    _file.Position += 16;
                    Codec = ReadFourCC();
                }
                else if (inMovi && id.Length == 4 && id.StartsWith("00") && (id.EndsWith("dc") || id.EndsWith("db")))
                {
                    // An empty chunk is kept only when no frame has been recorded yet; later empty
                    // chunks are skipped and take no index.
                    if (_offsets.Count == 0 || size > 0)
                    {
                        _offsets.Add(_file.Position);
                        // Clamped so a chunk claiming to run past its list's end is cut there.
                        _sizes.Add((int)Math.Min(size, end - _file.Position));
                    }
                }
                // Seeking to the precomputed next offset keeps the walk aligned however much of
                // the chunk a branch above read.
                _file.Position = next;
            }
        }

        /// <summary>
        /// The frame as a bitmap; throws when the codec isn't MJPEG or the data can't be decoded.
        /// </summary>
        public Bitmap GetFrame(int index)
        {
            if (!IsMjpeg)
                throw new NotSupportedException("Codec " + Codec + " is not supported.");
            if (index >= _offsets.Count)
                throw new InvalidDataException("Frame " + index + " is missing.");
            byte[] data = new byte[_sizes[index]];
            _file.Position = _offsets[index];
            // A short read means the file ends inside the frame.
            if (_file.Read(data, 0, data.Length) != data.Length)
                throw new InvalidDataException("Frame " + index + " is cut short.");
            using (MemoryStream ms = new MemoryStream(data))
            using (Image image = Image.FromStream(ms))
                return new Bitmap(image);
        }

        private string ReadFourCC()
        {
            byte[] b = new byte[4];
            if (_file.Read(b, 0, 4) != 4)
                throw new InvalidDataException("The AVI file is cut short.");
            return Encoding.ASCII.GetString(b);
        }

        private uint ReadUInt()
        {
            byte[] b = new byte[4];
            if (_file.Read(b, 0, 4) != 4)
                throw new InvalidDataException("The AVI file is cut short.");
            return BitConverter.ToUInt32(b, 0);
        }

        public void Dispose()
        {
            _file.Dispose();
        }
    }

    public static class FrameGrabber
    {
        /// <summary>
        /// The frame at this fraction (0..1) of the video, scaled to the size. Throws when the video
        /// can't be decoded.
        /// </summary>
        public static Image GetFrameFromVideo(string filePath, double position, Size size)
        {
            using (AviReader avi = new AviReader(filePath))
            {
                if (avi.FrameCount == 0)
                    throw new InvalidDataException("No frames in " + filePath);
                // For example, with 100 frames, position 0.5 picks frame 50, and position 1.0
                // gives 100, clamped to 99.
                int index = Math.Min(avi.FrameCount - 1, (int)(position * avi.FrameCount));
                using (Bitmap frame = avi.GetFrame(index))
                {
                    // The caller owns the returned thumbnail; the decoded frame is disposed on
                    // return.
                    Bitmap thumb = new Bitmap(size.Width, size.Height);
                    using (Graphics g = Graphics.FromImage(thumb))
                        g.DrawImage(frame, 0, 0, size.Width, size.Height);
                    return thumb;
                }
            }
        }
    }
}
