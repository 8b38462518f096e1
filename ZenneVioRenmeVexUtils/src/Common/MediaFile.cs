/*
 * Data carriers for media files passed through file events. MediaFileList projects one property of
 * every item into an array, and FileEventArgs wraps a list or a single file and exposes the first
 * file's type and path.
 */
using System;
using System.Collections.Generic;

namespace ZenneVio.RenmeVex.Utils.Common
{
    public enum MediaType : byte
    {
        Photo = 2,
        Video = 4,
        Image = 8
    }

    public class MediaFile
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public MediaType MediaType { get; set; }
        public string ChecksumCode { get; set; }
    }

    public class MediaFileList : List<MediaFile>
    {
        public string[] GetFileNames()
        {
            // ConvertAll keeps order and length, so the arrays from the three getters line up
            // index by index.
            return ConvertAll(f => f.FileName).ToArray();
        }

        public string[] GetChecksumCodes()
        {
            return ConvertAll(f => f.ChecksumCode).ToArray();
        }

        public string[] GetFilePaths()
        {
            return ConvertAll(f => f.FilePath).ToArray();
        }
    }

    public delegate void FileEventHandler(object sender, FileEventArgs e);

    public class FileEventArgs : EventArgs
    {
        public FileEventArgs(MediaFileList files)
        {
            // Stores the caller's list itself, so later changes to it show through Files.
            Files = files;
        }

        public FileEventArgs(MediaFile file)
        {
            Files = new MediaFileList { file };
        }

        public MediaFileList Files { get; private set; }

        /// <summary>
        /// The first file's type and path.
        /// </summary>
        public MediaType MediaType
        {
            // An empty list yields 0, which no MediaType member names.
            get { return Files.Count > 0 ? Files[0].MediaType : 0; }
        }

        public string FilePath
        {
            get { return Files.Count > 0 ? Files[0].FilePath : null; }
        }
    }
}
