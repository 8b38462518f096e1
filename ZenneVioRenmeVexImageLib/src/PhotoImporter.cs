using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZenneVio.RenmeVex.Utils;
using Common = ZenneVio.RenmeVex.Utils.Common;
using Control = System.Windows.Forms.Control;
using Trace = ZenneVio.RenmeVex.Utils.Trace;
using DataSet = ZenneVio.RenmeVex.DAL.ThumbDataSet;
using ZenneVio.RenmeVex.DAL;
using ZenneVio.RenmeVex.ImageLib.Resources;

namespace ZenneVio.RenmeVex.ImageLib
{
	/// <summary>
	/// This is the visual component use to import image to database.
	/// One thing need to attension is the whole arichteture so not 
	/// easy coding.
	/// </summary>
	public class PhotoImporter : UserControl
	{
		private Label lblImportText;
		private Label lblmsg;
		/// <summary>
		/// This is the fraction of one file's share of the bar that SearchFileDataInner may fill
		/// while it walks the directories.
		/// </summary>
		const float SEARCH_FILE_DATA_SPEEDTIME_PERCENT = 0.7f;

		/// <summary>
		/// This event will be call after import.
		/// </summary>
		public event ImportEventHandler ImportCompleted;
		public event ImportEventHandler ImportExtendCompleted;
		private event ImportEventHandler ImportStart;

		private event ProgressChangedEventHandler ProgressChanged;
		public event EventHandler TransferVideoExceptionHandle;

        private RootData m_DataSource = null;
        /// <summary>
        /// initialize the DataSource
        /// </summary>
	    public void BindData()
	    {
            // Needed before an extend import, because SearchFileDataInner reads m_DataSource.
            m_DataSource = Database.DataSource;
            m_DataSource.LoadData();
	    }

		private ImportEventArgs m_ImportEventArgs;

		private Container components = null;
	    private ProgressBar progressBar;

		public PhotoImporter()
		{
			InitializeComponent();

			this.ImportStart += new ImportEventHandler(ImportThread);
			this.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            // Common's events are static, so every live PhotoImporter receives the percentages and
            // errors from any CopyVideo call.
            Common.VideoHandle += new System.EventHandler<PercentEventArgs>(VideoCopyPercentage);
            Common.CopyVideoExceptionHandle += new EventHandler(Common_CopyVideoExceptionHandle);
            GetResources();
            UpdateUIByCulture();
		}

        /// <summary>
        /// In some language the length of resources are not same to English,should updatet the display manually.
        /// </summary>
        private void UpdateUIByCulture()
        {
            // The shifts are relative to the current positions. This must run once per instance,
            // because a second call would move the controls again.
            switch (ResourceCulture.strCultureName)
            {
                case "it-IT":
                    this.lblImportText.Left = this.lblImportText.Left - 16;
                    this.lblmsg.Left = this.lblmsg.Left - 16;
                    this.progressBar.Left = this.progressBar.Left - 16;
                    this.Width = this.Width + 28;
                    this.progressBar.Width = this.progressBar.Width + 59;
                    break;

                case "es-ES":
                    this.lblImportText.Left = this.lblImportText.Left - 16;
                    this.lblmsg.Left = this.lblmsg.Left - 16;
                    this.progressBar.Left = this.progressBar.Left - 16;
                    this.Width = this.Width + 28;
                    this.progressBar.Width = this.progressBar.Width + 59;
                    break;

                case "de-DE":
                    this.lblImportText.Left = this.lblImportText.Left - 16;
                    this.lblmsg.Left = this.lblmsg.Left - 16;
                    this.progressBar.Left = this.progressBar.Left - 16;
                    this.Width = this.Width + 15;
                    this.progressBar.Width = this.progressBar.Width + 46;
                    break;
                default:
                    break;
            }
        }

        void Common_CopyVideoExceptionHandle(object sender, EventArgs e)
        {
            if (TransferVideoExceptionHandle != null)
            {
                TransferVideoExceptionHandle(this, EventArgs.Empty);
            }
        }

	    /// <summary>
		/// Empty the Progressbar.
		/// </summary>
		public void CleanStyle()
		{
			this.BackColor = Color.Transparent;
			this.BorderStyle = BorderStyle.None;
			this.lblImportText.Visible = false;

			// These absolute values replace both the designer and the culture layout. Width is set
			// first because the bar width derives from it: 330 - 25 = 305.
			this.Left = 10;
			this.Width = 330;

			this.progressBar.Left = 10;
			this.progressBar.Width = Width - 25;

			this.lblmsg.Left = 10;
		}

		/// <summary>
		/// Load the localized label texts.
		/// </summary>
		private void GetResources()
		{
			ResourceCulture resourceCulture = new ResourceCulture();
			Strings.Culture = resourceCulture.CI;
			this.lblImportText.Text = Strings.Importing;
			this.lblmsg.Text = Strings.ThisMayTakeSeveralMinutes;
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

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
            this.progressBar.Location = new System.Drawing.Point(27, 65);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(309, 24);
            this.progressBar.TabIndex = 0;
            // 
            // lblImportText
            // 
            this.lblImportText.AutoSize = true;
            this.lblImportText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblImportText.Location = new System.Drawing.Point(23, 5);
            this.lblImportText.Name = "lblImportText";
            this.lblImportText.Size = new System.Drawing.Size(240, 19);
            this.lblImportText.TabIndex = 1;
            this.lblImportText.Text = "Importing photos and vidoes...";
            // 
            // lblmsg
            // 
            this.lblmsg.AutoSize = true;
            this.lblmsg.Font = new System.Drawing.Font("Arial", 8F);
            this.lblmsg.Location = new System.Drawing.Point(24, 36);
            this.lblmsg.Name = "lblmsg";
            this.lblmsg.Size = new System.Drawing.Size(155, 14);
            this.lblmsg.TabIndex = 2;
            this.lblmsg.Text = "This may take several minutes.";
            // 
            // PhotoImporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblmsg);
            this.Controls.Add(this.lblImportText);
            this.Controls.Add(this.progressBar);
            this.Name = "PhotoImporter";
            this.Size = new System.Drawing.Size(365, 100);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// This method will be call before import. This will create the UI
		/// and execute the import work.
		/// </summary>
		/// <param name="parent">The owner control, which called Import method</param>
		public void ImportExtend(Control parent, string sourDirPath, string destDirPath, string[] fileNames) {
			ImportExtend(parent, sourDirPath, destDirPath, fileNames, false);
		}

		/// <summary>
		/// This method will be call before import. This will create the UI
		/// and execute the import work.
		/// </summary>
		/// <param name="parent">The owner control, which called Import method</param>
		public void ImportExtend(Control parent, string sourDirPath, string destDirPath, string[] fileNames, bool cleanDir) {
			// This is an exact ordinal comparison, so only identical strings are rejected.
			if(sourDirPath == destDirPath)
			{
				throw new Exception("Dest dirctory can't be same sa source directory");
			}
			this.m_ImportEventArgs = new ImportEventArgs(sourDirPath, destDirPath, fileNames, true, false, cleanDir);
			// Adding the control to the parent creates and loads it, and OnLoad starts the import.
			// m_ImportEventArgs must be assigned before this line.
			parent.Controls.Add(this);
		}   // ImportExtend()
		/// <summary>
		/// This method will be call before import. This will create the UI
		/// and execute the import work.
		/// </summary>
		/// <param name="parent">The owner control, which called Import method</param>
		public void Import(Control parent, string sourDirPath, string destDirPath, string[] fileNames, bool delete)
		{
			if(sourDirPath == destDirPath)
			{
				throw new Exception("Dest dirctory can't be same sa source directory");
			}
			this.m_ImportEventArgs = new ImportEventArgs(sourDirPath, destDirPath, fileNames, false, delete);
			// The arguments are set before the control is added, because adding it starts the
			// import.
			parent.Controls.Add(this);
		}   // Import()

        public void Import(Control parent, string sourDirPath, string destDirPath, string[] fileNames, string[] checksumCode, bool delete)
        {
            if (sourDirPath == destDirPath)
            {
                throw new Exception("Dest dirctory can't be same sa source directory");
            }
            this.m_ImportEventArgs = new ImportEventArgs(sourDirPath, destDirPath, fileNames, checksumCode, false, delete);
            // The arguments are set before the control is added, because adding it starts the
            // import.
            parent.Controls.Add(this);
        }   // Import()

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Taken off its window once its import is done: stop listening to the copies of later
			// importers.
			if (Parent == null)
			{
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
				Common.VideoHandle -= new EventHandler<PercentEventArgs>(VideoCopyPercentage);
				Common.CopyVideoExceptionHandle -= new EventHandler(Common_CopyVideoExceptionHandle);
			}
		}

		protected override void OnLoad(EventArgs e) 
		{
			base.OnLoad(e);
			// Every value passed to SetProgressBar must stay within 0..100, or ProgressBar.Value
			// throws ArgumentOutOfRangeException.
			this.progressBar.Maximum = 100;
			this.progressBar.Value = 0;
			this.BringToFront();

			// BeginInvoke runs ImportThread on a thread-pool thread. DoWork and everything it
			// calls therefore run off the UI thread, and only OnProgressChanged marshals back to
			// the control.
			this.ImportStart.BeginInvoke(this, this.m_ImportEventArgs, new AsyncCallback(OnImportThreadEnded), null);
		}

		/// <summary>
		/// Ends the import thread; an error it ended with is reported as an interrupted transfer,
		/// unless the user cancelled the import.
		/// </summary>
		private void OnImportThreadEnded(IAsyncResult result)
		{
			try
			{
				this.ImportStart.EndInvoke(result);
			}
			catch (Exception ex)
			{
				Trace.Error("Import", ex);
				if (!SysParas.CancelImportedManual)
					Common_CopyVideoExceptionHandle(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Do work inner thread.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ImportThread(object sender, ImportEventArgs e)
		{
			PhotoImporter me = (PhotoImporter) sender;
			me.DoWork(e);
		}	// ImportThread()
		/// <summary>
		/// Getting setting first and the go into the real work.
		/// </summary>
		/// <param name="e">event static</param>
		public void DoWork(ImportEventArgs e)
		{
            DataSet.Directory_TableRow srcDirData = ImportDirectoryData(e.SourceDirPath, true);
            //in normal import, should look in DB for files by checksum
			DataSet.Directory_TableRow destDirData = e.ExtendFlag ? null : ImportDirectoryData(e.DestDirPath, false);

			this.SetProgressBar(0);
            for (int i = 0; i < e.FileNames.Length; i++)
			{
                if (SysParas.CancelImportedManual)
                {
                    Trace.Information("user cancel import->" + e.FileNames[i]);
                    // This is a break, not a return, so a cancelled run still reaches
                    // OnImportCompleted, which reports Stoped. The flag is read once per file, so
                    // a copy already under way finishes first.
                    break;
                }

                // The source folder is checked again for every file, so a card removed during the
                // import ends the run with SourceNotFound.
                if (!this.CheckSourceExit(e.SourceDirPath))
                {
                    return;
                }

                DataSet.File_TableRow tempData = null,
                                      fileData = null;
                string fileName = e.FileNames[i];
                string sourcePath = Path.Combine(e.SourceDirPath, fileName);
                string checksumCode;
                // When checksums are supplied they are read by the same index as FileNames, so the
                // array must be at least as long. An empty entry falls back to hashing the file.
                if (e.ChecksumCodes != null && e.ChecksumCodes.Length > 0 && !string.IsNullOrEmpty(e.ChecksumCodes[i]))
                {
                    checksumCode = e.ChecksumCodes[i];
                    Trace.Information("get checksumcode from binddata");
                }
                else
                {
                    checksumCode = Checksum.GetChecksum(sourcePath);
                }

                // A file with no checksum is neither copied nor recorded, but the progress bar
                // still advances past it.
                if (string.IsNullOrEmpty(checksumCode))
                {
                    Trace.Error("DoWork Checksum exception");
                }
                else if (!e.ExtendFlag && destDirData != null)
                {
                    // A match in the destination means the file is already in the library. The
                    // copy is skipped, but the source row is still flagged below and the original
                    // may still be deleted.
                    fileData = SearchFileData(destDirData, sourcePath, checksumCode);
                    // tempData is the source directory's row for this checksum. When present, its
                    // thumbnail, size and date are reused instead of being read from the copied
                    // file.
                    tempData = FindFileData(srcDirData, checksumCode);

                    bool imported = true;
                    //need to copy file to device
                    if (fileData == null)
                    {
                        string realFileName = PhotoImporter.GetNotExistFileName(e.DestDirPath, fileName);
                        string fullFileName = Path.Combine(e.DestDirPath, realFileName);
                        Trace.Information("copy video ->" + sourcePath);
                        bool copyVideoSuccess = Common.CopyVideo(sourcePath, fullFileName, i + 1, e.FileNames.Length, true);

                        if (!copyVideoSuccess)
                        {
                            Trace.Information("copy video failed");
                            imported = false;
                        }
                        else
                        {
                            // import to DB
                            bool Success = false;
                            Trace.Information("import record to database");
                            if (tempData != null)
                            {
                                Common.MediaInfo info = new Common.MediaInfo();
                                info.FileSize = tempData.FileSize;
                                info.ModifiedDateTime = tempData.ModifiedDateTime;
                                Success = ImportFileData(destDirData, realFileName, checksumCode,
                                    Common.GetMediaType(fullFileName), true, tempData.GetThumbnail(), info);
                            }
                            else
                            {
                                Success = ImportFileData(destDirData, realFileName, checksumCode,
                                    Common.GetMediaType(fullFileName), true);
                            }

                            // check db result
                            if (!Success)
                            {
                                Trace.Information("import record to database error");
                                try
                                {
                                    // Removes the copy the catalogue failed to record, so the
                                    // library folder holds no file without a row.
                                    Common.DeleteFile(fullFileName);
                                }
                                catch (Exception ex)
                                {
                                    Trace.Error("import delete file ", ex);
                                }
                                imported = false;
                            }
                        }
                    }

                    if (imported)
                    {
                        if (tempData != null)
                        {
                            tempData.ImportFlag = true;
                            tempData.Save();
                        }

                        // if delete the physical
                        if (e.DeleteFlag && tempData != null)
                        {
                            try
                            {
                                Common.DeleteFile(sourcePath);
                            }
                            catch (Exception ex)
                            {
                                Trace.Error(
                                    string.Format("Erase file:{0} Error, when importing file.", sourcePath), ex);
                            }
                        }
                    }
                }
                else if (e.ExtendFlag && srcDirData != null)
                {
                    //search file in destination directory
                    fileData = this.SearchFileDataInner(this.m_DataSource, sourcePath,
                                                        checksumCode, false, i, e.FileNames.Length);
                    // SearchFileDataInner looks only at non-extend directories of m_DataSource, so
                    // BindData must have run before an extend import.
                    bool exist = fileData != null;
                    // The source row's import flag records whether its checksum was found in the
                    // library. The file itself is never copied in this mode.
                    ImportFileData(srcDirData, fileName, checksumCode, Common.GetMediaType(sourcePath), exist);
                }

                // Multiplying before dividing keeps integer division from truncating to zero; file
                // 3 of 8 gives 300 / 8 = 37. An empty list skips the loop, so there is no division
                // by zero.
                this.SetProgressBar((i + 1) * 100 / e.FileNames.Length);
			}

			this.OnImportCompleted();
		}	// DoWork()

		#region UI Event Handler
		private void VideoCopyPercentage(object sender, PercentEventArgs args)
		{
			// CurrentPercent goes straight to the bar, so it too must stay within 0..100.
			this.SetProgressBar(args.CurrentPercent);
		}   // VideoCopyPercentage()

		/// <summary>
		/// This method will be called when check source directory doesnot exists.
		/// </summary>
		public bool CheckSourceExit(string sourcePath)
		{	
			if(!Common.DirectoryExists(sourcePath))
			{
				if(ImportCompleted != null) {
					// Only SourceNotFound is raised here. DoWork then returns without raising
					// Completed.
					this.ImportCompleted.BeginInvoke(this, new ImportEventArgs(ImportStatus.SourceNotFound), null, null);
				}
				if(ImportExtendCompleted != null) {
					this.ImportExtendCompleted.BeginInvoke(this, new ImportEventArgs(ImportStatus.SourceNotFound), null, null);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// This method will be called When import work done.
		/// </summary>
		public void OnImportCompleted()
		{
			// Delegate BeginInvoke throws ArgumentException when the delegate has more than one
			// target, so each completion event can take only one handler. Handlers run on a
			// thread-pool thread and must marshal any UI work themselves.
			if(ImportCompleted != null) {
				this.ImportCompleted.BeginInvoke(this, new ImportEventArgs(SysParas.CancelImportedManual ? ImportStatus.Stoped : ImportStatus.Completed), null, null);
			}
			if(ImportExtendCompleted != null) {
				this.ImportExtendCompleted.BeginInvoke(this, new ImportEventArgs(SysParas.CancelImportedManual ? ImportStatus.Stoped : ImportStatus.Completed), null, null);
			}
		}

		/// <summary>
		/// This method will be called when clean not exist file in database.
		/// </summary>
        /// <param name="dirPath">File Directory</param>
        /// <param name="fileNames">File Name Collection</param>
		public void CleanDirectory(string dirPath, string[] fileNames)
		{
            DataSet.Directory_TableRow dirData = Database.DataSource.FindDirectory(dirPath);
            if (dirData != null)
            {
                int fileCount = dirData.Count;
                this.SetProgressBar(0);
                int i;
                bool exist;
                // Walks from the end, so deleting a row cannot shift the index of a row not yet
                // visited.
                for (i = fileCount - 1; i >= 0; i--)
                {
                    DataSet.File_TableRow fileData = dirData.Files(i);
                    if (fileData != null)
                    {
                        exist = false;
                        for (int j = 0; j < fileNames.Length; j++)
                        {
                            // The comparison is ordinal and case-sensitive, so a name that differs
                            // only in case counts as missing and its row is deleted.
                            if (fileData.FileName == fileNames[j])
                            {
                                exist = true;
                                break;
                            }
                        }

                        if (!exist)
                        {
                            fileData.Delete();
                        }
                    }

                    // Four rows give 25, 50, 75 and 100. An empty directory skips the loop, so
                    // there is no division by zero.
                    int percent = (fileCount - i) * 100 / fileCount;
                    this.SetProgressBar(percent);
                }
            }
		}	// CleanDirectory()

		/// <summary>
		/// This method with the invokerequest delegat will be called in this control.
		/// </summary>
		/// <param name="value">The value of import progress.</param>
		public void SetProgressBar(int value)
		{
			if(this.ProgressChanged!=null)
				this.ProgressChanged(this , new ProgressChangedEventArgs(value, null));
		}

		/// <summary>
		/// This method will increase the progressBar value by a step.
		/// </summary>
		public void OnProgressChanged(object sender,ProgressChangedEventArgs e)
		{  
			if(this.InvokeRequired)
			{
				ProgressChangedEventHandler handler = new ProgressChangedEventHandler(OnProgressChanged);
				// Invoke blocks the worker until the UI thread has set the value, so the UI thread
				// must not wait on the worker.
				this.Invoke(handler,new object[]{sender,e});
			}
			else
			{
				this.progressBar.Value = e.ProgressPercentage;
			}
		} // OnProgressChanged()
		#endregion // UI Event Handler

		#region Database Operator - Static
		/// <summary>
		/// Set file name to the local dirPath;
		/// </summary>
		public static string GetNotExistFileName(string dirPath, string fileName)
		{
			// Names over 200 characters keep their first 100 characters plus everything from the
			// first dot. The name must contain a dot, because IndexOf returns -1 otherwise and
			// Substring throws.
			if(fileName.Length > 200)
			{
				string file2Extension = fileName.Substring(fileName.IndexOf('.'));
				fileName = fileName.Substring(0, 100) + file2Extension ;
			}
			string destFilePath = Path.Combine(dirPath, fileName);
			if(File.Exists(destFilePath)) {
				int dotIndex = fileName.IndexOf('.');
				// A name without a dot has no extension.
				if (dotIndex < 0) dotIndex = fileName.Length;
				string filebody = fileName.Substring(0, dotIndex);
				string fileExtension = fileName.Substring(dotIndex);
                int number = 0;
				// Each candidate is checked again by recursion until no file on disk has that
				// name. "IMG.jpg" becomes "IMG_1.jpg", "IMG_0012.jpg" becomes "IMG_13.jpg", and a
				// suffix that is not an Int16, as in "a_b.jpg", becomes "a_b_0.jpg".
				int splitMarkIndex = filebody.LastIndexOf('_');
                if (splitMarkIndex > -1 && filebody.Length > 1)
				{
					string before = filebody.Substring(0, splitMarkIndex);
					string after = filebody.Substring(splitMarkIndex + 1);
					try
					{
						number = Convert.ToInt16(after);
						number++;
						fileName = String.Format("{0}_{1}{2}", before, number, fileExtension);
						return GetNotExistFileName(dirPath, fileName);
					}
					catch
					{
						fileName = String.Format("{0}_0{1}", filebody, fileExtension);
						return GetNotExistFileName(dirPath, fileName);
					}
				}	
				else
				{
					number++;
					fileName = String.Format("{0}_{1}{2}", filebody, number, fileExtension);
					return GetNotExistFileName(dirPath, fileName);
				}
			}
			return fileName;
		}

		/// <summary>
		/// Set file name to the local dirPath;
		/// </summary>
		public static string GetNotExistFileName(DataSet.Directory_TableRow dirData, string fileName, string checksumCode)
		{
            if (fileName.Length > 200)
            {
                string file2Extension = fileName.Substring(fileName.IndexOf('.'));
                fileName = fileName.Substring(0, 100) + file2Extension;
            }
            ZenneVio.RenmeVex.DAL.ThumbDataSet.File_TableRow fileData = dirData.FindFileByName(fileName);
            // This version checks names in the catalogue rather than on disk. A numeric suffix is
            // kept and a new one appended, so a taken "IMG_3.jpg" becomes "IMG_3_4.jpg", while
            // "IMG.jpg" becomes "IMG_1.jpg".
            if (fileData != null)
            {
                int dotIndex = fileName.IndexOf('.');
                string filebody = fileName.Substring(0, dotIndex);
                string fileExtension = fileName.Substring(dotIndex);
                int number = 0;
                int splitMarkIndex = filebody.LastIndexOf('_');
                if (splitMarkIndex > -1 && filebody.Length > 1)
                {
                    string after = filebody.Substring(splitMarkIndex + 1);
                    try
                    {
                        number = Convert.ToInt16(after);
                    }
                    catch
                    {
                        fileName = String.Format("{0}_0{1}", filebody, fileExtension);
                        return GetNotExistFileName(dirData, fileName, checksumCode);
                    }
                }

                number++;
                fileName = String.Format("{0}_{1}{2}", filebody, number, fileExtension);
                return GetNotExistFileName(dirData, fileName, checksumCode);
            }
            return fileName;
		}

		/// <summary>
		/// Search the directory data by dirPath from databasa. 
		/// </summary>
		/// <param name="dirPath">directory path</param>
		/// <returns>dataRow of datadirectory</returns>
		public static DataSet.Directory_TableRow FindDirectoryData(string dirPath)
		{
			// A path ending in a separator has an empty short name and returns null without a
			// lookup.
			string dirShortName = dirPath.Substring(dirPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
			if(dirShortName == "")
			{
				return null;
			}

            DataSet.Directory_TableRow dirData = Database.DataSource.FindDirectory(dirPath);
			return dirData;
		}   // FindDirectoryData()

		/// <summary>
		/// This method will search the file data in the local dirPath by fileName.
		/// </summary>
		public static DataSet.File_TableRow FindFileData(DataSet.Directory_TableRow dirData, string checksumCode)
		{
			if (dirData == null) return null;
			DataSet.File_TableRow fileTable = dirData.FindFile(checksumCode);
			// Only a row whose Thumb0UID equals the checksum exactly is returned.
			if(fileTable != null && fileTable.Thumb0UID != checksumCode)
			{
				return null;
			}
			return fileTable;
		}   // FindFileData()

		/// <summary>
		/// This method will search a file data from whole database.
		/// </summary>
		public DataSet.File_TableRow SearchFileDataInner(RootData dataSource, string filePath, string checksumCode, bool extendFlag, int currentIndex, int totalFiles)
		{
			int dirCount = dataSource.Count;
			// With no directories this is infinity, but the loop never runs and null is returned.
			float percentPerDirectory = (float) 1 / dataSource.Count;
			// Each file owns 1/totalFiles of the bar, and the directory search fills at most 0.7
			// of that share.
			float percentPerFile =(float) 1 / totalFiles * SEARCH_FILE_DATA_SPEEDTIME_PERCENT;
			for(int i=0; i<dirCount; i++)
			{
				DataSet.Directory_TableRow dirData = dataSource.Directories(i);

				// set Progress bar.
				float contentPercent =(float) (i+1) * percentPerDirectory;
				float basePercent = (float) currentIndex / totalFiles;
				// Example with 4 files, currentIndex 1, 2 directories and i = 0: 0.5 * 0.175 +
				// 0.25 = 0.3375. Convert.ToInt16 rounds this, so the bar shows 34.
				float currentPercent = contentPercent * percentPerFile + basePercent;
				SetProgressBar(Convert.ToInt16(currentPercent*100));

				if(dirData.IsExtendDir == extendFlag)
				{
					DataSet.File_TableRow fileData = SearchFileData(dirData, filePath, checksumCode);
					if(fileData != null)
					{
						return fileData;
					}	
				}
			}
			return null;
		}   // SearchFileDataInner()

		/// <summary>
		/// This method will search a file data from whole database.
		/// </summary>
		public static DataSet.File_TableRow SearchFileData(RootData dataSource, string filePath, string checksumCode, bool extendFlag)
		{
			int dirCount = dataSource.Count;
			for(int i=0; i<dirCount; i++)
			{
				DataSet.Directory_TableRow dirData = dataSource.Directories(i);
				// Only directories whose IsExtendDir equals extendFlag are searched, so extend and
				// non-extend directories are never mixed.
				if(dirData.IsExtendDir == extendFlag)
				{
					DataSet.File_TableRow fileData = SearchFileData(dirData, filePath, checksumCode);
					if(fileData != null)
					{
						return fileData;
					}	
				}
			}
			return null;
		}   // SearchFileData()

		/// <summary>
		/// This method will search a file data from whole database.
		/// </summary>
		public static DataSet.File_TableRow SearchFileData(DataSet.Directory_TableRow dirData, string filePath, string fileChecksumCode)
		{
			if(dirData == null) return null;
			int fileCount = dirData.Count;
			for(int j=0; j<fileCount; j++)
			{
				DataSet.File_TableRow fileData = dirData.Files(j);
                // This is a linear scan, and the first row with a matching Thumb0UID wins.
                if(fileData.Thumb0UID == fileChecksumCode)
				{
					return fileData;	
				}
			}
			return null;
		}   // SearchFileData()
		#endregion

		/// <summary>
		/// This method will import a data header to database and return it.
		/// </summary>
		public static DataSet.Directory_TableRow ImportDirectoryData(string dirPath, bool extend)
		{
			string dirName = dirPath;
			if(dirName.EndsWith(Path.DirectorySeparatorChar.ToString())) dirName = dirName.Substring(0, dirName.Length - 1);
			// "D:\DCIM\100CANON" gives the display name "100CANON", and a drive root such as "E:\"
			// keeps "E:". The lookup below uses dirPath unchanged.
			if(!dirName.EndsWith(":")) dirName = dirName.Substring(dirName.LastIndexOf(Path.DirectorySeparatorChar) + 1);

			DataSet.Directory_TableRow dirData = Database.DataSource.FindDirectory(dirPath);
			// The extend flag only applies when the row is created; an existing directory keeps
			// its flag.
			if(dirData == null)
			{
				dirData = Database.DataSource.NewDirectory(dirName , dirPath , extend);
				if(object.Equals(null, dirData))
				{
					return null;
				}
			}
			return dirData;
		}   // ImportDirectoryData()

		/// <summary>
		/// This method will import video and image data to database by file path.
		/// </summary>
		public static bool ImportFileData(string filePath, string checksumCode, Utils.Common.MediaType type, bool importFlag)
		{
			string fullPath = filePath;
			// filePath must contain a separator. A path ending in one gives an empty name and
			// returns false.
			string dirPath = fullPath.Substring(0, fullPath.LastIndexOf(Path.DirectorySeparatorChar));
			DataSet.Directory_TableRow dirData = ImportDirectoryData(dirPath, false);
			if(dirData != null)
			{
				string fileName = fullPath.Substring(fullPath.LastIndexOf(Path.DirectorySeparatorChar) + 1); 
				if(fileName != "") 
				{
					return ImportFileData(dirData, fileName, checksumCode, type, importFlag);
				}
			}
			return false;
		}		// ImportFileData()

		/// <summary>
		/// This method will import the file data to database.
		/// </summary>
		public static bool ImportFileData(DataSet.Directory_TableRow dirData, string fileName, string checksumCode, Utils.Common.MediaType type, bool importFlag)
		{
			if(dirData == null) 
            { 
                return false; 

            }
			string filePath = Path.Combine(dirData.Path, fileName);
			
			// Errors reading the media info or thumbnail are logged and returned as false, so one
			// bad file does not end the import.
			try
			{
				Common.MediaInfo info = Common.GetMediaInfo(filePath);
				return ImportFileData(dirData, fileName, checksumCode, type, importFlag, Common.GetThumbnail(filePath), info);
			}
			catch(Exception ex)
			{
				Trace.Error("ImportFileData Error", ex);
				return false;
			}
		}   // ImportFileData()

		/// <summary>
		/// This method will import the file data to database. with the params Image thumbnail and the file info.
		/// </summary>
		/// <param name="dirData">The model dirctory</param>
        /// <param name="fileName">File Name </param>
        /// <param name="checksumCode">The importing file thumbnail checksumCode</param>
        /// <param name="type">Media Type </param>
        /// <param name="importFlag">Whether Contained the Import Flag </param>
        /// <param name="thumbnail">The file thumbnail</param> 
        /// <param name="info">The file information</param>
		/// <returns>if true == successful, if false == fail</returns>
		public static bool ImportFileData(DataSet.Directory_TableRow dirData, string fileName, string checksumCode, Utils.Common.MediaType type, bool importFlag, Image thumbnail, Common.MediaInfo info)
		{
			// Nothing is recorded without a thumbnail or when the file is not on disk.
			if(dirData == null || thumbnail == null) return false;
			string filePath = Path.Combine(dirData.Path, fileName);
			if(!Common.FileExists(filePath)) { return false; }

            //A row with the same file name but another checksum is deleted
			if(!importFlag) {
				DataSet.File_TableRow fileData = dirData.FindFileByName(fileName);
				if(fileData != null && fileData.Thumb0UID != checksumCode) {
					fileData.Delete();
				}
			}

			// The checksum identifies the row. An existing row is updated in place and keeps its
			// file name.
			DataSet.File_TableRow fileTable = dirData.FindFile(checksumCode);
			if(fileTable == null) 
			{
				// Both the created and modified times take the file's modified time.
				fileTable = dirData.NewFile(checksumCode, fileName, false, importFlag, 
							(byte)type, info.ModifiedDateTime, info.ModifiedDateTime, 
							(int) info.FileSize, thumbnail);
			}
			else
			{
				// When SetThumbnail fails the row is left unchanged, but the method still returns
				// true.
				if(fileTable.SetThumbnail(thumbnail))
				{
					fileTable.FavoriteFlag = false;
					fileTable.ImportFlag = importFlag;
					fileTable.MediaType = (byte)type;
					fileTable.CreatedDateTime = info.ModifiedDateTime;
					fileTable.ModifiedDateTime = info.ModifiedDateTime;
					fileTable.FileSize = (int) info.FileSize;
					fileTable.ThumbWith = thumbnail.Width;
					fileTable.ThumbHeight = thumbnail.Height;
					fileTable.Save();				
				}
			}
			return fileTable != null;
		}   // ImportFileData()

		/// <summary>
		/// This method will clean all file data in a dirctory.
		/// </summary>
		/// <param name="dirPath">The clean directory local path</param>
		public static void CleanDirectory(string dirPath)
		{
            DataSet.Directory_TableRow dirData = Database.DataSource.FindDirectory(dirPath);
            if (dirData != null)
            {
                DataSet.File_TableRow fileData = dirData.Files(0);
                // Relies on Delete removing the row, so that Files(0) returns the next row and
                // finally null when the directory is empty.
                while (fileData != null)
                {
                    fileData.Delete();
                    fileData = dirData.Files(0);
                }
            }
		}	// CleanDirectory()

		/// <summary>
		/// This method will update the thumbnail when videoThumb.exe refresh the video's thumbnail
		/// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="checksumCode"></param>
        /// <returns></returns>
		public static bool UpdateThumb(string fileFullPath, string checksumCode)
		{
			Image thumb = Common.GetVideoThumb(fileFullPath);
			if(thumb == null) return false;
			FileInfo fileInfo = new FileInfo(fileFullPath);
			// Creates the directory row when the folder is not yet catalogued.
			DataSet.Directory_TableRow dirData = ImportDirectoryData(fileInfo.DirectoryName, false);
			if(dirData == null) return false;

			DataSet.File_TableRow fileData = dirData.FindFile(checksumCode);
			if(fileData != null && fileData.SetThumbnail(thumb))
			{
				fileData.ThumbWith = thumb.Width;
				fileData.ThumbHeight = thumb.Height;
				fileData.Save();
				return true;
			}
			return false;
		}	// UpdateThumb()

        /// <summary>
        /// This method will return the existant picture from local database.
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="checksumCode"></param>
        /// <returns></returns>
        public static Image GetDatabaseThumb(string fileFullPath, string checksumCode)
        {
            FileInfo fileInfo = new FileInfo(fileFullPath);
            // ImportDirectoryData creates a directory row as a side effect when the folder is not
            // catalogued.
            DataSet.File_TableRow fileData = FindFileData(ImportDirectoryData(fileInfo.DirectoryName, false), checksumCode);
            if (fileData != null)
            {
                return fileData.GetThumbnail();
            }
            return null;
        }

	}

    /// <summary>
    /// Import event args will carry the status code and descript the whole importing datails
    /// </summary>
	public class ImportEventArgs : EventArgs
	{
		private ImportStatus m_ImportStatus;

		public string SourceDirPath
		{
			get { return this.m_SourceDirPath; }
		}

		public string DestDirPath
		{
			get { return this.m_DestDirPath; }
		}

		public string[] FileNames
		{
			get {
				// FileNames is never null, so callers can read its Length directly.
				if(this.m_FileNames == null) {
					return new string[0];
				}
				return this.m_FileNames; 
			}
		}

		public string[] ChecksumCodes
		{
			get {
				// ChecksumCodes is an empty array when none were given, and DoWork then hashes
				// every file.
				if(this.m_ChecksumCodes == null || this.m_ChecksumCodes.Length == 0) {
					return new string[0];
				}
				return this.m_ChecksumCodes; 
			}
		}
		public bool DeleteFlag
		{
			get { return this.m_DeleteFlag; }
		}

		public bool CleanDirFlag
		{
			get { return this.m_CleanDirFlag; }
		}

		/// <summary>
		/// CopyFlag is always the inverse of ExtendFlag.
		/// </summary>
		public bool CopyFlag
		{
			get { return !this.m_ExtendFlag; }
		}

		public bool ExtendFlag
		{
			get { return this.m_ExtendFlag; }
		}

		public ImportStatus ImportStatus
		{
			get { return this.m_ImportStatus; }
			set { this.m_ImportStatus = value; }
		}

		private bool m_CleanDirFlag;
		private bool m_DeleteFlag;
		private bool m_ExtendFlag;
		private string m_SourceDirPath;
		private string m_DestDirPath;
		private string[] m_FileNames;
		private string[] m_ChecksumCodes;

		/// <summary>
		/// Status-only args carry no paths or files, so FileNames and ChecksumCodes return empty
		/// arrays.
		/// </summary>
		public ImportEventArgs(ImportStatus status)
		{
			this.m_ImportStatus = status;
		}

		public ImportEventArgs(string sourDirPath, string destDirPath, string[] fileNames, string[] checksumCodes, bool extend, bool delete) 
		{
			this.m_ImportStatus = ImportStatus.Completed;
			this.m_SourceDirPath = sourDirPath;
			this.m_DestDirPath = destDirPath;
			this.m_FileNames = fileNames;
			this.m_ChecksumCodes = checksumCodes;
			this.m_ExtendFlag = extend;
			this.m_DeleteFlag = delete;
			this.m_CleanDirFlag = false;
		}

		public ImportEventArgs(string sourDirPath, string destDirPath, string[] fileNames, bool extend, bool delete)
		{
			this.m_ImportStatus = ImportStatus.Completed;
			this.m_SourceDirPath = sourDirPath;
			this.m_DestDirPath = destDirPath;
			this.m_FileNames = fileNames;
			this.m_ExtendFlag = extend;
			this.m_DeleteFlag = delete;
			this.m_CleanDirFlag = false;
		}

		public ImportEventArgs(string sourDirPath, string destDirPath, string[] fileNames, bool extend, bool delete, bool cleanDir)
		{
			this.m_ImportStatus = ImportStatus.Completed;
			this.m_SourceDirPath = sourDirPath;
			this.m_DestDirPath = destDirPath;
			this.m_FileNames = fileNames;
			this.m_ExtendFlag = extend;
			this.m_DeleteFlag = delete;
			this.m_CleanDirFlag = cleanDir;
		}
	}
}
