using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace ZenneVio.Tests
{
    /// <summary>
    /// Writes small AVI files: MJPEG frames of one colour each (or random bytes for another codec).
    /// </summary>
    public static class Avi
    {
        /// <summary>
        /// keepFrames in 0..frames-1 truncates the file 20 bytes into that frame's chunk, leaving
        /// keepFrames whole frames; -1, or frames and above, keeps it whole. fps must not be 0.
        /// </summary>
        public static string Write(string path, int frames = 10, int fps = 4, string codec = "MJPG", int keepFrames = -1)
        {
            const int width = 64, height = 48;
            List<byte[]> data = new List<byte[]>();
            for (int i = 0; i < frames; i++)
            {
                using (Bitmap bmp = new Bitmap(width, height))
                using (Graphics g = Graphics.FromImage(bmp))
                using (MemoryStream ms = new MemoryStream())
                {
                    // Red steps by 20 per frame, so frames 0 to 12 all differ; frame 13 wraps to
                    // 4.
                    g.Clear(Color.FromArgb(20 * i % 256, 100, 200));
                    bmp.Save(ms, ImageFormat.Jpeg);
                    data.Add(codec == "MJPG" ? ms.ToArray() : Encoding.ASCII.GetBytes("not a jpeg frame " + i));
                }
            }
            MemoryStream movi = new MemoryStream();
            BinaryWriter m = new BinaryWriter(movi);
            long cut = -1;
            for (int i = 0; i < frames; i++)
            {
                if (i == keepFrames)
                    cut = movi.Length;
                Chunk(m, "00dc", data[i]);
            }
            MemoryStream avih = new MemoryStream();
            BinaryWriter h = new BinaryWriter(avih);
            // The first field is microseconds per frame: fps 4 gives 250000.
            foreach (int v in new[] { 1000000 / fps, 0, 0, 0x10, frames, 0, 1, 0, width, height, 0, 0, 0, 0 })
                h.Write(v);
            MemoryStream strh = new MemoryStream();
            BinaryWriter s = new BinaryWriter(strh);
            s.Write(Encoding.ASCII.GetBytes("vids" + codec));
            // Rate over scale is the frame rate, so scale is 1 and rate is fps; the length is the
            // frame count.
            foreach (int v in new[] { 0, 0, 0, 1, fps, 0, frames, 0, -1, 0, 0, 0 })
                s.Write(v);
            MemoryStream strf = new MemoryStream();
            BinaryWriter f = new BinaryWriter(strf);
            // Forty-byte bitmap header; the two longs fill the resolution and colour-count fields
            // with zeros.
            f.Write(40); f.Write(width); f.Write(height); f.Write((short)1); f.Write((short)24);
            f.Write(Encoding.ASCII.GetBytes(codec)); f.Write(width * height * 3); f.Write(0L); f.Write(0L);

            MemoryStream strl = List("strl", Bytes("strh", strh), Bytes("strf", strf));
            MemoryStream hdrl = List("hdrl", Bytes("avih", avih), strl.ToArray());
            byte[] moviList = List("movi", movi.ToArray()).ToArray();
            using (FileStream file = File.Create(path))
            {
                BinaryWriter w = new BinaryWriter(file);
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts "AVI " and both lists but not its own 8-byte header; a
                // truncated file still claims the full size.
                w.Write((int)(4 + hdrl.Length + moviList.Length));
                w.Write(Encoding.ASCII.GetBytes("AVI "));
                w.Write(hdrl.ToArray());
                long moviStart = file.Position;
                w.Write(moviList);
                w.Flush();
                if (cut >= 0)
                    file.SetLength(moviStart + 12 + cut + 20);
            }
            return path;
        }

        private static void Chunk(BinaryWriter w, string id, byte[] data)
        {
            w.Write(Encoding.ASCII.GetBytes(id));
            w.Write(data.Length);
            w.Write(data);
            // RIFF chunks are padded to an even length; the pad byte is not counted in the size.
            if (data.Length % 2 == 1)
                w.Write((byte)0);
        }

        private static byte[] Bytes(string id, MemoryStream content)
        {
            MemoryStream ms = new MemoryStream();
            Chunk(new BinaryWriter(ms), id, content.ToArray());
            return ms.ToArray();
        }

        private static MemoryStream List(string type, params byte[][] parts)
        {
            MemoryStream content = new MemoryStream();
            content.Write(Encoding.ASCII.GetBytes(type), 0, 4);
            foreach (byte[] p in parts)
                content.Write(p, 0, p.Length);
            MemoryStream ms = new MemoryStream();
            Chunk(new BinaryWriter(ms), "LIST", content.ToArray());
            return ms;
        }
    }
}
