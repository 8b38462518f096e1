/*
 * Static helpers for rectangle math on selections, photo and video thumbnails, guarded file
 * operations, chunked video copying with progress reporting, and tracking of plugged-in devices
 * and their firmware version file. Every file and directory helper first calls IsLocalFileSystem,
 * so a path beginning with "{" is skipped and yields null, false, an empty result or no action.
 * CopyVideo reports progress through the VideoHandle delegate and failures through the
 * CopyVideoExceptionHandle event, and it stops early once SysParas.CancelImportedManual is set.
 * DevicePlugin and DeviceRemove maintain the shared m_Device list, which GetImportDrives exposes
 * and GetFWVersionInfo scans to set DevicePath. All state is static, so it is shared by every
 * caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using ZenneVio.RenmeVex.Utils;
using Microsoft.Win32;



namespace ZenneVio.RenmeVex.ImageLib
{
    using MediaType = ZenneVio.RenmeVex.Utils.Common.MediaType;

    public class Common
    {
        #region Variables

        #region constant definitions

        /// <summary>
        /// Constant for "Filename extension" item property.
        /// </summary>
        private static string ItemExtension = "Filename extension";

        private static object objItemExtension = ItemExtension;

        /// <summary>
        /// Constant for "Item Time Stamp" item property.
        /// </summary>
        private static string ItemDateTime = "Item Time Stamp";

        private static object objItemDateTime = ItemDateTime;

        /// <summary>
        /// Constant for "Item Size" item property.
        /// </summary>
        private static string ItemSize = "Item Size";

        private static object objItemSize = ItemSize;

        /// <summary>
        /// Constant for "Item Flags" item property.
        /// </summary>
        private static string ItemFlags = "Item Flags";

        private static object objItemFlags = ItemFlags;

        /// <summary>
        /// Constant for "Item Name" item property.
        /// </summary>
        private static string ItemName = "Item Name";

        private static object objItemName = ItemName;

        /// <summary>
        /// Constant for "Full Item Name" item property.
        /// </summary>
        private static string FullItemName = "Full Item Name";
        private static object objFullItemName = FullItemName;

        /// <summary>
        /// Constant for "Thumbnail Data" item property.
        /// </summary>
        private static string ThumbnailData = "Thumbnail Data";

        private static object objThumbnailData = ThumbnailData;

        /// <summary>
        /// Constant for "Thumbnail Width" item property.
        /// </summary>
        private static string ThumbnailWidth = "Thumbnail Width";

        private static object objThumbnailWidth = ThumbnailWidth;

        /// <summary>
        /// Constant for "Thumbnail Height" item property.
        /// </summary>
        private static string ThumbnailHeight = "Thumbnail Height";

        private static object objThumbnailHeight = ThumbnailHeight;

        /// <summary>
        /// Constant for the JPEG image format.
        /// </summary>
        private static string wiaFormatJPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";

        /// <summary>
        /// Constant for the "Delete All" command ID for WIA Device Commands. Equivalent to WIA_COMMAND_LIST_DELETE_ALL.
        /// </summary>
        private static string wiaCommandDeleteAllItems = "{E208C170-ACAD-11D2-A093-00C04F72DC3C}";

        /// <summary>
        /// Constant for the "Synchronize" command ID for WIA Device Commands. Equivalent to WIA_COMMAND_LIST_SYNCHRONIZE.
        /// </summary>
        private static string wiaCommandSynchronize = "{9B26B7B2-ACAD-11D2-A093-00C04F72DC3C}";

        /// <summary>
        /// Root paths of accepted devices, kept free of duplicates by DevicePlugin; DeviceRemove
        /// takes entries out, and GetImportDrives and GetFWVersionInfo read it.
        /// </summary>
        private static List<string> m_Device = new List<string>();

        public static string NewFWVer
        {
            get { return m_NewFWVer; }
            set { m_NewFWVer = value; }
        }
        /// <summary>
        /// Backing value for NewFWVer; it starts as an empty string, and the class itself only
        /// reads and writes it through the property.
        /// </summary>
        private static string m_NewFWVer = "";
        #region ItemFlag enumeration type.
        /// <summary>
        /// Each member is a distinct power of two, so values can be combined bitwise to describe an
        /// item with several traits at once; FreeItemFlag (0) means no bit is set.
        /// </summary>
        public enum ItemFlag
        {
            FreeItemFlag = 0,
            ImageItemFlag = 1,
            FileItemFlag = 2,
            FolderItemFlag = 4,
            RootItemFlag = 8,
            AnalyzeItemFlag = 16,
            AudioItemFlag = 32,
            DeviceItemFlag = 64,
            DeletedItemFlag = 128,
            DisconnectedItemFlag = 256,
            HPanoramaItemFlag = 512,
            VPanoramaItemFlag = 1024,
            BurstItemFlag = 2048,
            StorageItemFlag = 4096,
            TransferItemFlag = 8192,
            GeneratedItemFlag = 16384,
            HasAttachmentsItemFlag = 32768,
            VideoItemFlag = 65536,
        }

        #endregion


        public static string DevicePath
        {
            get { return m_DevicePath; }
        }

        /// <summary>
        /// Empty until GetFWVersionInfo finds a valid version file; that method also clears it at
        /// the start of every call.
        /// </summary>
        private static string m_DevicePath = "";
        #endregion
        /// <summary>
        /// Keyed by device ID; CameraUnPlugin removes entries from it.
        /// </summary>
        private static Hashtable _camera = new Hashtable();
        #endregion
      
      
        /// <summary>
        /// 获取2点间规格化的矩形
        /// </summary>
        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {

            // Swaps coordinates so the first corner is top-left, e.g. p1=(30,10), p2=(5,40) gives
            // x 5..30 and y 10..40, i.e. Rectangle(5,10,25,30); width and height are never
            // negative.
            int x1 = p1.X;
            int y1 = p1.Y;
            int x2 = p2.X;
            int y2 = p2.Y;
            if (x2 < x1) { int temp = x2; x2 = x1; x1 = temp; }
            if (y2 < y1) { int temp = y2; y2 = y1; y1 = temp; }

            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// 获得2点间规格化的点
        /// </summary>
        public static void GetNormalizedPoint(ref Point p1, ref Point p2)
        {
            // Same swap as GetNormalizedRectangle, but the sorted values are written back through
            // the ref parameters, so afterwards p1 is the top-left corner and p2 the bottom-right.
            int x1 = p1.X;
            int y1 = p1.Y;
            int x2 = p2.X;
            int y2 = p2.Y;
            if (x2 < x1) { int temp = x2; x2 = x1; x1 = temp; }
            if (y2 < y1) { int temp = y2; y2 = y1; y1 = temp; }
            p1.X = x1;
            p1.Y = y1;
            p2.X = x2;
            p2.Y = y2;
        }


        /// <summary>
        /// Clamps each coordinate of both points into theRectangle, using Right and Bottom
        /// (Left+Width, Top+Height) as the upper limits. The points are not reordered, so pass them
        /// normalized first or the width and height come out negative. Example: r=(0,0,100,100),
        /// p1=(-10,20), p2=(50,150) gives x1=0, y2=100, so the result is Rectangle(0,20,50,80).
        /// </summary>
        public static Rectangle GetInsideRectangle(Point p1, Point p2, Rectangle theRectangle)
        {
            int x1 = p1.X;
            int y1 = p1.Y;
            int x2 = p2.X;
            int y2 = p2.Y;
            Rectangle r = theRectangle;
            if (x1 < r.Left)

                x1 = r.Left;
            else if (x1 > r.Right)
                x1 = r.Right;
            if (x2 < r.Left)
                x2 = r.Left;
            else if (x2 > r.Right)
                x2 = r.Right;
            if (y1 < r.Top)
                y1 = r.Top;
            else if (y1 > r.Bottom)
                y1 = r.Bottom;
            if (y2 < r.Top)
                y2 = r.Top;
            else if (y2 > r.Bottom)
                y2 = r.Bottom;
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }


        /// <summary>
        /// 获取2个矩形框相交的部分
        /// </summary>
        public static Rectangle GetInterRectangle(Rectangle selectedRectangle, Rectangle markRectangle)
        {

            // The corners of selectedRectangle are clamped into markRectangle, which gives their
            // intersection. Example: selected (50,50,100,100) has corners 50 and 150; clamped to
            // mark (0,0,100,100) this gives (50,50,50,50). A selection lying fully outside, such
            // as x 200..210, clamps both x values to 100 and gives width 0.
            int x1 = selectedRectangle.Left;
            int y1 = selectedRectangle.Top;
            int x2 = selectedRectangle.Right;
            int y2 = selectedRectangle.Bottom;
            Rectangle r = markRectangle;
            if (x1 < r.Left)

                x1 = r.Left;
            else if (x1 > r.Right)
                x1 = r.Right;
            if (x2 < r.Left)
                x2 = r.Left;
            else if (x2 > r.Right)
                x2 = r.Right;
            if (y1 < r.Top)
                y1 = r.Top;
            else if (y1 > r.Bottom)
                y1 = r.Bottom;
            if (y2 < r.Top)
                y2 = r.Top;
            else if (y2 > r.Bottom)
                y2 = r.Bottom;
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }


        #region support SD Card

        public static void CameraUnPlugin(string deviceID)
        {
            Trace.Information("Receive CameraUnPlugin  :{0}", deviceID);

            // Only a known ID is removed; an unknown ID is logged on receipt and otherwise
            // ignored.
            if (_camera.Contains(deviceID))
            {
                _camera.Remove(deviceID);
                Trace.Information("Camera un-plugin device id :{0}", deviceID);
            }
        }

        public static void CameraPlugin(string deviceID)
        {
            Trace.Information("Receive CameraPlugin  :{0}", deviceID);
        }

        public static void DeviceRemove(string deviceID)
        {
            // Removes at most one entry, which is enough because DevicePlugin never adds the same
            // ID twice.
            if (m_Device.Contains(deviceID))
            {
                m_Device.Remove(deviceID);
                Trace.Information("[DeviceRemove function] remove device:{0}", deviceID);
            }
            else
                Trace.Information("[DeviceRemove function] not exist device:{0}", deviceID);
        }

        /// <summary>
        /// The check ignores case because of ToLower, so "clip.MOV" maps to Video and "notes.txt"
        /// falls to the default Photo.
        /// </summary>
        public static MediaType GetMediaType(string filePath)
        {
            // Takes the text after the last dot, lower-cased. With no dot, LastIndexOf gives -1
            // and the whole path is used. Anything other than the video extensions counts as Photo.
            string exten = filePath.Substring(filePath.LastIndexOf('.') + 1).ToLower();
            switch (exten)
            {

                case "jpg":
                case "jpeg":
                case "bmp":
                case "png":
                case "gif":
                    return MediaType.Photo;
                case "avi":
                case "mov":
                case "mpeg":
                    return MediaType.Video;
                default:
                    return MediaType.Photo;
            }

        }
      
        public static System.Drawing.Image GetThumbnail(string filePath)
        {
            // The media type comes from the file extension alone, not from the file contents.
            MediaType type = GetMediaType(filePath);
            return GetThumbnail(filePath, type);
        }

        /// <summary>
        /// Returns null for any media type other than Photo and Video.
        /// </summary>
        public static System.Drawing.Image GetThumbnail(string filePath, MediaType type)
        {
            if (type == MediaType.Photo)
            {
                return GetImageThumb(filePath);
            }
            else if (type == MediaType.Video)
            {
                return GetVideoThumb(filePath);
            }
            return null;
        }

        public static System.Drawing.Image GetImageThumb(string filePath)
        {
            
            System.Drawing.Image thumb = null;
            try
            {
                // A non-local path skips all work and returns null; any failure while loading or
                // scaling is logged and also returns null.
                if (IsLocalFileSystem(filePath))
                {
                    System.Drawing.Image img = System.Drawing.Image.FromFile(filePath);
                    int width, height;
                    // Scales the longer side to 160 and keeps the aspect ratio, e.g. 640x480 gives
                    // 160x120 and 300x600 gives 80x160; a square image takes the else branch and
                    // becomes 160x160.
                    if (img.Width > img.Height)
                    {
                        width = 160;
                        height = (int)(1.0f * img.Height * width / img.Width);
                    }
                    else
                    {
                        height = 160;
                        width = (int)(1.0f * img.Width * height / img.Height);
                    }
                    thumb = img.GetThumbnailImage(width, height, new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);//BUGID 11336
                    // The full-size image is disposed after the thumbnail is made, because the
                    // thumbnail is a separate image.
                    img.Dispose();
                }
            }
            catch (Exception ex)
            {
                Trace.Error("GetImageThumb", ex);
            }
            return thumb;
        }

        /// <summary>
        /// Supplies the abort delegate that GetThumbnailImage requires; returning false never asks
        /// it to stop.
        /// </summary>
        private static bool ThumbnailCallback()
        {
            return false;
        }

        public static bool CheckVideoThumb(string filePath)
        {
            try
            {
                // Uses the same arguments as GetVideoThumb and throws the frame away, so true
                // means only that a frame could be grabbed.
                FrameGrabber.GetFrameFromVideo(filePath, 0.2, new Size(140, 140));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static System.Drawing.Image GetVideoThumb(string filePath)
        {
            try
            {
                System.Drawing.Image thumb = FrameGrabber.GetFrameFromVideo(filePath, 0.2, new Size(140, 140));
                // The VideoBound1 resource is drawn stretched to the thumbnail's full height
                // twice, 3 pixels in from the left edge and 3 pixels in from the right edge.
                System.Drawing.Image cell = Properties.Resources.VideoBound1;
                Graphics g = Graphics.FromImage(thumb);
                g.DrawImage(cell, 3, 0, cell.Width, thumb.Height);
                g.DrawImage(cell, thumb.Width - cell.Width - 3, 0, cell.Width, thumb.Height);
                g.Dispose();
                return thumb;
            }
            catch
            {

                // If no frame can be grabbed, the UnknowVideoThumb resource gets the same two
                // borders; null is returned only when this fallback also fails.
                try
                {
                    System.Drawing.Image thumb = Properties.Resources.UnknowVideoThumb;
                    System.Drawing.Image cell = Properties.Resources.VideoBound1;
                    Graphics g = Graphics.FromImage(thumb);
                    g.DrawImage(cell, 3, 0, cell.Width, thumb.Height);
                    g.DrawImage(cell, thumb.Width - cell.Width - 3, 0, cell.Width, thumb.Height);
                    g.Dispose();
                    return thumb;
                }
                catch (Exception ex)
                {
                    Trace.Error("GetVideoThumb ", ex);
                    return null;
                }
            }
        }

        public static string[] GetFiles(string dir, string[] searchPatterns)
        {
            List<string> list = new List<string>();
            if (IsLocalFileSystem(dir))
            {
                // Results are appended in the order of the patterns, so a file that matches two
                // patterns appears twice. A missing directory makes Directory.GetFiles throw, and
                // that exception is not caught here.
                foreach (string pattern in searchPatterns)
                {
                    string[] array = Directory.GetFiles(dir, pattern);
                    for (int i = 0; i < array.Length; i++)
                    {
                        list.Add(array[i]);
                    }
                }
            }

            return list.ToArray();
        }

        public static string[] GetDirectories(string fullPath)
        {
            try
            {
                // Returns null both for a non-local path and for an ArgumentException; other
                // exceptions, such as for a missing directory, reach the caller.
                if (IsLocalFileSystem(fullPath))
                {
                    return Directory.GetDirectories(fullPath);
                }
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static bool FileExists(string fullPath)
        {
            bool exist = false;
            // A non-local path reports false even when such a file exists.
            if (IsLocalFileSystem(fullPath))
            {
                exist = File.Exists(fullPath);
            }
            return exist;
        }

        public static bool DirectoryExists(string dir)
        {
            bool exist = false;
            if (IsLocalFileSystem(dir))
            {
                exist = (Directory.Exists(dir));
            }
            return exist;
        }

        /// <summary>
        /// Plain holder filled by GetMediaInfo; for a non-local path it keeps its defaults,
        /// FileSize 0 and DateTime.MinValue.
        /// </summary>
        public class MediaInfo
        {
            public long FileSize;
            public DateTime ModifiedDateTime;
        }

        public static MediaInfo GetMediaInfo(string fullPath)
        {
            MediaInfo media = new MediaInfo();
            if (IsLocalFileSystem(fullPath))
            {
                // FileInfo.Length throws when the file does not exist, so a missing local file
                // raises an exception instead of returning defaults.
                FileInfo info = new FileInfo(fullPath);
                media.FileSize = info.Length;
                media.ModifiedDateTime = info.LastWriteTime;
                info = null;
            }
            return media;
        }

        public static void Copy(string sourcePath, string destPath, bool overwrite, bool erase)
        {
            // A non-local source is skipped without any error, so the caller cannot tell that
            // nothing was copied.
            if (IsLocalFileSystem(sourcePath))
            {
                File.Copy(sourcePath, destPath, overwrite);
            }
        }

        public static void Copy(string sourcePath, string destPath, bool overwrite)
        {
            Copy(sourcePath, destPath, overwrite, false);
        }

        public static void Copy(string sourcePath, string destPath)
        {
            Copy(sourcePath, destPath, false);
        }




        /// <summary>
        /// Public progress callback, invoked after each chunk with a null sender; assigning it
        /// replaces any earlier handler.
        /// </summary>
        public static EventHandler<PercentEventArgs> VideoHandle = null;
        /// <summary>
        /// Private backing delegate for CopyVideoExceptionHandle; the copy's catch blocks raise it
        /// with a null sender and empty arguments.
        /// </summary>
        private static EventHandler CopyVideoException;

        public static event EventHandler CopyVideoExceptionHandle
        {
            add
            {
                CopyVideoException += value;
            }
            remove
            {
                CopyVideoException -= value;
            }
        }

        /// <summary>
        /// With overwrite set, deletes an existing target first, because the copy opens it with
        /// FileMode.CreateNew and would throw otherwise. If the delete fails, it returns false
        /// without copying. Without overwrite, an existing target is kept and the copy fails.
        /// </summary>
        public static bool CopyVideo(string srcPath, string dstPath, int currentFileIndex, int totalFiles, bool overwrite)
        {
            try
            {

                if (overwrite && File.Exists(dstPath))
                {
                    File.Delete(dstPath);
                }
            }
            catch (Exception ex)
            {

                ZenneVio.RenmeVex.Utils.Trace.Error("CopyVideo", ex);//fix testing bug1 
                return false;
            }
            // The delete step succeeded or was not needed, so the four-argument copy runs next and
            // still uses FileMode.CreateNew.
            return CopyVideo(srcPath, dstPath, currentFileIndex, totalFiles);
        }

        public static bool CopyVideo(string srcPath, string dstPath, int currentFileIndex, int totalFiles)
        {
            FileStream fsRead = null;
            FileStream fsCopy = null;
            bool _res = true;


            try
            {
                FileInfo file = new FileInfo(srcPath);
                fsRead = file.OpenRead();
                // FileMode.CreateNew throws an IOException if dstPath already exists; that
                // exception is handled by the catch blocks below.
                fsCopy = new FileStream(dstPath, FileMode.CreateNew);//创建一个目标文件
                long srcLength = fsRead.Length;
                long copyLength = srcLength;
                byte[] bt = new byte[512 * 1024];//512K 
                fsRead.Position = 0;
                // Copies in 512 KB chunks until every source byte has been written. A zero-length
                // source skips the loop, creates an empty target and returns true without raising
                // any progress event.
                while (copyLength > 0)//复制文件
                {
                    // Cancellation is checked before each chunk; it returns false and leaves the
                    // partly written target in place.
                    if (SysParas.CancelImportedManual)
                    {
                        _res = false;
                        Trace.Information("user cancel import!");
                        break;
                    }
                    int length = fsRead.Read(bt, 0, bt.Length);

                    fsCopy.Write(bt, 0, length);
                    copyLength = copyLength - length;

                    // currentFileIndex is 1-based, and each file covers an equal share of the
                    // overall percentage. Example: file 2 of 4, half copied, gives 0.5*0.25 + 1/4
                    // = 0.375, reported as 37.
                    float fileShare = 1.0f / totalFiles;
                    float fileDone = (float)(srcLength - copyLength) / srcLength;
                    float percent = fileDone * fileShare + 1.0f * (currentFileIndex - 1) / totalFiles;
                    percent = percent * 100;
                    if (VideoHandle != null)
                    {
                        VideoHandle(null, new PercentEventArgs(dstPath, (int)percent));
                    }
                }

                fsCopy.Flush();

            }
            catch (DriveNotFoundException dnfEx)
            {
                // DriveNotFoundException derives from IOException, so its handler must come first.
                // All three handlers log the error, mark the copy as failed and raise
                // CopyVideoException.
                ZenneVio.RenmeVex.Utils.Trace.Error("Copy video Error", dnfEx);//fix testing bug1 
                _res = false;
                if (CopyVideoException != null)
                {
                    CopyVideoException(null, EventArgs.Empty);
                }
            }

            catch (IOException ioEx)
            {
                ZenneVio.RenmeVex.Utils.Trace.Error("Copy video Error", ioEx);//fix testing bug1 
                _res = false;
                if (CopyVideoException != null)
                {
                    CopyVideoException(null, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                ZenneVio.RenmeVex.Utils.Trace.Error("Copy video Error", e);//fix testing bug1 
                _res = false;
                if (CopyVideoException != null)
                {
                    CopyVideoException(null, EventArgs.Empty);
                }
            }
            finally
            {
                // Both streams are closed whether the copy completed, was cancelled or failed, so
                // the source and the target are not left open.
                if (fsRead != null)
                {
                    fsRead.Close();
                    fsRead.Dispose();
                    fsRead = null;
                }

                if (fsCopy != null)
                {
                    fsCopy.Close();
                    fsCopy.Dispose();
                    fsCopy = null;
                }
            }
            return _res;
        }


        public static void DeleteFile(string fullPath)
        {
            if (IsLocalFileSystem(fullPath))
            {
                File.Delete(fullPath);
            }

        }

        public static void DeleteDirectory(string dir)
        {
            if (IsLocalFileSystem(dir))
            {
                // Directory.Delete without the recursive flag throws if the directory still has
                // entries.
                Directory.Delete(dir);
            }

        }

        #region

        /// <summary>
        /// Keeps the text that starts two characters after the first "}" and drops the last
        /// extension. Example: "{id}\DCIM\IMG1.JPG" gives "DCIM\IMG1". Without a "}", IndexOf gives
        /// -1 and only the first character is dropped; a dot at position 0 is kept.
        /// </summary>
        private static string ConvertToCameraFileSystem(string fullPath)
        {
            int index = fullPath.IndexOf("}");
            string short_path_name = fullPath.Substring(index + 2);
            int index1 = short_path_name.LastIndexOf(".");
            if (index1 > 0)
            {
                return short_path_name.Substring(0, index1);
            }
            return short_path_name;
        }
        #endregion

        private static bool IsLocalFileSystem(string path)
        {
            // Paths beginning with "{" count as non-local and are skipped by every file helper
            // here; a null path throws a NullReferenceException.
            return !path.StartsWith("{");
        }
        #endregion

        private static string GetDeviceID(string path)
        {
            // Returns the text before the second backslash, e.g. "A\B\C" gives "A\B"; with fewer
            // than two backslashes the whole path is returned.
            int index = path.IndexOf("\\");
            int index1 = path.IndexOf("\\", index + 1);
            if (index1 < 0)
            {
                return path;
            }
            else
            {
                return path.Substring(0, index1);
            }
        }

        public static void DevicePlugin(string deviceID)
        {
            // A duplicate ID is logged and ignored, so each device appears only once in m_Device.
            if (m_Device.Contains(deviceID))
            {
                Trace.Information("DevicePlugin Contains devices total:{0}", m_Device.Count.ToString());
                Trace.Information("[DevicePlugin function] exist device:{0}, return", deviceID);
                return;
            }
            else
            {
                if (!string.IsNullOrEmpty("100F") && !string.IsNullOrEmpty("0813")) //judge device  which suitable for firmware update
                {
                    // The device is accepted only if this USB lookup with the two fixed
                    // identifiers succeeds; otherwise nothing is added.
                    if (Win32Usb.FindUsbByVidPid("0813", "100F"))
                    {
                        //get device by pid vid,to read root directory
                        try
                        {
                            // deviceID is used as a directory path, and the device counts only if
                            // a top-level SQFWVER.txt exists there. Errors while reading it are
                            // logged and nothing is added.
                            string[] array = System.IO.Directory.GetFiles(deviceID, "SQFWVER.txt", SearchOption.TopDirectoryOnly);
                            if (array.Length > 0) //bug 6181 
                            {
                                // Only one qualifying device is kept; a second one is refused
                                // while the first is still in the list.
                                if (m_Device.Count >= 1)//just support one device
                                {
                                    Trace.Information("Do not support multi-devices ,get device by pid vid.");
                                    return;
                                }
                                m_Device.Add(deviceID);
                                Trace.Information("DevicePlugin ,get device by pid vid.");
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.Error("DevicePlugin", ex);
                        }
                    }
                    else
                    {
                        Trace.Information("DevicePlugin,not found device by pid vid.");
                        return;
                    }
                }
                else
                {
                    // This branch adds the device without checking for the version file or the
                    // one-device limit.
                    m_Device.Add(deviceID);
                    Trace.Information("DevicePlugin,get general usb port.");
                }



            }
        }


        public static List<string> GetImportDrives()
        {
            // Returns the live list itself, so any change a caller makes also changes the shared
            // device state.
            return m_Device;
        }

        public static String GetFWVersionInfo()
        {
            string sqfwVerInfo = "";
            m_DevicePath = "";
            for (int i = 0; i < m_Device.Count; i++)
            {
                try
                {
                    string[] array = System.IO.Directory.GetFiles(m_Device[i], "SQFWVER.txt", SearchOption.TopDirectoryOnly);

                    foreach (string file in array)
                    using (StreamReader sr = new StreamReader(file))
                    {
                        string str = sr.ReadToEnd();
                        // Content is accepted only if it is exactly 12 characters long and starts
                        // with the 8-character prefix, leaving a 4-character version;
                        // "SQFWVER.1234" gives "1234". A trailing newline makes the length 13, so
                        // that content is rejected.
                        if (str.StartsWith("SQFWVER.") && str.Length == 12)
                        {
                            sqfwVerInfo = str.Replace("SQFWVER.", "");
                            // Records which device holds the first valid version file; if no file
                            // matches, DevicePath stays empty and the method returns an empty
                            // string.
                            m_DevicePath = m_Device[i];
                            sr.Close();
                            return sqfwVerInfo;
                        }
                        sr.Close();
                    }

                }
                catch
                {
                }
            }
            return sqfwVerInfo;
        }
    }
}
