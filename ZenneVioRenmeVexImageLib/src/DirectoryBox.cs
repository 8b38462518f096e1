using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Utils.Common;
using ZenneVio.RenmeVex.DAL;

namespace ZenneVio.RenmeVex.ImageLib
{
    /// <summary>
    /// It allows to display the thumbnails of a given folder and select them
    /// </summary>
    public partial class DirectoryBox : FlowLayoutPanel
    {
        /// <summary>
        /// The owner must set this value; resizing is skipped while it is zero.
        /// </summary>
        public int ViewerHeight;
        /// <summary>
        /// Overwritten with the panel width on every size change.
        /// </summary>
        public int ViewerWidth;

        private ThumbDataSet.Directory_TableRow m_DataSource;
        private PhotoUnitBox m_LastSelectedBox;
        private DirectoryHeader m_Header;
        private bool m_ShowFavoriteIcon = true;
        private bool m_ShowShadow = true;
        private bool m_FilterPhoto = false;
        private bool m_FilterVideo = false;
        private bool m_FilterEdit = false;
        private bool m_FilterProject = false;
        private bool m_FilterNotFavorite = false;
        private bool m_FilterImport = false;
        private bool m_Selected = true;
        private bool m_EnableMultiSelect = false;
        private bool m_ShiftKeyDown = false;
        private bool m_CtrlKeyDown = false;
        private bool m_FixedThumbnailSize = false;
        private int m_ColumnCount = 5;
        private int m_RowCount = 5;
        private Size m_ThumbnailSize = new Size(160, 120);
        private Padding m_ThumbMargin = new Padding(3);
        private AnchorStyles m_PhotoAnchor;
        private Color m_NormalColor;
        private Color m_HighlightColor;
        private Color m_ThumbBackColor;
        private Color m_ThumbFrameColor = Color.LightGray;
        private Image FavoriteNormalImage;
        private Image FavoriteSelectedImage;

        private FileEventHandler SelectedFileClickEvent;
        private FileEventHandler FileDoubleClickEvent;
        private FileEventHandler FileSelectChangeEvent;

        public DirectoryBox()
        {
            this.InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // The panel itself never takes focus; Shift and Ctrl state come from the boxes' key
            // events.
            this.SetStyle(ControlStyles.Selectable, false);

            // Header mouse events are forwarded in panel coordinates so dragging over the header
            // behaves like dragging over the panel.
            m_Header.Click        += new EventHandler(OnHeaderClick);
            m_Header.MouseDown    += new MouseEventHandler(OnHeaderMouseDown);
            m_Header.MouseMove    += new MouseEventHandler(OnHeaderMouseMove);
            m_Header.MouseUp      += new MouseEventHandler(OnHeaderMouseUp);
        }

        /// <summary>
        /// Dispose all user controls and data bindings
        /// </summary>
        public void Dispose()
        {
            // Disposes every thumbnail box and detaches from the catalogue, so its events no
            // longer reach this panel.
            RemoveAllFileBox();

            if ( FavoriteNormalImage != null )
            {
                FavoriteNormalImage.Dispose();
                FavoriteNormalImage = null;
            }
            if ( FavoriteSelectedImage != null )
            {
                FavoriteSelectedImage.Dispose();
                FavoriteSelectedImage = null;
            }

            if ( m_DataSource != null )
            {
                // Removing with a new delegate works because delegates compare equal by target and
                // method.
                m_DataSource.FileAdded   -= new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileAdded);
                m_DataSource.FileDeleting -= new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileDeleting);
                m_DataSource.FileChanged -= new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileChanged);

                m_DataSource = null;
            }
        }

        /// <summary>
        /// Delete all files by the dataset 
        /// </summary>
        public void Delete()
        {
            if ( m_DataSource != null )
                m_DataSource.Delete();
        }

        /// <summary>
        /// It will be called if an already selected photo or video thumbnail is clicked again
        /// </summary>
        public event FileEventHandler SelectedFileClick
        {
            add { SelectedFileClickEvent += value; }
            remove { SelectedFileClickEvent -= value; }
        }
        /// <summary>
        /// It will be called if any photo or video thumbnail is double clicked
        /// </summary>
        public event FileEventHandler FileDoubleClick
        {
            add { FileDoubleClickEvent += value; }
            remove { FileDoubleClickEvent -= value; }
        }
        /// <summary>
        /// It will be called if the selection status is changed
        /// </summary>
        public event FileEventHandler FileSelectChange
        {
            add { FileSelectChangeEvent += value; }
            remove { FileSelectChangeEvent -= value; }
        }

        #region Public Properties

        /// <summary>
        /// The space near the thumbnail
        /// </summary>
        [Category("Appearance")]
        public Padding ThumbMargin
        {
            set { m_ThumbMargin = value; }
            get { return m_ThumbMargin; }
        }
        /// <summary>
        /// The color of the directory header
        /// </summary>
        [Category("Appearance")]
        public Color HeaderBackColor
        {
            set { m_Header.BackColor = value; }
            get { return m_Header.BackColor; }
        }
        /// <summary>
        /// Display or set the text showing on the directory header window
        /// </summary>
        [Category("Appearance")]
        public string DirectoryName
        {
            // Needs BindData first, since m_DataSource is used. Every set writes through to the
            // catalogue and saves it.
            set
            { 
                m_Header.DirectoryName = value;
                m_DataSource.DirectoryName = value;
                m_DataSource.Save();
            }
            get { return m_Header.DirectoryName; }
        }
        /// <summary>
        /// Display or set the directory of photo and video files
        /// </summary>
        [Category("Appearance")]
        public string Path
        {
            // Needs BindData first. Each set saves the catalogue. GetSelectedFiles and GetAllFiles
            // build paths from the header's copy of this value.
            set
            { 
                m_Header.Path = value;
                m_DataSource.Path = value;
                m_DataSource.Save();
            }
            get { return m_Header.Path; }
        }
        /// <summary>
        /// The column number to display
        /// </summary>
        [Category("Appearance")]
        public int ColumnCount
        {
            set { m_ColumnCount = value; }
            get { return m_ColumnCount; }
        }
        /// <summary>
        /// The row number to display
        /// </summary>
        [Category("Appearance")]
        public int RowCount
        {
            set { m_RowCount = value; }
            get { return m_RowCount; }
        }
        /// <summary>
        /// Show or hide the the favorite icon
        /// </summary>
        [Category("Appearance")]
        public bool ShowFavoriteIcon
        {
            set { m_ShowFavoriteIcon = value; }
            get { return m_ShowFavoriteIcon; }
        }
        /// <summary>
        /// Show or hide the thumbnail shadow
        /// </summary>
        [Category("Appearance")]
        public bool ShowShadow
        {
            set { m_ShowShadow = value; }
            get { return m_ShowShadow; }
        }
        /// <summary>
        /// Hide the photo thumbnails
        /// </summary>
        [Category("Appearance")]
        public bool FilterPhoto
        {
            set { m_FilterPhoto = value; }
            get { return m_FilterPhoto; }
        }
        /// <summary>
        /// Hide the video thumbnails
        /// </summary>
        [Category("Appearance")]
        public bool FilterVideo
        {
            set { m_FilterVideo = value; }
            get { return m_FilterVideo; }
        }
        /// <summary>
        /// Hide the files that are not favorite files
        /// </summary>
        [Category("Appearance")]
        public bool FilterNotFavorite
        {
            set { m_FilterNotFavorite = value; }
            get { return m_FilterNotFavorite; }
        }
        /// <summary>
        /// Hide the edit files
        /// </summary>
        [Category("Appearance")]
        public bool FilterEdit
        {
            set { m_FilterEdit = value; }
            get { return m_FilterEdit; }
        }
        /// <summary>
        /// Hide the project files
        /// </summary>
        [Category("Appearance")]
        public bool FilterProject
        {
            set { m_FilterProject = value; }
            get { return m_FilterProject; }
        }
        /// <summary>
        /// Only display those are not are imported to project files
        /// </summary>
        [Category("Appearance")]
        public bool FilterImport
        {
            set { m_FilterImport = value; }
            get { return m_FilterImport; }
        }
        /// <summary>
        /// Show or hide the header
        /// </summary>
        [Category("Appearance")]
        public bool ShowHeader
        {
            set { m_Header.Visible = value; }
            get { return m_Header.Visible; }
        }
        /// <summary>
        /// Set the size of the thumbnail
        /// </summary>
        [Category("Appearance")]
        public Size ThumbnailSize
        {
            set { m_ThumbnailSize = value; }
            get { return m_ThumbnailSize; }
        }
        /// <summary>
        /// Set the selected of the all files in the directory
        /// </summary>
        [Category("Appearance")]
        public bool Selected
        {
            set
            {
                // Only acts on a real change. Deselecting the directory also clears every
                // thumbnail selection and raises FileSelectChange.
                if ( m_Selected != value )
                {
                    m_Selected = value;

                    if ( m_Selected )
                        this.BackColor = m_HighlightColor;
                    else
                    {
                        this.BackColor = m_NormalColor;
                        SelectAllFiles(false);
                    }
                }
            }
            get { return m_Selected; }
        }
        /// <summary>
        /// Fixed or manually the size of the thumbnails
        /// </summary>
        [Category("Appearance")]
        public bool FixedThumbnailSize
        {
            set { m_FixedThumbnailSize = value; }
            get { return m_FixedThumbnailSize; }
        }
        /// <summary>
        /// Enable or disable the multi-selection function
        /// </summary>
        [Category("Appearance")]
        public bool EnableMultiSelect
        {
            set { m_EnableMultiSelect = value; }
            get { return m_EnableMultiSelect; }
        }
        /// <summary>
        /// The color of the control
        /// </summary>
        public override Color BackColor
        {
            set
            { 
                base.BackColor = value;
                PrepareFavoriteIcon();
            }
            get { return base.BackColor; }
        }
        /// <summary>
        /// The color used to hightlight
        /// </summary>
        [Category("Appearance")]
        public Color HighLightColor
        {
            set { m_HighlightColor = value; }
            get
            {
                if ( m_HighlightColor.IsEmpty )
                    m_HighlightColor = this.BackColor;
                return m_HighlightColor;
            }
        }
        /// <summary>
        /// The color used to show the normal stauts
        /// </summary>
        [Category("Appearance")]
        public Color NormalColor
        {
            set { m_NormalColor = value; }
            get
            {
                if ( m_NormalColor.IsEmpty )
                    m_NormalColor = this.BackColor;
                return m_NormalColor;
            }
        }
        /// <summary>
        /// The background color of the thumbnail
        /// </summary>
        [Category("Appearance")]
        public Color ThumbBackColor
        {
            set { m_ThumbBackColor = value; }
            get { return m_ThumbBackColor; }
        }
        /// <summary>
        /// The color of the thumbnail frame
        /// </summary>
        [Category("Appearance")]
        public Color ThumbFrameColor
        {
            set { m_ThumbFrameColor = value; }
            get { return m_ThumbFrameColor; }
        }
        /// <summary>
        /// The behaviour of anchor
        /// </summary>
        [Category("Layout")]
        public AnchorStyles PhotoAnchor
        {
            set { m_PhotoAnchor = value; }
            get { return m_PhotoAnchor; }
        }

        #endregion

        /// <summary>
        /// Get the image of an item by the item name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Image GetThumbnail(string fileName)
        {
            // Returns null for a file that has no box, including one hidden by a filter.
            PhotoUnitBox fileBox = FindFileBox(fileName);
            if ( fileBox != null )
                return fileBox.ThumbImage;

            return null;
        }       

        /// <summary>
        /// Get all selected files in the directory
        /// </summary>
        /// <returns></returns>
        public MediaFileList GetSelectedFiles()
        {
            MediaFileList selectedFiles = new MediaFileList();
            for (int i=0; i<this.Controls.Count; i++)
            {
                if (this.Controls[i] is PhotoUnitBox)
                {
                    PhotoUnitBox file = (PhotoUnitBox)this.Controls[i];
                    if (file.Selected)
                    {
                        MediaFile tmpMediaFile = new MediaFile();
                        tmpMediaFile.FileName = file.FileName;
                        tmpMediaFile.FilePath = System.IO.Path.Combine(this.Path, file.FileName);
                        tmpMediaFile.MediaType = file.MediaType;
                        tmpMediaFile.ChecksumCode = file.ChecksumCode;

                        selectedFiles.Add(tmpMediaFile);
                    }
                }
            }
            return selectedFiles;
        }

        /// <summary>
        /// Get all files in the directory
        /// </summary>
        /// <returns></returns>
        public MediaFileList GetAllFiles()
        {
            MediaFileList allFiles = new MediaFileList();
            GetAllFiles(allFiles);
            return allFiles;
        }

        /// <summary>
        /// Appends to the given list; it does not clear it first.
        /// </summary>
        public void GetAllFiles(MediaFileList fileList)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is PhotoUnitBox)
                {
                    PhotoUnitBox file = (PhotoUnitBox)this.Controls[i];
                    MediaFile tmpMediaFile = new MediaFile();
                    tmpMediaFile.FileName = file.FileName;
                    tmpMediaFile.FilePath = System.IO.Path.Combine(this.Path, file.FileName);
                    tmpMediaFile.MediaType = file.MediaType;
                    tmpMediaFile.ChecksumCode = file.ChecksumCode;

                    fileList.Add(tmpMediaFile);
                }
            }
        }

        /// <summary>
        /// Trigger the selected first file and call event
        /// </summary>
        public void SelectFirstFile()
        {
            // Index 0 is always the header added in InitializeComponent, so the first thumbnail is
            // at index 1. FileSelectChange is raised even when there is no thumbnail to select.
            if ((this.Controls.Count > 1) && (this.Controls[1] is PhotoUnitBox))
            {
                PhotoUnitBox file = (PhotoUnitBox)this.Controls[1];
                file.Selected = true;
            }

            OnFileSelectChange();
        }

        /// <summary>
        /// Only sets the given box as selected. Others keep their state, the anchor is unchanged
        /// and no event is raised.
        /// </summary>
        public void SelectSpecialFile(PhotoUnitBox boxSelected)
        {
            for (int i=0; i<this.Controls.Count; i++)
            {
                if (this.Controls[i] is PhotoUnitBox)
                {
                    PhotoUnitBox file = (PhotoUnitBox)this.Controls[i];
                    if ( file.Equals(boxSelected) )
                        file.Selected = true;
                }
            }
        }

        /// <summary>
        /// Select items and group by the rectangle on MouseMove. Call event if selection changed
        /// </summary>
        /// <param name="selectRectangle"></param>
        public void SelectFilesByMouseMove(Rectangle selectRectangle)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is PhotoUnitBox)
                {
                    PhotoUnitBox file = (PhotoUnitBox)this.Controls[i];
                    // BoxRectangle is in the box's own coordinates. Adding the box's Left and Top
                    // puts it in this panel's coordinates, the same space the forwarded mouse
                    // events use.
                    Rectangle boxRectangle = new Rectangle(file.Left + file.BoxRectangle.Left,
                                                           file.Top + file.BoxRectangle.Top,
                                                           file.BoxRectangle.Width,
                                                           file.BoxRectangle.Height);

                    // Boxes outside the rectangle are cleared, so each drag step replaces the
                    // selection instead of adding to it.
                    if (boxRectangle.IntersectsWith(selectRectangle))
                        file.Selected = true;
                    else
                        file.Selected = false;
                }
            }

            OnFileSelectChange();
        }

        /// <summary>
        /// Select all the visiable thumbnails and call event if selection status is changed
        /// </summary>
        /// <param name="select"></param>
        public void SelectAllFiles(bool select)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is PhotoUnitBox)
                {
                    PhotoUnitBox thumb = (PhotoUnitBox)this.Controls[i];
                    thumb.Selected = select;
                }
            }

            // The shift-click anchor is cleared. FileSelectChange is raised even if no box changed
            // state.
            m_LastSelectedBox = null;
            OnFileSelectChange();
        }


        /// <summary>
        /// Generate the directory with the specified data set
        /// </summary>
        /// <param name="dataSource"></param>
        public void BindData(ThumbDataSet.Directory_TableRow dataSource)
        {
            m_DataSource = dataSource;
            // The row events come from the importers' threads. The handle is made here, on the UI
            // thread, so that InvokeRequired marshals them while the box is still hidden.
            if (!IsHandleCreated)
                CreateHandle();

            m_DataSource.FileAdded   += new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileAdded);
            m_DataSource.FileDeleting += new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileDeleting);
            m_DataSource.FileChanged += new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileChanged);

            m_Header.Path = dataSource.Path;
            m_Header.DirectoryName = dataSource.DirectoryName;            
        }

        /// <summary>
        /// Add or remove the runtime file boxes 
        /// according to the item number in directory table and the item numbers in this control.
        /// BindItemEx is related to delete item mechansim 
        /// </summary>
        private void BindItemEx()
        {
            {
                PhotoUnitBox tmpPhotoBox;
                // Walk backwards because Controls.Remove shifts later indices down. Boxes whose
                // file name is not in the catalogue are removed here but not disposed.
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    if (this.Controls[i] is PhotoUnitBox)
                    {
                        bool hasUID = false;
                        tmpPhotoBox = (PhotoUnitBox)this.Controls[i];
                        for (int j = 0; j < m_DataSource.Count; j++)
                        {
                            ThumbDataSet.File_TableRow dataRow = m_DataSource.Files(j);

                            if (tmpPhotoBox.FileName == dataRow.FileName)
                            {
                                hasUID = true;
                                break;
                            }
                        }

                        if (!hasUID)
                            this.Controls.Remove(tmpPhotoBox);
                    }
                }
            }

            int fileIndex = 0;
            // fileIndex only advances when a row is kept. This relies on dataRow.Delete() taking
            // the row out of m_DataSource so the next row moves into the same index. Otherwise the
            // loop would not end.
            while (fileIndex < m_DataSource.Count)
            {
                ThumbDataSet.File_TableRow dataRow = m_DataSource.Files(fileIndex);
                // A row with no Thumb0UID, or whose file is gone from disk, is removed from the
                // catalogue as well as from the panel.
                if (dataRow.Thumb0UID == string.Empty || !System.IO.File.Exists(System.IO.Path.Combine(this.Path, dataRow.FileName)))
                {
                    RemoveFileBox(dataRow.FileName);
                    dataRow.Delete();
                }
                else
                {
                    AddFileBox(dataRow);
                    fileIndex++;
                }
            }
        }

        /// <summary>
        /// Add or remove the runtime file boxes according to the item number in directory table
        /// </summary>
        private void BindItem()
        {
            // Every box is removed and disposed first, so the panel is rebuilt from the rows under
            // the current filters.
            RemoveAllFileBox();

            for (int i = 0; i < m_DataSource.Count; i++)
            {
                ThumbDataSet.File_TableRow dataRow = m_DataSource.Files(i);
                if ((dataRow.Thumb0UID == string.Empty) || !Common.FileExists(System.IO.Path.Combine(this.Path, dataRow.FileName)))
                {
                    RemoveFileBox(dataRow.FileName);
                    dataRow.Delete();
                    // The next row has moved into this index.
                    i--;
                }
                else
                    AddFileBox(dataRow);
            }
        }

        /// <summary>
        /// Show files by default setting
        /// </summary>
        public void ShowDefault()
        {
            BindItem();
        }

        /// <summary>
        /// Only show the not imported files
        /// </summary>
        /// <param name="show"></param>
        public void ShowNotImported(bool show)
        {
            // Only the import filter changes; type and favourite filters keep their values.
            m_FilterImport = show;
            BindItem();
        }

        /// <summary>
        /// Show all files
        /// </summary>
        public void ShowAll()
        {
            // The import filter is left as it is.
            m_FilterPhoto = false;
            m_FilterVideo = false;
            m_FilterNotFavorite = false;
            m_FilterEdit = false;
            m_FilterProject = false;
            BindItem();
        }

        /// <summary>
        /// Only show the photos
        /// </summary>
        public void ShowOnlyPhoto()
        {
            m_FilterPhoto = false;
            m_FilterVideo = true;
            m_FilterNotFavorite = false;
            m_FilterEdit = true;
            m_FilterProject = true;
            BindItem();
        }

        /// <summary>
        /// Only show the vidoes
        /// </summary>
        public void ShowOnlyVideo()
        {
            m_FilterPhoto = true;
            m_FilterVideo = false;
            m_FilterNotFavorite = false;
            m_FilterEdit = true;
            m_FilterProject = true;
            BindItem();
        }

        /// <summary>
        /// Only show the favotie files
        /// </summary>
        public void ShowOnlyFavorite()
        {
            m_FilterPhoto = false;
            m_FilterVideo = false;
            m_FilterNotFavorite = true;
            m_FilterEdit = false;
            m_FilterProject = false;
            BindItem();
        }

        /// <summary>
        /// Only show the edit files
        /// </summary>
        public void ShowOnlyEdit()
        {
            m_FilterPhoto = true;
            m_FilterVideo = true;
            m_FilterNotFavorite = false;
            m_FilterEdit = false;
            m_FilterProject = true;
            BindItem();
        }

        /// <summary>
        /// Only show the project files
        /// </summary>
        public void ShowOnlyProject()
        {
            m_FilterPhoto = true;
            m_FilterVideo = true;
            m_FilterNotFavorite = false;
            m_FilterEdit = true;
            m_FilterProject = false;
            BindItem();
        }

        /// <summary>
        /// Delete the selected thumbnails
        /// </summary>
        public void DeleteSelectedFiles()
        {
            // The anchor is cleared first because its box may be among those deleted.
            m_LastSelectedBox = null;
            int deleteStart = 0;
            bool firstBox = false;
            int deleteCount = 0;
            // Walking backwards makes deleteStart the highest index of a selected box.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                if ( this.Controls[i] is PhotoUnitBox )
                {
                    PhotoUnitBox box = (PhotoUnitBox)this.Controls[i];
                    if ( box.Selected )
                    {
                        if ( firstBox == false )
                        {
                            deleteStart = i;
                            firstBox = true;
                        }
                        deleteCount++;

                        box.Delete();
                    }
                }
            }

            // Mark the first file will be selected after deleted
            if (!firstBox)
                return;

            // Index of the box to select once the deleted ones are gone: the highest selected
            // index minus the count, plus one. For example, with boxes selected at 3, 4 and 5,
            // deleteStart is 5 (the first one met walking backwards), deleteCount is 3, and the
            // result is 3. With selections at 2 and 5 it is 5 - 2 + 1 = 4. deleteCount is always
            // above zero here, because firstBox is set.
            int afterSelectedIndex = 0;
            if (deleteCount > 0)
                afterSelectedIndex = ( deleteStart - deleteCount + 1);
            // Clamp to the last control index so the lookup below stays in range.
            if (afterSelectedIndex > this.Controls.Count - 1)
                afterSelectedIndex = this.Controls.Count - 1;

            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                // Only a PhotoUnitBox at exactly that index is selected. If the index lands on the
                // header at 0, nothing is selected.
                if ( (this.Controls[i] is PhotoUnitBox) && (i == afterSelectedIndex) )
                {
                    PhotoUnitBox box = (PhotoUnitBox)this.Controls[i];
                    box.Selected = true;
                    break;
                }
            }

            // Dataset will delete the selected notes in UI according to the marks
            Delete();
        }


        #region Private

        /// <summary>
        /// Create the item and add to the flow layout window according to the given data row
        /// </summary>
        /// <param name="fileData"></param>
        private PhotoUnitBox AddFileBox(ThumbDataSet.File_TableRow fileData)
        {
            // Invalid media type will not be displayed
            if (fileData.MediaType == 0)
                return null;

            // Filter the imported files
            if (m_FilterImport && fileData.ImportFlag)
                return null;

            // Filter the non-favorite files
            if (m_FilterNotFavorite && !fileData.FavoriteFlag)
                return null;

            // Filter the photo files
            if (m_FilterPhoto && fileData.MediaType == 2)
                return null;

            // Filter the video files
            if (m_FilterVideo && fileData.MediaType == 4)
                return null;

            // Filter the edit files
            if (m_FilterEdit && fileData.MediaType == 8)
                return null;

            // Filter the project files
            if (m_FilterProject && fileData.MediaType == 16)
                return null;

            // An existing box for the file is returned as is, without rebinding or restyling. Use
            // UpdateFileBox to refresh its data.
            PhotoUnitBox fileBox = FindFileBox(fileData.FileName);

            // If can't find the item, create it.
            if (fileBox == null)
            {
                fileBox = new PhotoUnitBox();

                fileBox.Anchor = this.PhotoAnchor;
                fileBox.Margin = this.ThumbMargin;

                fileBox.Directory = this.Path;
                // These images are owned by this panel and disposed in Dispose(), not by the
                // boxes.
                fileBox.FavoriteNormalImage = this.FavoriteNormalImage;
                fileBox.FavoriteSelectedImage = this.FavoriteSelectedImage;

                fileBox.ShowShadow = this.m_ShowShadow;
                fileBox.ShowFavoriteIcon = this.m_ShowFavoriteIcon;
                fileBox.ThumbBackColor = this.ThumbBackColor;
                fileBox.ThumbFrameColor = this.ThumbFrameColor;
                fileBox.BackColor = this.BackColor;

                fileBox.FixedSize = this.FixedThumbnailSize;
                fileBox.BindData(fileData);
                this.Controls.Add(fileBox);
                fileBox.Size = ThumbnailSize;

                fileBox.BackgroundMouseDown += OnFileBoxBgMouseDown;
                fileBox.MouseMove += OnFileBoxMouseMove;
                fileBox.BackgroundMouseUp += OnFileBoxMouseUp;
                fileBox.ThumbDoubleClick += OnFileDoubleClick;
                fileBox.ThumbSelect += OnFileSelect;
                fileBox.Click += OnFileBoxClick;
                fileBox.KeyDown += OnFileBoxKeyDown;
                fileBox.KeyUp   += OnFileBoxKeyUp;
                fileBox.ItemDrag += OnFileDrag;
                fileBox.GiveFeedback += OnFileGiveFeedback;
            }

            return fileBox;
        }

        /// <summary>
        /// Rebind the item that shows the given data row
        /// </summary>
        /// <param name="fileData"></param>
        private void UpdateFileBox(ThumbDataSet.File_TableRow fileData)
        {
            PhotoUnitBox fileBox = FindFileBox(fileData.FileName);
            if ( fileBox != null )
                fileBox.BindData(fileData);
        }

        /// <summary>
        /// Find the item in this control by the given item file name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private PhotoUnitBox FindFileBox(string fileName)
        {
            // Reverse order is for avoiding to keep fetch the first control in the index 0
            for (int i = this.Controls.Count-1; i >= 0; i--)
            {
                if ( this.Controls[i] is PhotoUnitBox )
                {
                   PhotoUnitBox fileBox = (PhotoUnitBox)this.Controls[i];
                   if ( fileBox.FileName == fileName )
                        return fileBox;
                }
            }

            return null;
        }

        /// <summary>
        /// Remove the specified item from the flow layout window and dispose it
        /// </summary>
        /// <param name="box"></param>
        private void RemoveFileBox(PhotoUnitBox box)
        {
            if ( box != null )
            {
                this.Controls.Remove(box);
                box.Dispose();
                box = null;
            }
        }

        /// <summary>
        /// Remove the specified item from the flow layout window by the item name
        /// </summary>
        /// <param name="fileName"></param>
        private void RemoveFileBox(string fileName)
        {
            PhotoUnitBox box = FindFileBox(fileName);
            RemoveFileBox(box);
        }

        /// <summary>
        /// Remove all items from the flow layout window
        /// </summary>
        private void RemoveAllFileBox()
        {
            for (int i = this.Controls.Count-1; i >= 0; i--)
            {
                if ( this.Controls[i] is PhotoUnitBox )
                {
                    PhotoUnitBox box = (PhotoUnitBox)this.Controls[i];
                    RemoveFileBox(box);
                }
            }
        }

        /// <summary>
        /// It has to be called on occasion of new by the system default color of build-in favoriate icon. 
        /// </summary>
        private void PrepareFavoriteIcon()
        {
            // The bitmaps are created once and redrawn in place on every BackColor change. Boxes
            // hold these same Image instances, so they pick up the new look. InitializeComponent
            // sets BackColor, which runs this method, so both images exist before any box is
            // created.
            // Each read of a resource gives a new bitmap, so each star is read once and disposed.
            Image starY = ZenneVio.RenmeVex.ImageLib.Properties.Resources.Star_Y;
            if ( FavoriteNormalImage == null )
                FavoriteNormalImage = new Bitmap(starY.Width, starY.Height);            
            Graphics gNor = Graphics.FromImage(FavoriteNormalImage);
            // The star is drawn over the current back color, so the icon's background matches the
            // panel.
            gNor.Clear(this.BackColor);
            gNor.DrawImage(starY, 0, 0, FavoriteNormalImage.Width, FavoriteNormalImage.Height);
            gNor.Dispose();
            starY.Dispose();

            Image starG = ZenneVio.RenmeVex.ImageLib.Properties.Resources.Star_G;
            if (FavoriteSelectedImage == null)
                FavoriteSelectedImage = new Bitmap(starG.Width, starG.Height);            
            Graphics gSel = Graphics.FromImage(FavoriteSelectedImage);
            gSel.Clear(this.BackColor);
            gSel.DrawImage(starG, 0, 0, FavoriteSelectedImage.Width, FavoriteSelectedImage.Height);
            gSel.Dispose();
            starG.Dispose();

            foreach (Control ctrl in this.Controls)
            {
                if ( ctrl is PhotoUnitBox )
                {
                    PhotoUnitBox tmpPhotoBox = (PhotoUnitBox)ctrl;

                    // Back color and favourite images are the only appearance settings pushed to
                    // existing boxes. The other settings copied in AddFileBox reach only boxes
                    // created after they change.
                    tmpPhotoBox.BackColor = this.BackColor;
                    tmpPhotoBox.FavoriteNormalImage = this.FavoriteNormalImage;
                    tmpPhotoBox.FavoriteSelectedImage = this.FavoriteSelectedImage;
                }
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// When file(s) was added to directory table, this method will map or recheck the photo or video files
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileAdded(object sender, ThumbDataSet.Directory_TableRow.FileEventArg e)
        {
            // Catalogue events may arrive on another thread. Invoke runs the handler again on the
            // UI thread and waits for it to finish.
            if (this.InvokeRequired)
                this.Invoke(new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileAdded), sender, e);
            else
                AddFileBox(e.FileData);
        }

        /// <summary>
        /// When file(s) are deleting from directory table, this event should be triggered to remove file box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileDeleting(object sender, ThumbDataSet.Directory_TableRow.FileEventArg e)
        {
            if (this.InvokeRequired)
                this.Invoke(new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileDeleting), sender, e);
            else
                RemoveFileBox(e.FileData.FileName);
        }

        /// <summary>
        /// Item(s) were changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileChanged(object sender, ThumbDataSet.Directory_TableRow.FileEventArg e)
        {
            if (this.InvokeRequired)
                this.Invoke(new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(OnFileChanged), sender, e);
            else
                UpdateFileBox(e.FileData);
        }

        /// <summary>
        /// Call the select event and the selection change event according to selection type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileSelect(object sender, EventArgs e)
        {
            bool postClick = false;
            PhotoUnitBox fileBox = (PhotoUnitBox)sender;

            // Select multiple items by Shift-down +
            if (m_EnableMultiSelect && m_ShiftKeyDown)
            {
                // With no anchor, a shift-click just selects the clicked box and makes it the
                // anchor.
                if (m_LastSelectedBox != null)
                {
                    // Find the index of the first selected item and last selected item to group the selected item
                    int firstIndex = this.Controls.IndexOf(m_LastSelectedBox);
                    int lastIndex = this.Controls.IndexOf(fileBox);

                    // If either box is no longer among the controls, the click is ignored: no
                    // selection change, no anchor update and no event.
                    if (firstIndex == -1 || lastIndex == -1)
                        return;

                    // Shift-click range: step from the anchor towards the clicked box, covering
                    // the anchor but not the clicked box, which is selected below. For example,
                    // with the anchor at 2 and a click at 6, boxes 2, 3, 4 and 5 are selected;
                    // with the anchor at 6 and a click at 2, boxes 6, 5, 4 and 3 are. Boxes
                    // outside the range keep their state.
                    int sortOrder = (firstIndex < lastIndex ? 1 : -1);
                    int length = Math.Abs(lastIndex - firstIndex);

                    for (int i = 0; i < length; i++)
                    {
                        int index = firstIndex + i * sortOrder;
                        if (this.Controls[index] is PhotoUnitBox)
                            ((PhotoUnitBox)this.Controls[index]).Selected = true;
                    }
                }

                fileBox.Selected = true;
                m_LastSelectedBox = fileBox;
            }
            // Select multiple items by Crtl-down +
            else if (m_EnableMultiSelect && m_CtrlKeyDown)
            {
                if (!fileBox.Selected)
                {
                    fileBox.Selected = true;
                    m_LastSelectedBox = fileBox;
                }
                else
                {
                    fileBox.Selected = false;
                    // Un-selecting with Ctrl clears the anchor, so the next shift-click starts a
                    // new range from the clicked box.
                    m_LastSelectedBox = null;
                }
            }
            else
            {
                // A plain click on a box that was already selected also raises SelectedFileClick,
                // after FileSelectChange.
                if (fileBox.Selected)
                    postClick = true;

                // SelectAllFiles clears the anchor and raises FileSelectChange with the selection
                // empty. The anchor is therefore set afterwards, and FileSelectChange is raised
                // again below with the new box.
                SelectAllFiles(false);
                fileBox.Selected = true;

                m_LastSelectedBox = fileBox;
            }

            OnFileSelectChange();

            if( postClick )
                OnSelectedFileClick(sender, e);
        }

        /// <summary>
        /// If selected files changed
        /// </summary>
        private void OnFileSelectChange()
        {
            if ( FileSelectChangeEvent != null )
                FileSelectChangeEvent( this, new FileEventArgs( GetSelectedFiles() ) );
        }

        /// <summary>
        /// Will call the selected file click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedFileClick(object sender, EventArgs e)
        {
            PhotoUnitBox tmpPhoto = (PhotoUnitBox)sender;
            if (SelectedFileClickEvent != null)
            {
                MediaFile tmpMediaFile = new MediaFile();
                tmpMediaFile.FileName = tmpPhoto.FileName;
                tmpMediaFile.FilePath = System.IO.Path.Combine(m_DataSource.Path, tmpPhoto.FileName);
                tmpMediaFile.MediaType = tmpPhoto.MediaType;
                tmpMediaFile.ChecksumCode = tmpPhoto.ChecksumCode;

                SelectedFileClickEvent(tmpPhoto, new FileEventArgs(tmpMediaFile));
            }
        }

        /// <summary>
        /// Will call the file double click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileDoubleClick(object sender, EventArgs e)
        {
            if (FileDoubleClickEvent != null)
            {
                MediaFile tmpMediaFile = new MediaFile();
                tmpMediaFile.FileName = ((PhotoUnitBox)sender).FileName;
                tmpMediaFile.FilePath = System.IO.Path.Combine(m_DataSource.Path, ((PhotoUnitBox)sender).FileName);
                tmpMediaFile.MediaType = ((PhotoUnitBox)sender).MediaType;
                tmpMediaFile.ChecksumCode = ((PhotoUnitBox)sender).ChecksumCode;

                FileDoubleClickEvent(sender, new FileEventArgs(tmpMediaFile));
            }

            // After FileDoubleClick, the panel's own Click is raised as well.
            this.OnClick(e);
        }

        /// <summary>
        /// Start dragging the file of the thumbnail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileDrag(object sender, ItemDragEventArgs e)
        {
            PhotoUnitBox photoBox = (PhotoUnitBox)sender;
            string photoName = System.IO.Path.Combine(m_DataSource.Path, photoBox.FileName);

            // The data carries the full path, and only a Move effect is offered.
            photoBox.DoDragDrop(new DragDropPhoto(photoName), DragDropEffects.Move);
        }

        /// <summary>
        /// Use thumbnail cursor to display while the file is moved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            PhotoUnitBox photoBox = (PhotoUnitBox)sender;

            // Must be false, or Cursor.Current set here is overridden by the default drag cursors.
            e.UseDefaultCursors = false;

            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                Cursor.Current = photoBox.ThumbCursor;
            else
                Cursor.Current = Cursors.Default;
        }

        #endregion Event Handler

        #region Header File Event Handler 

        /// <summary>
        /// Call the click event on OnClick method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// Merge the MouseDown event of the children items to the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderMouseDown(object sender, MouseEventArgs e)
        {
            Control itemBox = (Control)sender;
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, itemBox.Left + e.X, itemBox.Top + e.Y, e.Delta));
        }

        /// <summary>
        /// Merge the MouseMove event of the children items to the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderMouseMove(object sender, MouseEventArgs e)
        {
            Control itemBox = (Control)sender;
            // Adds the child's offset so the panel's mouse handling sees one coordinate space.
            this.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, itemBox.Left + e.X, itemBox.Top + e.Y, e.Delta));
        }

        /// <summary>
        /// Merge the MouseUp event of the children items to the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderMouseUp(object sender, MouseEventArgs e)
        {
            Control itemBox = (Control)sender;
            this.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, itemBox.Left + e.X, itemBox.Top + e.Y, e.Delta));
        }

        #endregion Header File Event Handler

        #region File Box Event Handler

        /// <summary>
        /// Call the click event on OnClick method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileBoxClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// If shift or control key was pressed, label the variable to TRUE for the SelectFile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileBoxKeyDown(object sender, KeyEventArgs e)
        {
            // The Ctrl flag is only tracked through the boxes' key events. The Shift flag is also
            // set by OnKeyDown and OnKeyUp.
            if (e.KeyCode.CompareTo(Keys.ShiftKey) == 0)
                m_ShiftKeyDown = true;

            if (e.KeyCode.CompareTo(Keys.ControlKey) == 0)
                m_CtrlKeyDown = true;
        }

        /// <summary>
        /// If shift or control key was up, label the variable to FALSE for the SelectFile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.CompareTo(Keys.ShiftKey) == 0)
                m_ShiftKeyDown = false;

            if (e.KeyCode.CompareTo(Keys.ControlKey) == 0)
                m_CtrlKeyDown = false;
        }

        /// <summary>
        /// Merge the MouseDown event of the file box (thumbnail area) to the directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileBoxBgMouseDown(object sender, MouseEventArgs e)
        {
            Control itemBox = (Control)sender;
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, itemBox.Left + e.X, itemBox.Top + e.Y, e.Delta));
        }

        /// <summary>
        /// Merge the MouseMove event of the file box (thumbnail area) to the directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileBoxMouseMove(object sender, MouseEventArgs e)
        {
            Control itemBox = (Control)sender;
            this.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, itemBox.Left + e.X, itemBox.Top + e.Y, e.Delta));
        }

        /// <summary>
        /// Merge the MouseUp event of the file box (thumbnail area) to the directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileBoxMouseUp(object sender, MouseEventArgs e)
        {
            Control itemBox = (Control)sender;
            this.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, itemBox.Left + e.X, itemBox.Top + e.Y, e.Delta));
        }

        #endregion File Box Event Handler

        #region Override Methods

        /// <summary>
        /// Invoke the occoured event to notify the user
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Use original event to notify the user
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Takes the Shift modifier state carried on the event itself.
            m_ShiftKeyDown = e.Shift;
        }

        /// <summary>
        /// Use original event to notify the user
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            m_ShiftKeyDown = e.Shift;
        }

        /// <summary>
        /// Resize each controls when directory is resized
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // No resizing happens until the owner sets ViewerHeight to a nonzero value, even in
            // free mode, which does not use it.
            if (ViewerHeight == 0)
                return;
            ViewerWidth = this.Width;
            // The header is kept as wide as the panel.
            m_Header.Width = this.Width;

            int newWidth;
            int newHeight;
            if (m_FixedThumbnailSize)
            {
                // Fixed mode fits a ColumnCount by RowCount grid into the viewer. For example, an
                // 830 by 630 viewer with 5 columns, 5 rows and margins of 3 gives 830/5 - 6 = 160
                // by 630/5 - 6 = 120. ColumnCount and RowCount must not be zero.
                newWidth = ViewerWidth / m_ColumnCount - this.ThumbMargin.Left - this.ThumbMargin.Right;
                newHeight = ViewerHeight / m_RowCount - this.ThumbMargin.Top - this.ThumbMargin.Bottom;
            }
            else
            {
                newWidth = this.Width / m_ColumnCount - this.ThumbMargin.Left - this.ThumbMargin.Right;
                // Free mode follows the panel width and keeps a 4:3 shape using integer math. For
                // example, a width of 160 gives a height of 160 * 3 / 4 = 120.
                newHeight = newWidth * 3 / 4;
            }

            // Children are only resized when the computed size actually differs from the current
            // one.
            if (m_ThumbnailSize.Width != newWidth || m_ThumbnailSize.Height != newHeight)
            {
                m_ThumbnailSize = new Size(newWidth, newHeight);
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is PhotoUnitBox)
                    {
                        PhotoUnitBox tmpPhotoBox = (PhotoUnitBox)this.Controls[i];
                        tmpPhotoBox.Size = m_ThumbnailSize;
                    }
                }
            }
        }

        /// <summary>
        /// Show or hide the directory box when a control is added
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // There's always a DirectoryHeader control in this control to display header, so can only display this control if there are any other controls
            bool newVisible = this.Controls.Count > 1;
            if (this.Visible != newVisible)
                this.Visible = newVisible;
        }

        /// <summary>
        /// Show or hide the directory box when a control is removed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);

            // There's always a DirectoryHeader control in this control to display header, so can only display this control if there are any other controls
            bool newVisible = this.Controls.Count > 1;
            if (this.Visible != newVisible)
                this.Visible = newVisible;
        }

        #endregion
    }
}
