/*
 * Groups the given files by source folder and imports the groups one after another through the
 * PhotoImporterOutward machinery. Each group becomes a queued ImportEventArgs, in the order its
 * folder first appears. The first group is started through Import on the owner's message loop, and
 * each later one from the base ImportCompleted handler through DoWork. This class's own
 * ImportCompleted fires once, when the queue is empty or a folder ends with a status other than
 * Completed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.ImageLib
{
    public delegate void ImportEventHandler(object sender, ImportEventArgs e);

    public enum ImportStatus
    {
        Completed,
        SourceNotFound,
        Stoped
    }

    /// <summary>
    /// Imports files from several folders into one destination, folder after folder, with the
    /// same catalogue rows as PhotoImporterOutward. It adds itself to the owner like
    /// PhotoImporterOutward.Import and raises ImportCompleted after the last folder.
    /// </summary>
    public class PhotoImporterMultiFolderOutward : PhotoImporterOutward
    {
        /// <summary>
        /// Holds the folders not yet started. The constructor dequeues the first one.
        /// </summary>
        private readonly Queue<ImportEventArgs> _folders = new Queue<ImportEventArgs>();

        public new event EventHandler ImportCompleted;

        public PhotoImporterMultiFolderOutward(Control owner, string destDirPath, string[] filePaths, string[] checksumCodes)
        {
            List<string> folders = new List<string>();
            Dictionary<string, List<int>> files = new Dictionary<string, List<int>>();
            for (int i = 0; i < filePaths.Length; i++)
            {
                string folder = Path.GetDirectoryName(filePaths[i]);
                if (!files.ContainsKey(folder))
                {
                    folders.Add(folder);
                    files[folder] = new List<int>();
                }
                // filePaths and checksumCodes are parallel, linked by i. For example, "a\1.jpg",
                // "b\2.jpg" and "a\3.jpg" give folder a [0, 2] and folder b [1], and a is queued
                // first.
                files[folder].Add(i);
            }
            foreach (string folder in folders)
            {
                List<int> index = files[folder];
                _folders.Enqueue(new ImportEventArgs(folder, destDirPath, index.ConvertAll(i => Path.GetFileName(filePaths[i])).ToArray(),
                    index.ConvertAll(i => checksumCodes[i]).ToArray(), false, PCCfgObject.EraseCameraVideosAfterImport));
            }

            BindData();
            base.ImportCompleted += OnFolderCompleted;
            // Started from the owner's message loop, so the caller subscribes to the events first.
            ImportEventArgs first = _folders.Dequeue();
            owner.BeginInvoke((MethodInvoker)delegate
            {
                Import(owner, first.SourceDirPath, destDirPath, first.FileNames, first.ChecksumCodes, first.DeleteFlag);
            });
        }

        private void OnFolderCompleted(object sender, ImportEventArgs e)
        {
            // A folder that ends SourceNotFound or Stoped drops the remaining folders, and
            // ImportCompleted is still raised.
            if (_folders.Count > 0 && e.ImportStatus == ImportStatus.Completed)
            {
                DoWork(_folders.Dequeue());
                return;
            }
            if (ImportCompleted != null)
                ImportCompleted(this, EventArgs.Empty);
        }
    }
}
