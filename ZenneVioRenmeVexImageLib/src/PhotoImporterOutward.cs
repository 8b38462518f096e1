/*
 * Shows an import progress panel and, once placed on a parent, runs a media import on a
 * thread-pool thread. Import or ImportExtend store an ImportEventArgs and add the control to the
 * parent, after which OnLoad starts DoWork asynchronously. DoWork copies each file not already
 * catalogued in the destination folder and records it in the thumbnail catalogue from
 * Database.DataSource. In extend mode it only catalogues the source files and flags those already
 * found elsewhere. Progress from DoWork, from catalogue searches and from the static Common copy
 * events goes through SetProgressBar and is marshalled to the UI thread, while completion is
 * reported through asynchronously raised events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.DAL;
using ZenneVio.RenmeVex.Controls;
using System.IO;
using System.Drawing.Drawing2D;
using System.Security.Cryptography ;
using System.Runtime.Serialization.Formatters.Binary ;
using System.Runtime.CompilerServices;
using Directory_TableRow = ZenneVio.RenmeVex.DAL.ThumbDataSet.Directory_TableRow;
using File_TableRow = ZenneVio.RenmeVex.DAL.ThumbDataSet.File_TableRow;

namespace ZenneVio.RenmeVex.ImageLib 
{
	/// <summary>
	/// The run's arguments live in m_ImportEventArgs and are read once, when OnLoad starts the
	/// import.
	/// </summary>
	public class PhotoImporterOutward : BaseControl
	{
		private System.ComponentModel.IContainer components;
		private ProgressBar progressBar;
		private Label lblImportText;
		private Label lblmsg;
		/// <summary>
		/// Catalogue root read only by extend-mode searches in DoWork; it stays null until BindData
		/// runs.
		/// </summary>
		private RootData m_DataSource;
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblImportText = new System.Windows.Forms.Label();
			this.lblmsg = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(17, 122);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(309, 24);
			this.progressBar.TabIndex = 0;
			// 
			// lblImportText
			// 
			this.lblImportText.AutoSize = true;
			this.lblImportText.BackColor = System.Drawing.Color.Transparent;
			this.lblImportText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblImportText.Location = new System.Drawing.Point(86, 16);
			this.lblImportText.Name = "lblImportText";
			this.lblImportText.Size = new System.Drawing.Size(240, 19);
			this.lblImportText.TabIndex = 1;
			this.lblImportText.Text = "Importing photos and vidoes...";
			// 
			// lblmsg
			// 
			this.lblmsg.AutoSize = true;
			this.lblmsg.BackColor = System.Drawing.Color.Transparent;
			this.lblmsg.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblmsg.Location = new System.Drawing.Point(14, 89);
			this.lblmsg.Name = "lblmsg";
			this.lblmsg.Size = new System.Drawing.Size(155, 14);
			this.lblmsg.TabIndex = 4;
			this.lblmsg.Text = "This may take several minutes.";
			// 
			// PhotoImporterOutward
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BackgroundImage = ZenneVio.RenmeVex.ImageLib.Properties.Resources.Importing_videos;
			this.Controls.Add(this.lblmsg);
			this.Controls.Add(this.lblImportText);
			this.Controls.Add(this.progressBar);
			this.Name = "PhotoImporterOutward";
			this.Size = new System.Drawing.Size(349, 218);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event Define
		/// <summary>
		/// Raised with BeginInvoke, so handlers run on a thread-pool thread and must marshal to the
		/// UI themselves; the status is Completed, Stoped or SourceNotFound.
		/// </summary>
		public event ImportEventHandler ImportCompleted;
		/// <summary>
		/// Raised at the same points and with the same status as ImportCompleted.
		/// </summary>
		public event ImportEventHandler ImportExtendCompleted;
		/// <summary>
		/// Private; its only handler is ImportThread, and OnLoad calls it asynchronously so the
		/// import runs off the UI thread.
		/// </summary>
		private event ImportEventHandler ImportStart;
		/// <summary>
		/// Raised synchronously by SetProgressBar from any thread; its handler OnProgressChanged
		/// moves the update onto the UI thread.
		/// </summary>
		private event ProgressChangedEventHandler ProgressChanged;
		/// <summary>
		/// Raised when the static Common copy routine reports a failure, or when the import thread
		/// ends with an error that was not a user cancel.
		/// </summary>
		public event EventHandler TransferVideoExceptionHandle;
		#endregion

		#region Constructor
		public PhotoImporterOutward()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ImportStart += ImportThread;
			ProgressChanged += OnProgressChanged;
            // Common's events are static, so these subscriptions keep this control reachable and
            // also receive other importers' copies until OnParentChanged or OnHandleDestroyed
            // removes them.
            Common.VideoHandle += new EventHandler<PercentEventArgs>(VideoCopyPercentage);
            Common.CopyVideoExceptionHandle += new EventHandler(Common_CopyVideoExceptionHandle);
			this.GetResources();
		}

        /// <summary>
        /// Relays the static copy failure to this instance's listeners, with this control as
        /// sender.
        /// </summary>
        void Common_CopyVideoExceptionHandle(object sender, EventArgs e)
        {
            if (TransferVideoExceptionHandle != null)
            {
                TransferVideoExceptionHandle(this, EventArgs.Empty);
            }
        }
		#endregion
		#region UnImportant
		/// <summary>
		/// Compact look for embedding: hides the title label and moves the control and the bar to a
		/// 10-pixel left edge.
		/// </summary>
		public void CleanStyle()
		{
		 	BackColor = Color.Transparent;
			this.BorderStyle = BorderStyle.None;
			lblImportText.Visible  = false;
			Left = 10;
			Width = 330;
			progressBar.Left = 10;
		}

		private void GetResources()
		{
			ResourceCulture culture = new ResourceCulture();
			// Strings.Culture is static, so this sets the culture for every later lookup through
			// that class, not only for these two labels.
			ZenneVio.RenmeVex.ImageLib.Resources.Strings.Culture = culture.CI;

			lblImportText.Text = ZenneVio.RenmeVex.ImageLib.Resources.Strings.ImportingVideos;
			lblmsg.Text = ZenneVio.RenmeVex.ImageLib.Resources.Strings.ThisMayTakeSeveralMinutes;
		}
		#endregion

		/// <summary>
		/// 图片数据源初始化
		/// </summary>
		public void BindData()
		{
			// Extend-mode imports read m_DataSource in DoWork, so this must run before such an
			// import starts.
			m_DataSource = Database.DataSource;
			m_DataSource.LoadData();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Taken off its window once its import is done: stop listening to the copies of later
			// importers.
			if (Parent == null)
			{
				// Removing a new delegate works because delegates compare equal by target and
				// method; removing one already gone does nothing, so unsubscribing here and in
				// OnHandleDestroyed is harmless.
				Common.VideoHandle -= new EventHandler<PercentEventArgs>(VideoCopyPercentage);
				Common.CopyVideoExceptionHandle -= new EventHandler(Common_CopyVideoExceptionHandle);
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			// Its window is gone: stop listening to the copies of later importers.
			if (!RecreatingHandle)
			{
				// A handle recreated for a style change does not end the control's life, so the
				// subscriptions are kept in that case.
				Common.VideoHandle -= new EventHandler<PercentEventArgs>(VideoCopyPercentage);
				Common.CopyVideoExceptionHandle -= new EventHandler(Common_CopyVideoExceptionHandle);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Resets the bar to a 0 to 100 scale, matching the percentages computed in DoWork,
			// CleanDirectory and SearchFileDataInner.
			progressBar.Maximum = 100;
			progressBar.Value = 0;
			BringToFront();

			// Runs ImportThread, and so DoWork, on a thread-pool thread; OnImportThreadEnded
			// collects the result.
			ImportStart.BeginInvoke(this, m_ImportEventArgs, new AsyncCallback(OnImportThreadEnded), null);
		}

		/// <summary>
		/// Ends the import thread; an error it ended with is reported as an interrupted transfer,
		/// unless the user cancelled the import.
		/// </summary>
		private void OnImportThreadEnded(IAsyncResult result)
		{
			try
			{
				// EndInvoke rethrows any exception DoWork ended with, which is how the catch below
				// sees it.
				ImportStart.EndInvoke(result);
			}
			catch (Exception ex)
			{
				Trace.Error("Import", ex);
				if (!SysParas.CancelImportedManual)
					Common_CopyVideoExceptionHandle(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Set by the Import and ImportExtend overloads before the control is added to its parent,
		/// and read once by OnLoad.
		/// </summary>
		private ImportEventArgs m_ImportEventArgs;

		public void ImportExtend(Control parent, string sourDirPath, string destDirPath, string[] fileNames)
		{
			this.ImportExtend(parent, sourDirPath, destDirPath, fileNames, false);
		}

		public void ImportExtend(Control parent, string sourDirPath, string destDirPath, string[] fileNames , bool cleanDir)
		{
			// Plain string comparison: a trailing separator or a different letter case makes the
			// same folder pass this check.
			if (sourDirPath == destDirPath)
				throw new Exception("Dest dirctory can't be same sa source directory");
			m_ImportEventArgs = new ImportEventArgs(sourDirPath, destDirPath, fileNames, true, false, cleanDir);
			// Adding the control to the parent is what leads to OnLoad and so to the import, which
			// is why the arguments are stored first.
			parent.Controls.Add(this);
		}
		public void Import(Control parent, string sourDirPath, string destDirPath, string[] fileNames, bool delete)
		{
			if (sourDirPath == destDirPath)
				throw new Exception("Dest dirctory can't be same sa source directory");
			m_ImportEventArgs = new ImportEventArgs(sourDirPath, destDirPath, fileNames, false, delete);
			parent.Controls.Add(this);
		}

		public void Import(Control parent, string sourDirPath, string destDirPath, string[] fileNames, string[] checksumCode, bool delete)
		{
			if (sourDirPath == destDirPath)
				throw new Exception("Dest dirctory can't be same sa source directory");
			// checksumCode is matched to fileNames by index; an empty entry makes DoWork compute
			// that file's checksum itself.
			m_ImportEventArgs = new ImportEventArgs(sourDirPath, destDirPath, fileNames, checksumCode, false, delete);
			parent.Controls.Add(this);
		}

		protected void ImportThread(object sender, ImportEventArgs e)
		{
			// ImportStart is raised only from OnLoad with this control as sender.
			PhotoImporterOutward importer = (PhotoImporterOutward)sender;
			importer.DoWork(e);
		}

		public void DoWork(ImportEventArgs e)
		{
			// The source folder is catalogued as an extend directory and the destination as a
			// plain one, both created if missing. Extend runs have no destination row, so the copy
			// branch below is skipped for them.
			Directory_TableRow sourceDir = ImportDirectoryData(e.SourceDirPath, true);
			Directory_TableRow destDir = (e.ExtendFlag) ? null : ImportDirectoryData(e.DestDirPath, false);
			SetProgressBar(0);
			for (int index = 0; index < e.FileNames.Length; index++)
			{
                // Checked before each file, so the current file always finishes; OnImportCompleted
                // then reports Stoped.
                if (SysParas.CancelImportedManual)
                {
                    Trace.Information("user cancel import->" + e.FileNames[index]);
                    break;
                }
				// If the source folder disappears mid-run, SourceNotFound is reported and the
				// method returns without calling OnImportCompleted.
				if (!CheckSourceExit(e.SourceDirPath))
				{
					return;
				}
				File_TableRow sourceFile = null;
				File_TableRow destFile = null;
				String fileName = e.FileNames[index];
				String filePath = Path.Combine(e.SourceDirPath, fileName);
				String checksumCode;
				if (e.ChecksumCodes != null && e.ChecksumCodes.Length > 0 && !string.IsNullOrEmpty(e.ChecksumCodes[index]) )
				{
					checksumCode = e.ChecksumCodes[index];
					Trace.Information("get checksumcode from binddata");
				}
				else
				{
					checksumCode = Checksum.GetChecksum(filePath);
				}
				// A file whose checksum cannot be obtained is skipped in both modes but still
				// counts toward progress.
				if(String.IsNullOrEmpty(checksumCode))
				{
					Trace.Error("DoWork Checksum exception");
				}
				else if (!e.ExtendFlag && destDir != null)
				{
					// sourceFile is the destination's row with this checksum and destFile the
					// source's row. A destination hit means the file is already there, so nothing
					// is copied and imported stays true.
					sourceFile = SearchFileData(destDir, filePath, checksumCode);
					destFile = FindFileData(sourceDir, checksumCode);
					string destFileName = String.Empty;
					string destFilePath = String.Empty;
					bool imported = true;
					if (sourceFile == null)
					{
						// Picks a name that is free on disk, e.g. clip.mp4 becomes clip_1.mp4 when
						// clip.mp4 exists.
						destFileName = GetNotExistFileName(e.DestDirPath, fileName);
						destFilePath = Path.Combine(e.DestDirPath, destFileName);
                        Trace.Information("copy video ->" + filePath);
						bool ret = Common.CopyVideo(filePath, destFilePath,index+1,e.FileNames.Length,true);
						if (!ret)
						{
                            Trace.Information("copy video failed");
							imported = false;
						}
						else
						{
							bool flag = false;
	                        Trace.Information("import record to database");
							// When the source is catalogued, its thumbnail, size and date are
							// reused instead of being read from the copied file.
							if (destFile != null)
							{
								Common.MediaInfo mediaInfo = new Common.MediaInfo();
								mediaInfo.FileSize = destFile.FileSize;
								mediaInfo.ModifiedDateTime = destFile.ModifiedDateTime;
								flag = ImportFileData(destDir, destFileName, checksumCode, Common.GetMediaType(destFilePath), true, destFile.GetThumbnail(), mediaInfo);
							}
							else
							{
								flag = ImportFileData(destDir, destFileName, checksumCode, Common.GetMediaType(destFilePath), true);
							}
							if (!flag)
							{
	                            Trace.Information("import record to database error");
								try
								{
									// The copy is removed so no file stays in the destination
									// without a catalogue row; a delete error is only logged.
									Common.DeleteFile(destFilePath);
								}
								catch(Exception ex)
								{
									Trace.Error("import delete file ", ex);
								}
								imported = false;
							}
						}
					}
					if (imported)
					{
						// The source row is flagged as imported even when the file was already in
						// the destination.
						if (destFile != null)
						{
							destFile.ImportFlag = true;
							destFile.Save();

						}
						// The original is deleted only when it has a source row, after a
						// successful copy and record or when the destination already had it.
						if (e.DeleteFlag && destFile != null)
						{
							try
							{
								Common.DeleteFile(filePath);
							}
							catch (Exception ex)
							{
								Trace.Error(String.Format("Erase file:{0} Error, when importing file.", filePath), ex);
							}
						}
					}
				}
				else if (e.ExtendFlag && sourceDir != null)
				{//extend to directory
					// Searches the non-extend directories of m_DataSource for the checksum while
					// reporting progress; the file is then catalogued in the source folder with
					// ImportFlag showing whether it was found.
					sourceFile = SearchFileDataInner(m_DataSource, filePath, checksumCode,false,index,e.FileNames.Length);
					bool importFlag = (sourceFile != null);
					ImportFileData(sourceDir, fileName, checksumCode, Common.GetMediaType(filePath), importFlag);
				}
				// Integer percentage of files done: with 3 files, after the second it is 2 * 100 /
				// 3 = 66.
				SetProgressBar((index + 1) * 100 / e.FileNames.Length);
			}
			OnImportCompleted();
		}

        void VideoCopyPercentage(object sender, PercentEventArgs args)
        {
            // During a copy the bar shows whatever Common reports, until DoWork's next
            // SetProgressBar call overwrites it.
            SetProgressBar(args.CurrentPercent);
        }

		public bool CheckSourceExit(String sourcePath)
		{
			if (!Common.DirectoryExists(sourcePath))
			{
				if (ImportCompleted != null)
					ImportCompleted.BeginInvoke(this, new ImportEventArgs(ImportStatus.SourceNotFound), null, null);
				if (ImportExtendCompleted != null)
					ImportExtendCompleted.BeginInvoke(this, new ImportEventArgs(ImportStatus.SourceNotFound), null, null);
				return false;
			}
			return true;
		}

		public void OnImportCompleted()
		{
			// Stoped if the cancel flag is set, otherwise Completed; both events carry the same
			// status.
			if (ImportCompleted != null)
				ImportCompleted.BeginInvoke(this, new ImportEventArgs(SysParas.CancelImportedManual ? ImportStatus.Stoped : ImportStatus.Completed), null, null);
			if (ImportExtendCompleted != null)
				ImportExtendCompleted.BeginInvoke(this, new ImportEventArgs(SysParas.CancelImportedManual ? ImportStatus.Stoped : ImportStatus.Completed), null, null);
		}

		/// <summary>
		/// Deletes the catalogue rows of dirPath whose FileName is not in fileNames, comparing
		/// names exactly, case included.
		/// </summary>
		public void CleanDirectory(String dirPath, String[] fileNames)
		{
			Directory_TableRow destDir = Database.DataSource.FindDirectory(dirPath);
			if (destDir != null)
			{
				int totalFileCount = destDir.Count;
				SetProgressBar(0);
				// Walks backwards so deleting a row does not shift the indexes still to visit.
				for (int index = totalFileCount - 1; index >= 0; index--)
				{
					File_TableRow dataFile = destDir.Files(index);
					if (dataFile != null)
					{
						bool fileExist = false;
						for (int i = 0; i < fileNames.Length; i++)
						{
							if (dataFile.FileName== fileNames[i])
							{
								fileExist = true;
								break;
							}
						}
						if (!fileExist)
						{
							dataFile.Delete();
						}
                  
					}
					// E.g. 4 rows: index 3 gives 25 and index 0 gives 100. An empty directory
					// skips the loop, so there is no division by zero.
					int value = (totalFileCount - index) * 100 / totalFileCount;
					SetProgressBar(value);
				}
			}

		}

		public void SetProgressBar(int value)
		{
			// Raised on the caller's thread; from the import thread it blocks until the UI has
			// updated the bar.
			if (ProgressChanged != null)
				ProgressChanged.Invoke(this, new ProgressChangedEventArgs(value, null));
		}

		public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Off the UI thread it re-enters itself through Invoke, which waits for the UI thread.
			// The value must lie within 0 to 100, the range set in OnLoad.
			if (InvokeRequired)
			{
				ProgressChangedEventHandler OnProcessBarChanged = new ProgressChangedEventHandler(OnProgressChanged);
				Invoke(OnProcessBarChanged, new object[] { sender, e });
			}
			else
			{
				progressBar.Value = e.ProgressPercentage;
			}
		}

		/// <summary>
		/// Returns a name not present in dirPath, adding or raising an _N suffix and retrying until
		/// File.Exists is false.
		/// </summary>
		public static String GetNotExistFileName(String dirPath, String fileName)
		{
			 // Names over 200 characters keep their first 100 characters plus everything from the
			 // first dot on.
			 if(fileName.Length > 200)
            {
                String extensionName = fileName.Substring(fileName.IndexOf('.'));
                fileName = fileName.Substring(0, 100) + extensionName;
            }
            

			String filePath = Path.Combine(dirPath, fileName);
            if (File.Exists(filePath))
			{
				// The split is at the first dot, so "a.b.jpg" has base "a" and extension ".b.jpg".
				// A name without a dot has no extension.
				int index = fileName.IndexOf('.');
				if (index < 0) index = fileName.Length;
				string name = fileName.Substring(0, index);
				String extendName = fileName.Substring(index);
				int prefixIndex = 0;
				int i = name.LastIndexOf('_');
				// A numeric suffix is raised: clip_3.mp4 becomes clip_4.mp4. A suffix Int16 cannot
				// parse, such as in my_clip.mp4 or clip_40000.mp4, gets _0 appended, and later
				// passes raise that to _1 and so on.
				if (i > -1 && name.Length > 1)
				{
					String prefix = name.Substring(0, i);
					String suffix = name.Substring(i + 1);
					try
					{
						prefixIndex = Convert.ToInt16(suffix);
						prefixIndex++;
						fileName = String.Format("{0}_{1}{2}", prefix, prefixIndex, extendName);
						return GetNotExistFileName(dirPath, fileName);
					}
					catch
					{
						fileName = String.Format("{0}_0{1}",name, extendName);
						return GetNotExistFileName(dirPath, fileName);
					}
				}
				else
				{
					// No underscore: clip.mp4 becomes clip_1.mp4.
					prefixIndex++;
					fileName = String.Format("{0}_{1}{2}", name, prefixIndex, extendName);
					return GetNotExistFileName(dirPath, fileName);
				}
				

			}
			else
			{
				return fileName;
			}
		}

		public static String GetNotExistFileName(Directory_TableRow dirData, String fileName, string checksumCode)
		{
			if(fileName.Length > 200)
            {
                String extensionName = fileName.Substring(fileName.IndexOf('.'));
                fileName = fileName.Substring(0, 100) + extensionName;
            }
            
			// This overload tests the names in the catalogue rather than on disk, so each new
			// candidate is checked again.
			File_TableRow data = dirData.FindFileByName(fileName);
			if (data != null)
			{
				int index = fileName.IndexOf('.');
				string name = fileName.Substring(0, index);
				String extendName = fileName.Substring(index);
				int prefixIndex = 0;
				int i = name.LastIndexOf('_');
				// Unlike the disk overload, a numeric suffix is kept and a new one appended:
				// clip_3.mp4 becomes clip_3_4.mp4, clip.mp4 becomes clip_1.mp4, and my_clip.mp4
				// becomes my_clip_0.mp4.
				if (i > -1 && name.Length > 1)
				{
					String suffix = name.Substring(i + 1);
					try
					{
						prefixIndex = Convert.ToInt16(suffix);
					}
					catch
					{
						fileName = String.Format("{0}_0{1}", name, extendName);
						return GetNotExistFileName(dirData, fileName, checksumCode);
					}
				}
				prefixIndex++;

				fileName = String.Format("{0}_{1}{2}", name, prefixIndex, extendName);
				return GetNotExistFileName(dirData, fileName, checksumCode);
			}
			else
			{
				return fileName;
			}
		}

		public static Directory_TableRow FindDirectoryData(String dirPath)
		{
			String dirName = dirPath.Substring(dirPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
			// A path ending in a separator has an empty last segment and gives null; otherwise the
			// full path is looked up and no row is created.
			if (dirName == "")
			{
				return null;
			}

			Directory_TableRow data = Database.DataSource.FindDirectory(dirPath);
			return data;
		}

		public static File_TableRow FindFileData(Directory_TableRow dirData, String checksumCode)
		{
			if (dirData == null)
			{
				return null;
			}
			File_TableRow data = dirData.FindFile(checksumCode);
            // The row counts only if its Thumb0UID equals the checksum; any other FindFile match
            // gives null.
            if (data != null && data.Thumb0UID != checksumCode)
                return null;
			return data;
		}

        //寻找数据时进度条
        public File_TableRow SearchFileDataInner(RootData dataSource, String filePath, String checksumCode, bool extendFlag, int currentIndex,int totalFiles)
		{
            // Returns the first matching row in a directory of the requested extend kind, scanning
            // directories in catalogue order.
            for (int i = 0; i < dataSource.Count; i++)
			{
				Directory_TableRow dirData = dataSource.Directories(i);

                //进度突出当前文件寻找的进度

                float progressLevelInFile = (1.0f * (i + 1)) / (dataSource.Count);
                float progressInFile = 1.0f / totalFiles;
                float accumulatedProgress = (1.0f * currentIndex) / totalFiles;

                // Each file owns a 1/totalFiles slice of the bar, and the search fills at most 70%
                // of it. E.g. 4 files, currentIndex 1, 10 directories, i = 4: 0.5 * 0.25 * 0.7 +
                // 0.25 = 0.3375, shown as 34.
                float progress = progressLevelInFile*progressInFile*SEARCH_FILE_DATA_SPEEDTIME_PERCENT + accumulatedProgress;

                SetProgressBar(System.Convert.ToInt16(progress * 100));

				if (dirData.IsExtendDir == extendFlag)
				{
					File_TableRow data = SearchFileData(dirData, filePath, checksumCode);
					if (data != null)
					{
						return data;
					}
				}
			}
			return null;
            
		}

		public static File_TableRow SearchFileData(RootData dataSource, String filePath, String checksumCode, bool extendFlag)
		{
            // Same search as SearchFileDataInner without progress reporting, so it needs no
            // instance.
            for (int i = 0; i < dataSource.Count; i++)
			{
				Directory_TableRow dirData = dataSource.Directories(i);
				if (dirData.IsExtendDir == extendFlag)
				{
					File_TableRow data = SearchFileData(dirData, filePath, checksumCode);
					if (data != null)
					{
						return data;
					}
				}
			}
			return null;
			
		}

		public static File_TableRow SearchFileData(Directory_TableRow dirData, String filePath, String fileChecksumCode)
		{
			if (dirData == null)
				return null;
			// Linear scan; the first row whose Thumb0UID equals the checksum wins.
			for (int index = 0; index < dirData.Count; index++)
			{
                File_TableRow fileData = dirData.Files(index);
                if (fileData.Thumb0UID == fileChecksumCode)
                {
                     return fileData;
                }
			}
			return null;
		}

		public static Directory_TableRow ImportDirectoryData(String dirPath, bool extend)
		{
			String dirName = dirPath;
			if (dirName.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				dirName = dirName.Substring(0, dirName.Length - 1);
			}
			if (!dirName.EndsWith(":"))
			{
				// The directory name is the last path segment, and a drive root such as "E:" keeps
				// its full text. The lookup still uses the full dirPath, so the trailing separator
				// affects whether an existing row is found.
				dirName = dirName.Substring(dirName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
			}
			// The lookup uses dirPath as given; a new row gets the derived name, and extend
			// applies only to a newly created row.
			Directory_TableRow data = Database.DataSource.FindDirectory(dirPath);
			if (data == null)
			{
				data = Database.DataSource.NewDirectory(dirName, dirPath, extend);
				if (System.Object.Equals(null, data))
					return null;
			}
			return data;
		}

		public static Boolean ImportFileData(String filePath, String checksumCode, Utils.Common.MediaType type, Boolean importFlag)
		{
			// Splits at the last separator and registers the folder as a non-extend directory; a
			// path ending in a separator yields an empty name and false.
			String dirPath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar));
			Directory_TableRow dirData = ImportDirectoryData(dirPath,false);
			if (dirData != null)
			{
				String fileName = filePath.Substring(filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
				if (fileName != "")
				{
					return ImportFileData(dirData, fileName, checksumCode, type, importFlag);
				}
			}
			return false;
		}

		public static Boolean ImportFileData(Directory_TableRow dirData, String fileName, String checksumCode, Utils.Common.MediaType type, Boolean importFlag)
		{
			if (dirData == null)
			{
				return false;
			}
			String filePath =Path.Combine(dirData.Path,fileName);
			try
			{
				// Media info and thumbnail are read from the file itself; any failure is logged
				// and reported as false.
				Common.MediaInfo info = Common.GetMediaInfo(filePath);
				return ImportFileData(dirData, fileName, checksumCode, type, importFlag, Common.GetThumbnail(filePath), info );
			}
			catch (Exception e)
			{
				Trace.Error("ImportFileData Error",e);
				return false;
			}
		}

		public static Boolean ImportFileData(Directory_TableRow dirData, String fileName, String checksumCode, Utils.Common.MediaType type, Boolean importFlag, Image thumbnail, Common.MediaInfo info)
		{
			// Both a thumbnail and the file on disk are required; without either, nothing is
			// recorded.
			if (dirData == null || thumbnail == null)
			{
				return false;
			}

			String filePath =Path.Combine(dirData.Path,fileName);
			if (!Common.FileExists(filePath))
			{
				return false;
			}
			if (!importFlag)
			{
				// For a non-imported entry, a row with this name but another checksum is deleted,
				// so the row found or created below takes its place.
				File_TableRow existData = dirData.FindFileByName(fileName);
				if (existData != null && existData.Thumb0UID != checksumCode)
				{
					existData.Delete();
				}
			}
			// Rows are keyed by checksum: a new one is created, or an existing one is updated only
			// if SetThumbnail accepts the image. Both dates take the file's modified time, and the
			// size is cast to Int32.
			File_TableRow fileData = dirData.FindFile(checksumCode);
			if (fileData == null)
			{
				fileData = dirData.NewFile(checksumCode, fileName, false, importFlag, (Byte)type, info.ModifiedDateTime, info.ModifiedDateTime, (Int32)info.FileSize, thumbnail);
			}
			else
			{
				if (fileData.SetThumbnail(thumbnail))
				{
					fileData.FavoriteFlag = false;
					fileData.ImportFlag = importFlag;
					fileData.MediaType = (Byte)type;
					fileData.CreatedDateTime = info.ModifiedDateTime;
					fileData.ModifiedDateTime = info.ModifiedDateTime;
					fileData.FileSize = (Int32)info.FileSize;
					fileData.ThumbWith = thumbnail.Width;
					fileData.ThumbHeight = thumbnail.Height;
					fileData.Save();
				}
			}
			// True whenever a row with this checksum exists afterwards, including when the update
			// was skipped.
			return fileData != null;
		}

		public static void CleanDirectory(String dirPath)
		{
			Directory_TableRow dirdata = Database.DataSource.FindDirectory(dirPath);
			if (dirdata != null)
			{
				// Deletes every row by fetching Files(0) again after each delete, until it gives
				// null.
				File_TableRow fileData = dirdata.Files(0);
				while (fileData != null)
				{
					fileData.Delete();
					fileData = dirdata.Files(0);
				}
			}
		}

		public static Boolean UpdateThumb(String fileFullPath, String checksumCode)
		{
			// Stores a fresh video thumbnail on the row with this checksum in the file's folder;
			// returns false if any step yields nothing or the thumbnail is refused.
			Image thumb = Common.GetVideoThumb(fileFullPath);
			if (thumb == null)
			{
				return false;
			}
			FileInfo file = new FileInfo(fileFullPath);
			Directory_TableRow dirData = PhotoImporter.ImportDirectoryData(file.DirectoryName, false);
			if (dirData == null)
			{
				return false;
			}
			File_TableRow row = dirData.FindFile(checksumCode);
			if (row != null && row.SetThumbnail(thumb))
			{
				row.ThumbWith = thumb.Width;
				row.ThumbHeight = thumb.Height;
				row.Save();
				return true;
			}
			return false;
		}

		public static Image GetDatabaseThumb(String fileFullPath, String checksumCode)
		{
			FileInfo fileInfo = new FileInfo(fileFullPath);
			// Looking up the folder creates its catalogue row if missing, so this read can add a
			// directory row.
			Directory_TableRow dirData = ImportDirectoryData(fileInfo.DirectoryName, false);
			File_TableRow fileData = FindFileData(dirData, checksumCode);
			if (fileData != null)
			{
				return fileData.GetThumbnail();
			}
			return null;
		}

        /// <summary>
        /// 寻找数据时，前70%用来寻找数据，后%30来搜索对应的文件
        /// </summary>
        static float SEARCH_FILE_DATA_SPEEDTIME_PERCENT = 0.7f;
    }
}
