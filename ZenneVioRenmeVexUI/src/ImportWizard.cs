/*
 * Shows video files from either all import drives or a folder the user picks, and copies the
 * chosen ones into a folder named by today's date under the all-users folder. Loading runs as a
 * chain. SelectDevice or AddDrive fills m_DirList through recursive AddDirectory,
 * LoadNextDirectory hands one folder at a time to a PhotoImporter, and OnLoadExtendCompleted calls
 * LoadNextDirectory again until the queue runs out, then refreshes the viewer. Importing starts
 * from the import button, and iImportTask counts the running copies. Importer callbacks are
 * marshalled to the UI thread with Invoke before they touch controls. Three overlays are set after
 * each step from the viewer's file count, .avi presence and a fixed USB device lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils;
using Common = ZenneVio.RenmeVex.ImageLib.Common;
using MediaFileList = ZenneVio.RenmeVex.Utils.Common.MediaFileList;

namespace ZenneVio.RenmeVex.UI
{
    public class ImportWizard : BaseForm
    {
        /// <summary>
        /// Signatures used to marshal importer callbacks onto the UI thread with Invoke.
        /// </summary>
        delegate void CloseWindowHandle(object sender);
        delegate void CopyVideoError(object sender);

        /// <summary>
        /// Source mode. RemovableDriver walks every import drive recursively; FolderOnDisk loads
        /// only the files picked in a file dialog.
        /// </summary>
        public enum DeviceType
        {
            RemovableDriver,
            FolderOnDisk
        }

        /// <summary>
        /// Roots and loaded folders whose union is handed to the viewer as DirectoryFilter. The
        /// constructor seeds it with the import drives, LoadNextDirectory moves each loaded folder
        /// to its end, and RemoveDrive prunes it.
        /// </summary>
        private List<string> m_SourceDirList = new List<string>();
        /// <summary>
        /// Queue of folders with supported media for the current walk, read through m_Index. It is
        /// rebuilt by LoadExtendDirectories and LoadExtendDirectory, and appended to by AddDrive
        /// while a walk is still running.
        /// </summary>
        private List<string> m_DirList;
        
        /// <summary>
        /// The all-users folder, which is the parent of the destination folder.
        /// </summary>
        private string m_TempDirPath;
        /// <summary>
        /// Computed once in the constructor, so every import from this window goes to the same
        /// dated folder, even if the date changes while the window is open.
        /// </summary>
        private string m_DestDirPath;
        /// <summary>
        /// Next position in m_DirList for LoadNextDirectory.
        /// </summary>
        private int m_Index;
        /// <summary>
        /// Starts at RemovableDriver, the enum's first value. SelectDevice assigns it only at its
        /// end, so during the constructor's call the old value still applies.
        /// </summary>
        private DeviceType m_SelectedDeviceType;

        /// <summary>
        /// Picks the folder-on-disk start, the visibility of the Open panel, and the tooltip and
        /// info texts in GetResources.
        /// </summary>
        private bool m_IsParentControl = true;

        /// <summary>
        /// Created in ImportWizard_Load, so drive changes before the window loads are not reported.
        /// </summary>
        private DigitalCameraDevice m_DriveDetector;

        /// <summary>
        /// Overlay for a source that holds no video files. It is not created by
        /// InitializeComponent, so the constructor adds, places and hides it.
        /// </summary>
        private NoVideoCamera noAviFiles = new NoVideoCamera();

        /// <summary>
        /// Overlay for a source whose videos are all filtered out as already imported;
        /// OnLoadExtendCompleted decides it after the last folder load.
        /// </summary>
        private NoNewVideos noNewVideos = new NoNewVideos();

        /// <summary>
        /// Folder-load progress controls still running; their count offsets the next one downward
        /// in CreateImporter.
        /// </summary>
        private List<PhotoImporter> m_PhotoImportList;
        /// <summary>
        /// Outward copy progress controls still running, stacked the same way by
        /// CreateImporterOutward.
        /// </summary>
        private List<PhotoImporterOutward> m_PhotoImportOutwardList;
        private string[] m_SupportMediaFormatForDevice;
        private string m_SupportMediaFormatForFolder;
        /// <summary>
        /// One entry per queued folder with media; counts loads still outstanding.
        /// </summary>
        private List<string> m_PendingDirList = new List<string>();

        /// <summary>
        /// Order matters here. GetResources reads m_IsParentControl, and the media patterns,
        /// m_SourceDirList and m_DestDirPath must all be set before SelectDevice starts loading
        /// from them.
        /// </summary>
        public ImportWizard(bool isParentControl)
        {
            InitializeComponent();

            // Both overlays are added here by hand, because InitializeComponent only builds the
            // designer controls.
            this.Controls.Add(noAviFiles);
            // Overlays are centred horizontally and share the vertical slot of
            // deviceNotConnected, so at most one of them should be visible at a time.
            noAviFiles.Location = new Point((this.Width - noAviFiles.Width) / 2,
                deviceNotConnected.Location.Y);

            noAviFiles.Visible = false;


            this.Controls.Add(noNewVideos);
            noNewVideos.Location = new Point((this.Width - noNewVideos.Width) / 2,
                deviceNotConnected.Location.Y);
            noNewVideos.Visible = false;

            m_PhotoImportList = new List<PhotoImporter>();
            m_PhotoImportOutwardList = new List<PhotoImporterOutward>();

            m_IsParentControl = isParentControl;
            // The panel with the Open button is visible only in parent mode.
            pnlForParentControl.Visible = m_IsParentControl;

            GetResources();

            m_DirList = new List<string>();
            // Entries are '|' separated and used as file search patterns for the directory walk.
            m_SupportMediaFormatForDevice = ParentControlCfg.GetCfgValue("SupportMediaFormatForDevice").Split('|');
            // Passed straight to OpenFileDialog.Filter, so it must be in "description|pattern"
            // pairs or the dialog throws ArgumentException.
            m_SupportMediaFormatForFolder = ParentControlCfg.GetCfgValue("SupportMediaFormatForFolder");

            // Copies the import drive roots into the source list; the removable walk in
            // SelectDevice starts from these entries.
            List<string> list = new List<string>();
            list = Common.GetImportDrives();
            for (int i = 0; i < list.Count; i++)
            {
                m_SourceDirList.Add(list[i]);
            }

            m_TempDirPath = Folder.GetAllUserFolder();
            System.Globalization.DateTimeFormatInfo dt = new ResourceCulture().CI.DateTimeFormat;

            // The destination folder is named by the culture's long date with the weekday removed.
            // Both "dddd, " and "dddd " are stripped, so a pattern such as "dddd, MMMM d, yyyy"
            // becomes "MMMM d, yyyy".
            m_DestDirPath = Path.Combine(m_TempDirPath,
                DateTime.Now.ToString(dt.LongDatePattern.Replace("dddd, ", "").Replace("dddd ", ""),
                   new ResourceCulture().CI));
            // The viewer is bound before SelectDevice, which clears, filters and fills it.
            m_PhotoViewer.BindData();

            
            // The parent build opens the folder picker during construction, before the window is
            // shown.
            if (m_IsParentControl)
            {
                SelectDevice(DeviceType.FolderOnDisk);
            }
            else
            {
                SelectDevice(DeviceType.RemovableDriver);
            }

            // With no import drives the missing-device overlay decides what is shown, so the
            // no-video overlay SelectDevice may have raised is hidden.
            if (Common.GetImportDrives().Count <= 0)
                noAviFiles.Visible = false;
        }      


        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The viewer is disposed after base close handling has run.
            m_PhotoViewer.Dispose();
        }
        /// <summary>
        /// Outward imports started but not yet finished. ImportFromExtend raises it, and
        /// OnImportCompleted, importer_TransferVideoExceptionHandle and MultiFolderImportCompleted
        /// lower it.
        /// </summary>
        private int iImportTask;
        /// <summary>
        /// Whether the current source holds any .avi file; set by SelectDevice and AddDrive.
        /// </summary>
        private bool isHaveFiles;

        /// <summary>
        /// Builds the progress control for one folder load, named after the folder path. It is
        /// recorded in m_PhotoImportList so OnLoadExtendCompleted can find and remove it.
        /// </summary>
        private PhotoImporter CreateImporter(string name)
        {
            PhotoImporter importer = new PhotoImporter();
            importer.Name = "VideosImporter_" + name;
            // Centred over the viewer and stacked by the number of importers still listed. With
            // the viewer at 33,75 sized 643x354 and an importer of 200x60, the first sits at
            // 254,222 and the second at 254,282.
            importer.Left = (m_PhotoViewer.Width - importer.Width) / 2 + m_PhotoViewer.Left;
            importer.Top = (m_PhotoViewer.Height - importer.Height) / 2 + m_PhotoViewer.Top
                + m_PhotoImportList.Count * importer.Height;
            importer.BindData();
            importer.Visible = true;

            m_PhotoImportList.Add(importer);

            return importer;
        }
        /// <summary>
        /// Same layout as CreateImporter, but stacked by m_PhotoImportOutwardList; used for copying
        /// the selection to the destination.
        /// </summary>
        private PhotoImporterOutward CreateImporterOutward(string name)
        {
            PhotoImporterOutward imp = new PhotoImporterOutward();
            imp.Name = "VideosImporter_" + name;
            imp.Left = (m_PhotoViewer.Width - imp.Width) / 2 + m_PhotoViewer.Left;
            imp.Top = (m_PhotoViewer.Height - imp.Height) / 2 + m_PhotoViewer.Top
                + m_PhotoImportOutwardList.Count * imp.Height;
            imp.BindData();
            imp.Visible = true;

            m_PhotoImportOutwardList.Add(imp);

            return imp;
        }

        /// <summary>
        /// The cancel flag is global, so it is cleared here, as the window loads, before any import
        /// from it can start.
        /// </summary>
        private void ImportWizard_Load(object sender, EventArgs e)
        {
            // Each new window starts with the cancel flag cleared.
            SysParas.CancelImportedManual = false;
            Trace.Information("import wizard window init, set flag CancelImportedManual = false ");

            m_DriveDetector = new DigitalCameraDevice();
            // Plug and remove events reach AddDrive and RemoveDrive through the two handlers
            // below.
            m_DriveDetector.DevicePlugin += new DigitalCameraDevice.DeviceEventHandler(m_DriveDetector_DevicePlugin);
            m_DriveDetector.DeviceRemove += new DigitalCameraDevice.DeviceEventHandler(m_DriveDetector_DeviceRemove);

        }
        private void OnCameraArrived(object sender, CameraDetectorEventArgs e)
        {
            AddDrive(e.DeviceID);
        }

        private void OnCameraRemoved(object sender, CameraDetectorEventArgs e)
        {
            RemoveDrive(e.DeviceID);
        }

        private void OnDeviceArrived(object sender, DriveDetectorEventArgs e)
        {
            AddDrive(e.Drive);
        }

        private void OnDeviceRemoved(object sender, DriveDetectorEventArgs e)
        {
            RemoveDrive(e.Drive);
        }

        private void m_DriveDetector_DevicePlugin(object sender, DriveDetectorEventArgs e)
        {
            AddDrive(e.Drive);
        }

        /// <summary>
        /// After the drive is dropped, the detector reloads its device list.
        /// </summary>
        private void m_DriveDetector_DeviceRemove(object sender, DriveDetectorEventArgs e)
        {
            RemoveDrive(e.Drive);
            m_DriveDetector.ReloadDevice();
        }

        /// <summary>
        /// Queues a newly plugged drive only in removable mode and only when it is not already a
        /// source root. Then isHaveFiles and the overlays are recomputed from that drive alone. The
        /// drive itself is not added to m_SourceDirList here; LoadNextDirectory adds each folder on
        /// it that holds media.
        /// </summary>
        private void AddDrive(string drive)
        {
            if (!m_SourceDirList.Contains(drive) && m_SelectedDeviceType == DeviceType.RemovableDriver)
            {
                // A walk is still in progress when m_Index has not reached the end of m_DirList.
                // The new drive is then appended so the running chain reaches it; otherwise a
                // fresh walk is started for this drive alone.
                if (m_Index < m_DirList.Count)
                    AddDirectory(drive, true);
                else
                    LoadExtendDirectory(drive, true);
            }

            // This replaces any earlier isHaveFiles value, so it now reflects only the new drive.
            bool flag = DirectoryExistAviFile(drive);
            isHaveFiles = flag;
            // The three overlays are set together; with files present, only the missing-device one
            // is hidden and the others keep their state.
            if (!flag && Win32Usb.FindUsbByVidPid("0813", "100F"))
            {
                this.deviceNotConnected.Visible = false;
                noAviFiles.Visible = true;
                noNewVideos.Visible = false;
            }
            else if (!flag && !Win32Usb.FindUsbByVidPid("0813", "100F"))
            {
                deviceNotConnected.Visible = true;
                noAviFiles.Visible = false;
                noNewVideos.Visible = false;
            }
            else
            {
                deviceNotConnected.Visible = false;
            }
        }

        /// <summary>
        /// Drops the reported drive's entries and refreshes the view in removable mode. In both
        /// modes it then resets the overlays from what the viewer still holds.
        /// </summary>
        private void RemoveDrive(string drive)
        {
            if (this.m_SelectedDeviceType == DeviceType.RemovableDriver)
            {
                // With no import drives left, every source is dropped, not just the one reported.
                if (Common.GetImportDrives().Count == 0)
                {
                    m_SourceDirList.Clear();
                }
                // Walks backwards so RemoveAt does not shift an unvisited entry into the current
                // index. IndexOf matches any entry containing the drive string, so subfolders
                // under that root go too.
                for (int i = m_SourceDirList.Count - 1; i >= 0; i--)
                {
                    if (m_SourceDirList[i].IndexOf(drive) > -1)
                    {
                        m_SourceDirList.RemoveAt(i);
                    }
                }
                // The filter is reassigned so that ShowPhotos rebuilds the view from the remaining
                // sources only.
                m_PhotoViewer.DirectoryFilter = m_SourceDirList;
                ShowPhotos();
            }


            // Both video overlays are hidden first, so at most the missing-device overlay is left
            // showing.
            noAviFiles.Visible = false;
            noNewVideos.Visible = false;

            // The missing-device overlay appears only when the viewer is empty and the fixed USB
            // device is also absent; BringToFront puts it above the viewer.
            if (m_PhotoViewer.GetAllFiles().Count == 0
                && !Win32Usb.FindUsbByVidPid("0813", "100F"))
            {
                this.deviceNotConnected.BringToFront();
                deviceNotConnected.Visible = true;
            }
            else
            {
                deviceNotConnected.Visible = false;
            }
        }

        /// <summary>
        /// Starts a recursive walk over several roots. Only the first folder load begins here; the
        /// rest follow from OnLoadExtendCompleted.
        /// </summary>
        private void LoadExtendDirectories(List<string> sourDirList, bool recursive)
        {
            // Resets the cursor and the list before filling, so LoadNextDirectory starts from the
            // first entry and folders loaded before are not walked again.
            m_Index = 0;
            m_DirList = new List<string>();
            AddDirectories(sourDirList, recursive);
            LoadNextDirectory();
        }

        /// <summary>
        /// Single-root counterpart, used by AddDrive when no walk is running.
        /// </summary>
        private void LoadExtendDirectory(string sourDirPath, bool recursive)
        {
            m_Index = 0;
            // A new list means only this drive's tree is walked.
            m_DirList = new List<string>();
            AddDirectory(sourDirPath, recursive);
            LoadNextDirectory();
        }

        private void AddDirectories(List<string> sourDirList, bool recursive)
        {
            foreach (String path in sourDirList)
            {
                AddDirectory(path, recursive);
            }
        }

        /// <summary>
        /// Depth-first, parent before children, so m_DirList lists a folder ahead of its
        /// subfolders. Empty or missing paths are ignored.
        /// </summary>
        private void AddDirectory(string dirPath, bool recursive)
        {
            if (string.IsNullOrEmpty(dirPath) || !Common.DirectoryExists(dirPath))
            {
                return;
            }

            // Only folders that directly hold a supported file are queued, but recursion still
            // descends into every subfolder.
            if (Common.GetFiles(dirPath, m_SupportMediaFormatForDevice).Length > 0)
            {
                // Each queued folder also goes into m_PendingDirList, which gives that list one
                // entry per folder load that will complete.
                lock (m_DirList)
                {
                    m_DirList.Add(dirPath);
                }
                lock (m_PendingDirList)
                {
                    m_PendingDirList.Add(dirPath);
                }
            }

            if (recursive)
            {
                // A null result from GetDirectories is tolerated and ends the descent.
                string[] dirs = Common.GetDirectories(dirPath);
                if (dirs != null)
                {
                    foreach (String dir in dirs)
                    {
                        AddDirectory(dir, recursive);
                    }
                }
            }
        }

        /// <summary>
        /// Appends bare names, not full paths, because importers receive the folder and the names
        /// as separate arguments.
        /// </summary>
        private void AddFiles(ref List<string> list, string dirPath, string[] searchPatterns)
        {
            if (!Common.DirectoryExists(dirPath))
            {
                return;
            }

            string[] files = Common.GetFiles(dirPath, searchPatterns);

            foreach (string filePath in files)
            {
                // Keeps the file name only; a path without a separator is kept whole, because
                // LastIndexOf gives -1.
                list.Add(filePath.Substring(filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1));
            }
        }

        /// <summary>
        /// Returns true when a folder load has been started and false once the queue is exhausted;
        /// OnLoadExtendCompleted uses false as the cue to refresh the view.
        /// </summary>
        private bool LoadNextDirectory()
        {
            if (m_Index < m_DirList.Count)
            {
                // Loads one directory per call and returns; OnLoadExtendCompleted calls back in
                // for the next, so folders are imported strictly one after another.
                string sourDirPath = m_DirList[m_Index++];
                string destDirPath = m_DestDirPath;

                List<string> files = new List<string>();
                // The folder is listed again at load time, and the result decides whether it is
                // loaded or skipped.
                AddFiles(ref files, sourDirPath, m_SupportMediaFormatForDevice);

                if (files.Count > 0)
                {
                    // Remove then Add moves the path to the end and keeps m_SourceDirList free of
                    // duplicates.
                    if (m_SourceDirList.Contains(sourDirPath))
                    {
                        m_SourceDirList.Remove(sourDirPath);
                    }
                    m_SourceDirList.Add(sourDirPath);
                    // The viewer filter grows as each folder is loaded, so thumbnails can appear
                    // folder by folder.
                    m_PhotoViewer.DirectoryFilter = m_SourceDirList;

                    LoadExtendFiles(sourDirPath, destDirPath, files.ToArray());

                    return true;
                }
                else
                {
                    // Directories with no matching files are skipped by recursion, one level per
                    // consecutive empty entry.
                    return LoadNextDirectory();
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// cleanDir is passed through to ImportExtend. The folder pick in SelectDevice passes true;
        /// the directory walk uses the overload below, which passes false.
        /// </summary>
        private void LoadExtendFiles(string sourDirPath, string destDirPath, string[] fileNames, bool cleanDir)
        {
            // Disabled while a load runs; OnLoadExtendCompleted re-enables both.
            btnImport.Enabled = false;
            btnSelectDevice.Enabled = false;

            PhotoImporter importer = CreateImporter(sourDirPath);
            // The handler is attached before ImportExtend runs, so a completion raised during that
            // call still reaches OnLoadExtendCompleted.
            importer.ImportExtendCompleted += new ImportEventHandler(OnLoadExtendCompleted);
            importer.ImportExtend(this, sourDirPath, destDirPath, fileNames, cleanDir);
        }

        private void LoadExtendFiles(string sourDirPath, string destDirPath, string[] fileNames)
        {
            LoadExtendFiles(sourDirPath, destDirPath, fileNames, false);
        }

        /// <summary>
        /// Copies the viewer's selection into m_DestDirPath. When the viewer reports more than one
        /// selection group, the multi-folder importer is used; otherwise a single outward importer
        /// copies from the current directory.
        /// </summary>
        private void ImportFromExtend()
        {
            List<MediaFileList> fileList = m_PhotoViewer.GetAllSelectedFilesOfView();
            string destDirPath = m_DestDirPath;
            string sourDirPath = m_PhotoViewer.GetCurrentDirectoryPath();
            // An empty current directory means nothing can be imported, so the window just closes.
            if (sourDirPath == string.Empty)
            {
                Close();
                return;
            }

            // The dated destination folder is created on the first import that needs it.
            if (!System.IO.Directory.Exists(destDirPath))
            {
                System.IO.Directory.CreateDirectory(destDirPath);
            }
            string[] photosToImport = m_PhotoViewer.GetSelectedFiles().GetFileNames();
            string[] checksumCodes = m_PhotoViewer.GetSelectedFiles().GetChecksumCodes();

            if (fileList.Count > 1)
            {
                List<string> filePathList = new List<string>();
                List<string> checksumCodeList = new List<string>();

                // Groups with no files are skipped, so the pairwise lists hold only real entries.
                foreach (MediaFileList perList in fileList)
                {
                    if (perList.Count > 0)
                    {
                        // Paths and checksum codes are added pairwise, so index i in both lists
                        // always refers to the same file.
                        for (int iIndex = 0; iIndex < perList.Count; iIndex++)
                        {
                            filePathList.Add(perList.GetFilePaths()[iIndex]);
                            checksumCodeList.Add(perList.GetChecksumCodes()[iIndex]);
                        }
                    }
                }

                if (filePathList.Count > 0)
                {
                    // Each started import adds one task; completion and error handlers subtract
                    // one. OnImportCompleted closes the window when the count reaches zero.
                    iImportTask++;
                    this.btnImport.Enabled = false;

                    // The multi-folder importer receives all its work in the constructor. It is
                    // positioned like the outward importers, offset by the outward list's count.
                    PhotoImporterMultiFolderOutward importer = new PhotoImporterMultiFolderOutward(
                    this,
                    destDirPath,
                    filePathList.ToArray(),
                    checksumCodeList.ToArray());
                    importer.ImportCompleted += new EventHandler(MultiFolderImportCompleted);
                    importer.TransferVideoExceptionHandle += new EventHandler(importer_TransferVideoExceptionHandle);
                    importer.Left = (m_PhotoViewer.Width - importer.Width) / 2 + m_PhotoViewer.Left;
                    importer.Top = (m_PhotoViewer.Height - importer.Height) / 2 + m_PhotoViewer.Top
                        + m_PhotoImportOutwardList.Count * importer.Height;
                }
                else
                {
                    Close();
                }
            }
            else
            {
                // Single-list case: nothing selected closes the window without starting a task.
                if (photosToImport == null || photosToImport.Length == 0)
                {
                    Close();
                    return;
                }

                iImportTask++;

                btnImport.Enabled = false;
                // Created through CreateImporterOutward, so OnImportCompleted can find it in
                // m_PhotoImportOutwardList and remove it.
                PhotoImporterOutward importer = CreateImporterOutward(sourDirPath);
                importer.ImportCompleted += new ImportEventHandler(OnImportCompleted);
                importer.TransferVideoExceptionHandle += new EventHandler(importer_TransferVideoExceptionHandle);
                // The erase-after-import setting is passed on to the importer.
                importer.Import(this, sourDirPath, destDirPath, photosToImport, checksumCodes,
                    PCCfgObject.EraseCameraVideosAfterImport);
            }
        }

        /// <summary>
        /// Re-filters the view, hiding videos already imported when that setting is on, and selects
        /// the first folder. It runs after every source change and after the last folder load.
        /// </summary>
        private void ShowPhotos()
        {
            m_PhotoViewer.ShowNotImported(PCCfgObject.HideVideoAlreadyImported);
            m_PhotoViewer.SelectFirstDirectory();
        }

        private void OnImportCompleted(object sender, ImportEventArgs e)
        {
            // Importers may raise this off the UI thread. The call is marshalled back because the
            // handler touches controls, and Invoke waits until it has run.
            if (base.InvokeRequired)
            {
                ImportEventHandler handle = OnImportCompleted;
                base.Invoke(handle, new object[] { sender, e });
                return;
            }

            // The counter update and the control removal run under the form's lock.
            lock (this)
            {
                iImportTask--;

                // A stopped import still counts as finished: the message is shown and the task
                // count still drops.
                if (e.ImportStatus == ImportStatus.Stoped)
                {
                   MessageBoxEx.Show(Resources.Strings.ImportCancel);
                }
                PhotoImporterOutward importer = (PhotoImporterOutward)sender;

                // The finished importer is dropped from the list, so later outward importers stack
                // from the top again.
                m_PhotoImportOutwardList.Remove(importer);
                this.Controls.Remove(importer);

                if (iImportTask == 0)
                {
                    btnImport.Enabled = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. The window closes on the first transfer error, whatever other
        /// imports are still counted.
        /// </summary>
        private void ShowCopyExceptionMsg(object sender)
        {
            PhotoImporterOutward importer = (PhotoImporterOutward)sender;
            // Unsubscribed before the window closes, so this importer cannot report into it again.
            importer.TransferVideoExceptionHandle -= importer_TransferVideoExceptionHandle;
            m_PhotoImportOutwardList.Remove(importer);
            this.Controls.Remove(importer);
            MessageBoxEx.Show(Resources.Strings.TheTransferWasInterruptedAndCannotComplete);
            Close();
        }

        void importer_TransferVideoExceptionHandle(object sender, EventArgs e)
        {
            // The count is lowered on the raising thread, and the message is then shown on the UI
            // thread.
            iImportTask--;
            if (base.InvokeRequired)
            {
                CopyVideoError ce = new CopyVideoError(ShowCopyExceptionMsg);
                base.Invoke(ce, new object[] { sender });
                return;
            }
            ShowCopyExceptionMsg(sender);
        }

        /// <summary>
        /// Closes on multi-folder completion without consulting iImportTask.
        /// </summary>
        private void CloseWindow(object sender)
        {
            PhotoImporterMultiFolderOutward importer = (PhotoImporterMultiFolderOutward)sender;
            this.Controls.Remove(importer);
            this.Close();
        }

        /// <summary>
        /// Finishes one folder load. It removes the load's progress control and re-enables the
        /// buttons, then either continues the walk or refreshes the view, and finally sets the
        /// overlays.
        /// </summary>
        private void OnLoadExtendCompleted(object sender, ImportEventArgs e)
        {
            if (base.InvokeRequired)
            {
                ImportEventHandler handle = OnLoadExtendCompleted;
                base.Invoke(handle, new object[] { sender, e });
                return;
            }

            if (e.ImportStatus == ImportStatus.Stoped)
            {
                MessageBoxEx.Show(Resources.Strings.ImportCancel);
            }
            // Both importer kinds are accepted, matched by runtime type; any other sender removes
            // nothing.
            if (sender is PhotoImporter)
            {
                PhotoImporter importer = (PhotoImporter)sender;
                m_PhotoImportList.Remove(importer);
                this.Controls.Remove(importer);
            }
            else if (sender is PhotoImporterOutward)
            {
                PhotoImporterOutward importer = (PhotoImporterOutward)sender;
                m_PhotoImportOutwardList.Remove(importer);
                this.Controls.Remove(importer);
            }

            // Re-enabled between chained loads too, because LoadExtendFiles disables them again
            // for the next folder.
            btnImport.Enabled = true;
            btnSelectDevice.Enabled = true;

            // In removable mode the view is refreshed only after the last queued directory has
            // loaded.
            if (m_SelectedDeviceType == DeviceType.RemovableDriver)
            {
                if (!LoadNextDirectory())
                {
                    ShowPhotos();
                }
            }
            else if (m_SelectedDeviceType == DeviceType.FolderOnDisk)
            {
                ShowPhotos();
            }

            // Every file in the refreshed view is selected, so the import button copies all of
            // them unless the user deselects some.
            m_PhotoViewer.SelectAllFiles(true);

            if (m_PhotoViewer.GetAllFiles().Count == 0
                && !Win32Usb.FindUsbByVidPid("0813", "100F"))
            {
                deviceNotConnected.Visible = true;
                noAviFiles.Visible = false;
            }
            else
            {
                deviceNotConnected.Visible = false;

                // m_PendingDirList holds one entry per queued folder that has media, and each completed
                // load drops one. The "no new videos" verdict is made only when the last one
                // finishes. With three folders queued, the first two completions each remove an
                // entry and the third clears the list and decides.
                if (m_PendingDirList.Count > 1)
                {
                    m_PendingDirList.RemoveAt(0);
                }
                else
                {
                    m_PendingDirList.Clear();
                    // isHaveFiles with an empty viewer means video files exist on the source but
                    // none are left to show after the not-imported filter.
                    if (isHaveFiles && m_PhotoViewer.GetAllFiles().Count == 0)
                    {
                        noNewVideos.Visible = true;
                        noNewVideos.BringToFront();
                    }
                    else
                    {
                        noNewVideos.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// The count is lowered first; the window then closes on the UI thread through CloseWindow.
        /// </summary>
        void MultiFolderImportCompleted(object sender, EventArgs e)
        {
            iImportTask--;
            if (base.InvokeRequired)
            {
                CloseWindowHandle handle = CloseWindow;
                base.Invoke(handle, new object[] { sender });
                return;
            }
            CloseWindow(sender);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            ImportFromExtend();
        }
        private void chkHide_CheckedChanged(object sender, EventArgs e)
        {
            ShowPhotos();
        }
        private void tsmiRemovableDriver_Click(object sender, EventArgs e)
        {
            // Reselecting removable mode would clear and reload the view, so it is ignored. Folder
            // mode has no such guard, so every pick opens the dialog again.
            if (m_SelectedDeviceType == DeviceType.RemovableDriver)
                return;

            SelectDevice(DeviceType.RemovableDriver);
        }
        private void tsmiFolderOnDisk_Click(object sender, EventArgs e)
        {
            SelectDevice(DeviceType.FolderOnDisk);
        }

        /// <summary>
        /// Switches the source mode and starts loading from it. Removable mode scans every source
        /// root for .avi files; folder mode asks for files in a dialog. Either way the overlays are
        /// reset afterwards.
        /// </summary>
        private void SelectDevice(DeviceType selectedType)
        {
            // Clears the previous source's thumbnails and pending folder count before loading
            // another.
            m_PhotoViewer.RemoveAllNotImport();
            m_PendingDirList.Clear();
            ShowPhotos();
            if (selectedType == DeviceType.RemovableDriver)
            {
                isHaveFiles = false;
                foreach (var item in m_SourceDirList)
                {
                    try
                    {
                        // Stops at the first root holding any .avi file. A root that throws, for
                        // example one removed meanwhile, is logged and the next is tried.
                        isHaveFiles = Directory.GetFiles(item, "*.avi", SearchOption.AllDirectories).Length + Directory.GetFiles(item, "*.AVI", SearchOption.AllDirectories).Length > 0;
                        if (isHaveFiles)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.Error("SelectDevice-->load usb files", ex);
                    }

                }
                // The directory walk runs only when a video was found; otherwise the no-video
                // overlay is raised.
                if (isHaveFiles)
                    LoadExtendDirectories(m_SourceDirList, true);
                else
                {
                    noAviFiles.Visible = true;
                    noAviFiles.BringToFront();
                }

            }
            else if (selectedType == DeviceType.FolderOnDisk)
            {
                // Multiselect allows several files, and RestoreDirectory returns the process's
                // current directory to its old value after the dialog. The dialog is disposed
                // explicitly below.
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = true;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Filter = m_SupportMediaFormatForFolder;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // All files picked in one dialog share a folder, so the first file's directory
                    // serves for all of them.
                    string sourDirPath = openFileDialog.FileName.Substring(0, openFileDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar));
                    string[] files = GetFileNames(openFileDialog.FileNames);
                    // Repaints the form now that the dialog has closed, before the load begins.
                    this.Update();
                    // "E:" alone means the current directory on that drive; the trailing backslash
                    // makes it the drive root.
                    if (sourDirPath.EndsWith(":"))
                    {
                        sourDirPath += "\\";
                    }
                    if (files.Length > 0)
                    {
                        // The viewer is given the chosen folder path directly, not
                        // m_SourceDirList.
                        m_PhotoViewer.DirectoryFilter = sourDirPath;
                        LoadExtendFiles(sourDirPath, m_DestDirPath, files, true);
                    }
                }
                openFileDialog.Dispose();
            }

            // The mode is recorded after loading has been started; AddDrive, RemoveDrive and the
            // completion handler consult it.
            m_SelectedDeviceType = selectedType;

            if (m_PhotoViewer.GetAllFiles().Count == 0
                && !Win32Usb.FindUsbByVidPid("0813", "100F"))
            {
                deviceNotConnected.Visible = true;
                noAviFiles.Visible = false;
            }
            else
            {
                deviceNotConnected.Visible = false;
            }
        }
        /// <summary>
        /// Recursive search of the whole tree. Only the upper-case pattern is passed, whereas
        /// SelectDevice adds counts for both cases.
        /// </summary>
        private bool DirectoryExistAviFile(string dirPath)
        {
            
            bool result = false;
            try
            {
                // Any exception, such as a drive removed mid-scan, counts as no files.
                result = Directory.GetFiles(dirPath, "*.AVI", SearchOption.AllDirectories).Length > 0;
            }
            catch (Exception ex)
            {
                Trace.Error("DirectoryExistAviFile", ex);
            }            
            return result;
        }
        /// <summary>
        /// Strips each path to its file name; for example, C:\v\a.avi becomes a.avi.
        /// </summary>
        private string[] GetFileNames(string[] fileNames)
        {
            // The output has the same length and order as the input.
            string[] files = new string[fileNames.Length];
            for (int i = 0; i < fileNames.Length; i++)
            {
                int index = fileNames[i].LastIndexOf(Path.DirectorySeparatorChar);
                files[i] = fileNames[i].Substring(index + 1);
            }

            return files;
        }

        /// <summary>
        /// Sets the resource culture first so that every lookup below uses it, then widens
        /// lblImport for that culture.
        /// </summary>
        private void GetResources()
        {
            ResourceCulture culture = new ResourceCulture();
            Resources.Strings.Culture = culture.CI;

            labelTitle.Text = Resources.Strings.ImportWizard;
            this.Text = Resources.Strings.ImportWizard;
            toolTip1.SetToolTip(btnClose, Resources.Strings.CloseandCancel);
            lblImport.Text = Resources.Strings.ImportVideoButton;           

            // Outside parent mode, the info label points the user to parental controls for other
            // folders; in parent mode it is cleared.
            if (!m_IsParentControl)
            {
                toolTip1.SetToolTip(btnImport, Resources.Strings.Importfromcamera);
                lblInfo.Text = Resources.Strings.GotoParentControl;
            }
            else
            {
                toolTip1.SetToolTip(btnImport, Resources.Strings.ImportPhotos);
                lblInfo.Text = string.Empty;
            }

            UpdateUIByCulture();
        }

        private void UpdateUIByCulture()
        {
            // Cultures not listed, like en-US, keep the designer size of 152 wide at left 461.
            switch (ResourceCulture.strCultureName)
            {
                case "en-US":
                    break;
                case "de-DE":
                    // The label grows leftwards by as much as it widens, so its right edge stays
                    // at 613. For de-DE, left 461 width 152 becomes left 437 width 176.
                    lblImport.Width = lblImport.Width + 24;
                    lblImport.Left = lblImport.Left - 24;
                    break;
                case "fr-FR":
                case "it-IT":
                case "nl-NL":
                    // For fr-FR, left 461 width 152 becomes left 411 width 202, so the right edge
                    // stays at 613.
                    lblImport.Width = lblImport.Width + 50;
                    lblImport.Left = lblImport.Left - 50;
                    break;
                case "es-ES":
                case "es-AR":
                    lblImport.Width = lblImport.Width + 45;
                    lblImport.Left = lblImport.Left - 45;
                    break;
                case "pt-PT":
                case "pt-BR":
                case "el-GR": //Greek
                    lblImport.Width = lblImport.Width + 75;
                    lblImport.Left = lblImport.Left - 75;
                    break;
            }
        }

        /// <summary>
        /// No mode guard here, unlike tsmiRemovableDriver_Click, so every click opens the folder
        /// dialog and reloads.
        /// </summary>
        private void btnSelectDevice_Click(object sender, EventArgs e)
        {
            SelectDevice(DeviceType.FolderOnDisk);
        }

        //cancel button
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Set before Close so code running during closing sees the cancel; ImportWizard_Load
            // resets it to false.
            SysParas.CancelImportedManual = true;
            Trace.Information("user click cancel button, set CancelImportedManual=true");
            Close();
        }

        private void ImportWizard_MouseMove(object sender, MouseEventArgs e)
        {
            // Confines the cursor to the configured screen area; it is reapplied on every mouse
            // move over the form.
            Cursor.Clip = new Rectangle(0, 0, PCCfgObject.Width, PCCfgObject.Height);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. The literal texts set here are replaced by GetResources, and
        /// lblImport's designer position is the base that UpdateUIByCulture shifts. btnClose is
        /// also the form's CancelButton, so Escape runs btnClose_Click and raises the cancel flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelTitle = new System.Windows.Forms.Label();
            this.cmsSelectDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRemovableDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFolderOnDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlForParentControl = new System.Windows.Forms.Panel();
            this.btnSelectDevice = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnClose = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.m_PhotoViewer = new ZenneVio.RenmeVex.ImageLib.PhotoViewer();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnImport = new ZenneVio.RenmeVex.Controls.BitmapButton();
            this.deviceNotConnected = new DeviceNotConnected();
            this.lblImport = new System.Windows.Forms.Label();
            this.cmsSelectDevice.SuspendLayout();
            this.pnlForParentControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(84, 20);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(213, 20);
            this.labelTitle.TabIndex = 7;
            this.labelTitle.Text = "Copy Videos to Computer";
            // 
            // cmsSelectDevice
            // 
            this.cmsSelectDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRemovableDriver,
            this.tsmiFolderOnDisk});
            this.cmsSelectDevice.Name = "cmsSelectDevice";
            this.cmsSelectDevice.Size = new System.Drawing.Size(168, 48);
            // 
            // tsmiRemovableDriver
            // 
            this.tsmiRemovableDriver.Name = "tsmiRemovableDriver";
            this.tsmiRemovableDriver.Size = new System.Drawing.Size(167, 22);
            this.tsmiRemovableDriver.Text = "Removable Driver";
            this.tsmiRemovableDriver.Click += new System.EventHandler(this.tsmiRemovableDriver_Click);
            // 
            // tsmiFolderOnDisk
            // 
            this.tsmiFolderOnDisk.Name = "tsmiFolderOnDisk";
            this.tsmiFolderOnDisk.Size = new System.Drawing.Size(167, 22);
            this.tsmiFolderOnDisk.Text = "Folder...";
            this.tsmiFolderOnDisk.Click += new System.EventHandler(this.tsmiFolderOnDisk_Click);
            // 
            // pnlForParentControl
            // 
            this.pnlForParentControl.BackColor = System.Drawing.Color.White;
            this.pnlForParentControl.Controls.Add(this.btnSelectDevice);
            this.pnlForParentControl.Location = new System.Drawing.Point(323, 522);
            this.pnlForParentControl.Name = "pnlForParentControl";
            this.pnlForParentControl.Size = new System.Drawing.Size(201, 30);
            this.pnlForParentControl.TabIndex = 10;
            // 
            // btnSelectDevice
            // 
            this.btnSelectDevice.Active = false;
            this.btnSelectDevice.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSelectDevice.BorderColor = System.Drawing.Color.Maroon;
            this.btnSelectDevice.ButtonBorder = true;
            this.btnSelectDevice.CustomMouseDownSFX = "SFX003";
            this.btnSelectDevice.FlatAppearance.BorderSize = 0;
            this.btnSelectDevice.FocusRectangleEnabled = true;
            this.btnSelectDevice.Image = null;
            this.btnSelectDevice.ImageBorderColor = System.Drawing.Color.Transparent;
            this.btnSelectDevice.ImageBorderEnabled = true;
            this.btnSelectDevice.ImageDropShadow = true;
            this.btnSelectDevice.ImageFocused = null;
            this.btnSelectDevice.ImageInactive = null;
            this.btnSelectDevice.ImageMouseOver = null;
            this.btnSelectDevice.ImageNormal = null;
            this.btnSelectDevice.ImagePressed = null;
            this.btnSelectDevice.InnerBorderColor = System.Drawing.Color.DimGray;
            this.btnSelectDevice.InnerBorderColor_Focus = System.Drawing.Color.Gray;
            this.btnSelectDevice.InnerBorderColor_MouseOver = System.Drawing.Color.Silver;
            this.btnSelectDevice.Location = new System.Drawing.Point(0, 1);
            this.btnSelectDevice.Name = "btnSelectDevice";
            this.btnSelectDevice.OffsetPressedContent = true;
            this.btnSelectDevice.Size = new System.Drawing.Size(86, 28);
            this.btnSelectDevice.StretchImage = false;
            this.btnSelectDevice.TabIndex = 41;
            this.btnSelectDevice.Text = "Open";
            this.btnSelectDevice.TextDropShadow = true;
            this.btnSelectDevice.UseCompatibleTextRendering = true;
            this.btnSelectDevice.UseVisualStyleBackColor = false;
            this.btnSelectDevice.Click += new System.EventHandler(this.btnSelectDevice_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // btnClose
            // 
            this.btnClose.Active = false;
            this.btnClose.BorderColor = System.Drawing.Color.Transparent;
            this.btnClose.ButtonBorder = false;
            this.btnClose.CustomMouseDownSFX = "SFX003";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.FocusRectangleEnabled = true;
            this.btnClose.Image = null;
            this.btnClose.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnClose.ImageBorderEnabled = false;
            this.btnClose.ImageDropShadow = true;
            this.btnClose.ImageFocused = null;
            this.btnClose.ImageInactive = null;
            this.btnClose.ImageMouseOver = Properties.Resources.import_close_bottom_s;
            this.btnClose.ImageNormal = Properties.Resources.import_close_bottom;
            this.btnClose.ImagePressed = null;
            this.btnClose.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnClose.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnClose.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnClose.Location = new System.Drawing.Point(656, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.OffsetPressedContent = true;
            this.btnClose.Size = new System.Drawing.Size(40, 40);
            this.btnClose.StretchImage = false;
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "bitmapButton2";
            this.btnClose.TextDropShadow = true;
            this.toolTip1.SetToolTip(this.btnClose, "111");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // m_PhotoViewer
            // 
            this.m_PhotoViewer.AutoScroll = true;
            this.m_PhotoViewer.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.m_PhotoViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.m_PhotoViewer.ColumnCount = 4;
            this.m_PhotoViewer.ConnectionString = null;
            this.m_PhotoViewer.DirectoryFilter = "*.*";
            this.m_PhotoViewer.EnableMouseWheel = true;
            this.m_PhotoViewer.EnableMultiSelect = true;
            this.m_PhotoViewer.FilterEdit = true;
            this.m_PhotoViewer.FilterImport = false;
            this.m_PhotoViewer.FilterNotFavorite = false;
            this.m_PhotoViewer.FilterPhoto = false;
            this.m_PhotoViewer.FilterProject = false;
            this.m_PhotoViewer.FilterVideo = false;
            this.m_PhotoViewer.FixedThumbnailSize = false;
            this.m_PhotoViewer.HeaderBackColor = System.Drawing.Color.Empty;
            this.m_PhotoViewer.HighLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.m_PhotoViewer.Location = new System.Drawing.Point(33, 75);
            this.m_PhotoViewer.Name = "m_PhotoViewer";
            this.m_PhotoViewer.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.m_PhotoViewer.PhotoAnchor = System.Windows.Forms.AnchorStyles.None;
            this.m_PhotoViewer.RowCount = 5;
            this.m_PhotoViewer.ShadowWidth = 3;
            this.m_PhotoViewer.ShowExtendDir = true;
            this.m_PhotoViewer.ShowFavoriteIcon = false;
            this.m_PhotoViewer.ShowHeader = true;
            this.m_PhotoViewer.ShowShadow = false;
            this.m_PhotoViewer.Size = new System.Drawing.Size(643, 354);
            this.m_PhotoViewer.TabIndex = 8;
            this.m_PhotoViewer.ThumbBackColor = System.Drawing.Color.Empty;
            this.m_PhotoViewer.ThumbFrameColor = System.Drawing.Color.LightGray;
            this.m_PhotoViewer.ThumbMargin = new System.Windows.Forms.Padding(5, 5, 5, 3);
            this.m_PhotoViewer.ThumbnailSize = new System.Drawing.Size(160, 120);
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfo.Location = new System.Drawing.Point(20, 458);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(340, 42);
            this.lblInfo.TabIndex = 11;
            this.lblInfo.Text = "Note: To import videos from a different folder click on parental controls.";
            // 
            // btnImport
            // 
            this.btnImport.Active = false;
            this.btnImport.BorderColor = System.Drawing.Color.Transparent;
            this.btnImport.ButtonBorder = false;
            this.btnImport.CustomMouseDownSFX = "SFX003";
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.FocusRectangleEnabled = true;
            this.btnImport.Image = null;
            this.btnImport.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnImport.ImageBorderEnabled = false;
            this.btnImport.ImageDropShadow = true;
            this.btnImport.ImageFocused = null;
            this.btnImport.ImageInactive = null;
            this.btnImport.ImageMouseOver = Properties.Resources.right_bottom_s;
            this.btnImport.ImageNormal = Properties.Resources.right_bottom;
            this.btnImport.ImagePressed = null;
            this.btnImport.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnImport.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnImport.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnImport.Location = new System.Drawing.Point(622, 447);
            this.btnImport.Name = "btnImport";
            this.btnImport.OffsetPressedContent = true;
            this.btnImport.Size = new System.Drawing.Size(75, 62);
            this.btnImport.StretchImage = false;
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "btnImport";
            this.btnImport.TextDropShadow = true;
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // deviceNotConnected
            // 
            this.deviceNotConnected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.deviceNotConnected.Location = new System.Drawing.Point(66, 217);
            this.deviceNotConnected.Name = "deviceNotConnected";
            this.deviceNotConnected.Size = new System.Drawing.Size(588, 54);
            this.deviceNotConnected.TabIndex = 12;
            this.deviceNotConnected.Visible = false;
            // 
            // lblImport
            // 
            this.lblImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblImport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(176)))), ((int)(((byte)(93)))));
            this.lblImport.Location = new System.Drawing.Point(461, 458);
            this.lblImport.Name = "lblImport";
            this.lblImport.Size = new System.Drawing.Size(152, 50);
            this.lblImport.TabIndex = 13;
            this.lblImport.Text = "Click to copy videos to computer";
            // 
            // ImportWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = Properties.Resources.import_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(709, 529);
            this.Controls.Add(this.lblImport);
            this.Controls.Add(this.deviceNotConnected);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.m_PhotoViewer);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pnlForParentControl);
            this.Controls.Add(this.lblInfo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ImportWizard";
            this.Radius = 15;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ImportWizard";
            this.Load += new System.EventHandler(this.ImportWizard_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ImportWizard_MouseMove);
            this.cmsSelectDevice.ResumeLayout(false);
            this.pnlForParentControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenneVio.RenmeVex.Controls.BitmapButton btnImport;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnClose;
        private System.Windows.Forms.Label labelTitle;
        /// <summary>
        /// Thumbnail grid of the source's videos. Its filter, selection and file count drive most
        /// decisions in this form.
        /// </summary>
        private ZenneVio.RenmeVex.ImageLib.PhotoViewer m_PhotoViewer;
        private System.Windows.Forms.ContextMenuStrip cmsSelectDevice;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemovableDriver;
        private System.Windows.Forms.ToolStripMenuItem tsmiFolderOnDisk;
        private System.Windows.Forms.Panel pnlForParentControl;
        private ZenneVio.RenmeVex.Controls.BitmapButton btnSelectDevice;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblInfo;
        /// <summary>
        /// Missing-device overlay from the designer; noAviFiles and noNewVideos reuse its Y
        /// position.
        /// </summary>
        private DeviceNotConnected deviceNotConnected;
        private System.Windows.Forms.Label lblImport;
    }
}
