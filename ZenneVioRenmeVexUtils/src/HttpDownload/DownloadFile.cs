/*
 * Copies an HTTP response body to a local file in 8 KB chunks, raising DataReceived for each chunk
 * and Finished at the end. Start runs StartSingle on a background thread and turns its exceptions
 * into ExceptionHandle, unless Stop was called. Stop only sets a flag that the read loop checks
 * between chunks. A stopped download therefore leaves a partial file and raises neither Finished
 * nor ExceptionHandle.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace ZenneVio.RenmeVex.Utils.HttpDownload
{
    public class DownFileInfo
    {
        public int TotalSize;
    }

    public class DownLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Bytes received in this chunk.
        /// </summary>
        public int ReadCount;
        public DownFileInfo DownFileInfo;
    }

    /// <summary>
    /// Downloads a URL to a local file, in the background (Start) or before returning (StartSingle).
    /// </summary>
    public class DownloadFile
    {
        private readonly string _url;
        private readonly string _localPath;
        /// <summary>
        /// This is volatile because Stop sets it from the caller's thread while the download thread
        /// reads it.
        /// </summary>
        private volatile bool _stopped;

        public event EventHandler Finished;
        public event EventHandler<DownLoadEventArgs> DataReceived;
        public event EventHandler ExceptionHandle;

        public DownloadFile(string url, string localPath, object state)
        {
            _url = url;
            _localPath = localPath;
        }

        /// <summary>
        /// Whether an existing file is downloaded again.
        /// </summary>
        public bool OverwriteFile { get; set; }

        public void Start()
        {
            Thread thread = new Thread(delegate()
            {
                try
                {
                    StartSingle();
                }
                catch (Exception ex)
                {
                    Trace.Error("Download " + _url, ex);
                    if (!_stopped && ExceptionHandle != null)
                        ExceptionHandle(this, EventArgs.Empty);
                }
            });
            // A background thread does not keep the process alive, so a running download ends when
            // the program ends.
            thread.IsBackground = true;
            thread.Start();
        }

        public void StartSingle()
        {
            // An existing file counts as done: without OverwriteFile nothing is fetched, yet
            // Finished is still raised below.
            if (OverwriteFile || !File.Exists(_localPath))
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(_localPath, FileMode.Create))
                {
                    // ContentLength is -1 when the server sends no length, and TotalSize then
                    // carries -1 as well.
                    DownFileInfo info = new DownFileInfo { TotalSize = (int)response.ContentLength };
                    byte[] buffer = new byte[8192];
                    long received = 0;
                    int read;
                    while (!_stopped && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        received += read;
                        if (DataReceived != null)
                            DataReceived(this, new DownLoadEventArgs { ReadCount = read, DownFileInfo = info });
                    }
                    if (_stopped)
                        return;
                    // A short body throws IOException: for example, ContentLength 10000 with the
                    // stream ending after 8192 bytes. With an unknown length (-1), any received
                    // size is accepted.
                    if (response.ContentLength >= 0 && received != response.ContentLength)
                        throw new IOException("The download broke off after " + received + " bytes.");
                }
            }
            if (Finished != null)
                Finished(this, EventArgs.Empty);
        }

        public void Stop()
        {
            _stopped = true;
        }
    }
}
