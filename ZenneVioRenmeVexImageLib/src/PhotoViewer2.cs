/*
 * Shows a catalogue's media directories as Top-docked thumbnail panels inside a user control. It
 * uses either one DirectoryBox per directory or, for paged browsing, a single lazily built
 * SearchBox that receives one page of files drawn from every directory that passes the filters.
 * Layout and appearance settings live on the viewer and are copied into each box when the box is
 * created. Mouse events from the boxes come back to the viewer, which tracks one selected box and
 * runs a rubber-band selection held in screen coordinates and drawn as a reversible frame. Paging
 * keeps a 1-based page index and a running file index; ShowSearch, ScrollUp and ScrollDown recount
 * the filtered files, empty the SearchBox and refill it.
 */
namespace ZenneVio.RenmeVex.ImageLib
{    
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZenneVio.RenmeVex.Utils;
    using ZenneVio.RenmeVex.Utils.Common;
    using ZenneVio.RenmeVex.DAL;
    using ZenneVio.RenmeVex.DAL.ThumbDataSetTableAdapters;

    using ZenneVio.RenmeVex.ImageLib.Resources;

    public partial class PhotoViewer2 : UserControl
    {
        private string m_ConnectionString;

        /// <summary>
        /// The catalogue captured by BindData. BindItem and GetItemCount read its directories, and
        /// Dispose(bool) unsubscribes from it. It stays null until BindData finds a data source,
        /// and while it is null nothing is bound or counted.
        /// </summary>
        private RootData m_DataSource;

        /// <summary>
        /// The box that single-directory operations act on: GetSelectedFiles, DeleteSelectedFiles
        /// and drag selection. It is null when nothing is selected. RemoveDirectoryBox and
        /// OnDirectoryVisibleChanged clear it, so it does not keep pointing at a removed or hidden
        /// box.
        /// </summary>
        private DirectoryBox m_SelectedDirectoryBox = null;
        /// <summary>
        /// This flag and the five after it are copied into each new box when the box is created;
        /// the viewer itself only stores them.
        /// </summary>
        private bool m_FilterPhoto = false;
        private bool m_FilterVideo = false;
        private bool m_FilterNotFavorite = false;
        private bool m_FilterEdit = false;
        private bool m_FilterProject = false;
        private bool m_FilterImport = false;
        /// <summary>
        /// Gates drag selection in the mouse handlers and is also handed to every box.
        /// </summary>
        private bool m_EnableMultiSelect = false;
        /// <summary>
        /// Only directories whose IsExtendDir equals this value are shown or counted. The view
        /// therefore lists either extended or ordinary directories, never both at once.
        /// </summary>
        private bool m_ShowExtendDir = false;
        private bool m_FixedThumbnailSize = false;
        //A flag to indicate something is changed
        private bool m_IsDraged = false;
        /// <summary>
        /// Set by a left-button press while multi-select is on, and cleared on mouse up. While it
        /// is true, mouse moves extend the frame, the drag timer may redraw it and the wheel is
        /// ignored. m_IsDraged, above, is true exactly while a frame is drawn on screen.
        /// </summary>
        private bool m_IsBeginDrag = false;

        //The mouse selection start point
        private Point m_StartPoint = Point.Empty;

        /// <summary>
        /// Both drag points are screen coordinates, so a drag can cross box borders. Point.Empty in
        /// either of them means no drag is in progress.
        /// </summary>
        private Point m_EndPoint = Point.Empty;
        /// <summary>
        /// The cached filtered file count from GetItemCount, refreshed by ShowSearch and ScrollDown
        /// before their paging checks.
        /// </summary>
        private int m_PhotoCount = 0;
        /// <summary>
        /// The running position across all directories while a page is bound. Each
        /// AddSearchFileFromDir passes it to the SearchBox and stores the returned value, so files
        /// from later directories are numbered after earlier ones. It is reset to 0 before every
        /// rebind.
        /// </summary>
        private int m_currentPhotoIndex = 0;
        private bool m_EnableMouseWheel = true;

        public PhotoViewer2()
        {
            // Creates the drag timer and hooks the viewer's own mouse events to the same handlers
            // used for the boxes.
            this.InitializeComponent();

            // Double buffering with all painting in WM_PAINT reduces flicker. Selectable lets
            // OnClick and OnScroll give the viewer focus.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.Selectable |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer,
                          true);
        }

        /// <summary>
        /// Removes and disposes every folder box, then the viewer itself.
        /// </summary>
        public void Dispose()
        {
            // RemoveDirectoryBox also clears the selected-box reference, so no reference to a
            // disposed box remains once base disposal runs.
            this.RemoveAllDirectoryBox();
            base.Dispose();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad so that Load subscribers already see automatic scrolling
            // turned off.
            this.AutoScroll = false;    
            base.OnLoad(e);
        }

        #region Custom Event
        /// <summary>
        /// Relayed from any box by OnFileDoubleClick, with the box, not the viewer, as the sender.
        /// </summary>
        public event FileEventHandler FileDoubleClick;

        /// <summary>
        /// Relayed from any box by OnFileSelectChange, again with the box as the sender.
        /// </summary>
        public event FileEventHandler FileSelectChange;

        /// <summary>
        /// Relayed from any box by OnSelectedFileClick.
        /// </summary>
        public event FileEventHandler SelectedFileClick;
        #endregion

        /// <summary>
        /// The setter only swaps the reference. SelectDirectory is the path that also toggles the
        /// boxes' Selected flags.
        /// </summary>
        protected DirectoryBox SelectedDirectoryBox
        {
            get
            {
                return this.m_SelectedDirectoryBox;
            }
            set
            {
                this.m_SelectedDirectoryBox = value;
            }
        } 

        /// <summary>
        /// Like most layout and appearance properties below, this is read once when a box is
        /// created. Changing it later leaves existing boxes as they are.
        /// </summary>
        [Category("Layout")]
        public Padding ThumbMargin
        {
            get
            {
                return this.m_ThumbMargin;
            }
            set
            {
                this.m_ThumbMargin = value;
            }
        }

        [Category("Appearance")]
        public bool ShowExtendDir
        {
            get { return this.m_ShowExtendDir; }
            set
            {
                this.m_ShowExtendDir = value;
            }
        }

        [Category("Appearance")]
        public string ConnectionString
        {
            get
            {
                return this.m_ConnectionString;
            }

            set
            {
                this.m_ConnectionString = value;
            }
        }

        [Category("Appearance")]
        public bool ShowHeader
        {
            get { return this.m_ShowHeader; }
            set
            {
                this.m_ShowHeader = value;
            }
        }

        [Category("Appearance")]
        public Color HeaderBackColor
        {
            get
            {
                // An unset header colour falls back to BackColor on first read and is stored.
                // Later BackColor changes no longer reach it unless Color.Empty is assigned again.
                if (this.m_HeaderColor == Color.Empty)
                {
                    this.m_HeaderColor = this.BackColor;
                }
                return this.m_HeaderColor;
            }
            set
            {
                this.m_HeaderColor = value;
            }
        }

        [Category("Appearance")]
        public Color HighLightColor
        {
            get
            {
                return this.m_HighlightColor;
            }
            set
            {
                this.m_HighlightColor = value;
            }
        }

        [Category("Appearance")]
        public Color NormalColor
        {
            get { return this.m_NormalColor; }
            set
            {
                this.m_NormalColor = value;
                // NormalColor also becomes the viewer's background. That background is the colour
                // of the selection frame and the fallback for HeaderBackColor while it is unset.
                this.BackColor = value;
            }
        }

        [Category("Appearance")]
        public Color ThumbBackColor
        {
            get { return this.m_ThumbBackColor; }
            set { this.m_ThumbBackColor = value; }
        }

        [Category("Appearance")]
        public Color ThumbFrameColor
        {
            get { return this.m_ThumbFrameColor; }
            set { this.m_ThumbFrameColor = value; }
        }

        /// <summary>
        /// ColumnCount times RowCount is the page size in every paging calculation. With the
        /// defaults of 5 and 5, a page holds 25 files.
        /// </summary>
        [Category("Appearance")]
        public int ColumnCount
        {
            get { return this.m_ColumnCount; }
            set { this.m_ColumnCount = value; }
        }

        [Category("Appearance")]
        public int RowCount
        {
            get { return this.m_RowCount; }
            set { this.m_RowCount = value; }
        }

        [Category("Appearance")]
        public bool FixedThumbnailSize
        {
            get { return this.m_FixedThumbnailSize; }
            set { this.m_FixedThumbnailSize = value; }
        }

        /// <summary>
        /// the thumbnail view box size
        /// </summary>
        [Category("Layout")]
        public Size ThumbnailSize
        {
            get
            {
                return this.m_ThumbnailSize;
            }

            set
            {
                this.m_ThumbnailSize = value;
            }
        }

        /// <summary>
        /// the shadow width of the thumb frame
        /// </summary>
        [Category("Appearance")]
        public int ShadowWidth
        {
            get
            {
                return this.m_ShadowWidth;
            }

            set
            {
                this.m_ShadowWidth = value;
            }
        }

        /// <summary>
        /// is show favortite icon in the file name title
        /// </summary>
        [Category("Appearance")]
        public bool ShowFavoriteIcon
        {
            get { return this.m_ShowFavoriteIcon; }
            set { this.m_ShowFavoriteIcon = value; }
        }

        [Category("Appearance")]
        public bool ShowShadow
        {
            get { return this.m_ShowShadow; }
            set { this.m_ShowShadow = value; }
        }


        [Category("Appearance")]
        public bool FilterPhoto
        {
            get
            {
                return this.m_FilterPhoto;
            }
            set
            {
                this.m_FilterPhoto = value;
            }
        }

        [Category("Appearance")]
        public bool FilterVideo
        {
            get
            {
                return this.m_FilterVideo;
            }
            set
            {
                this.m_FilterVideo = value;
            }
        }

        [Category("Appearance")]
        public bool FilterNotFavorite
        {
            get
            {
                return this.m_FilterNotFavorite;
            }
            set
            {
                this.m_FilterNotFavorite = value;
            }
        }

        [Category("Appearance")]
        public bool FilterEdit
        {
            get
            {
                return this.m_FilterEdit;
            }
            set
            {
                this.m_FilterEdit = value;
            }

        }

        [Category("Appearance")]
        public bool FilterProject
        {
            get
            {
                return this.m_FilterProject;
            }
            set
            {
                this.m_FilterProject = value;
            }
        }
        [Category("Appearance")]
        public bool FilterImport
        {
            get
            {
                return this.m_FilterImport;
            }
            set
            {
                this.m_FilterImport = value;
            }
        }

        [Category("Appearance")]
        public bool EnableMultiSelect
        {
            get
            {
                return this.m_EnableMultiSelect;
            }
            set
            {
                this.m_EnableMultiSelect = value;
            }
        }

        [Category("Appearance")]
        public bool EnableMouseWheel
        {
            get { return this.m_EnableMouseWheel; }
            set { this.m_EnableMouseWheel = value; }
        }

        [Category("Appearance")]
        public bool SearchMode
        {
            get
            {
                return this.m_SearchMode;
            }
            set
            {
                this.m_SearchMode = value;
            }
        }

        [Category("Appearance")]
        public Object DirectoryFilter
        {
            get
            {
                return this.m_DirectoryFilter;
            }
            set
            {
                // Any value that is neither a string nor a List<string> becomes an empty filter,
                // which IsDirectoryFilter treats as excluding every directory.
                string filter = string.Empty;
                if (value is string)
                {
                    filter = (string)value;
                }
                else if (value is List<string>)
                {
                    List<string> filters = (List<string>)value;
                    // Joins the list with semicolons, and the leading separator from the first
                    // step is trimmed. For {C:\A, C:\B}: ";C:\A", then ";C:\A;C:\B", trimmed to
                    // "C:\A;C:\B". An empty list yields an empty filter.
                    for (int i = 0; i < filters.Count; i++)
                    {
                        filter = String.Format("{0};{1}", filter, filters[i]);
                    }
                    filter = filter.Trim(';');
                }

                // An unchanged normalized filter does nothing. Otherwise boxes outside the new
                // filter are removed; this path only removes boxes and adds none for newly
                // admitted directories.
                if (this.m_DirectoryFilter != filter)
                {
                    this.m_DirectoryFilter = filter;
                    this.SetDirectoryFilter(filter);
                }
            }
        }

        [Category("Layout")]
        public AnchorStyles PhotoAnchor
        {
            get
            {
                return this.m_PhotoAnchor;
            }
            set
            {
                this.m_PhotoAnchor = value;
            }
        }

        public SearchBox SearchBox
        {
            get
            {
                // Created on first access and added to the viewer's controls, so reading this
                // property can add a control. GetItemCount, ScrollUp, ScrollDown and ShowSearch
                // all go through it.
                if (this.m_SearchBox == null)
                {
                    this.m_SearchBox = AddSearchBox();
                }
                return this.m_SearchBox;
            }
        }

        /// <summary>
        /// Calls to a special file's thumbnail image
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns> if no found return null</returns>
        public Image GetThumbnail(string filePath)
        {
            // filePath must contain a backslash; otherwise Substring receives a length of -1 and
            // throws ArgumentOutOfRangeException. For C:\Pics\a.jpg, the directory is C:\Pics and
            // the name is a.jpg.
            string dirPath = filePath.Substring(0, filePath.LastIndexOf('\\'));
            DirectoryBox box = FindDirectoryBox(dirPath);
            if (box != null)
            {
                string fileName = filePath.Substring(filePath.LastIndexOf('\\') + 1);
                // The box resolves the bare file name. A null result from FindDirectoryBox means
                // no box shows that directory, so null is returned.
                return box.GetThumbnail(fileName);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the current diretory path of selected directory.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentDirectoryPath()
        {
            if (SelectedDirectoryBox == null)
            {
                return string.Empty;
            }
            return SelectedDirectoryBox.Path;
        }

        /// <summary>
        /// Gets all files.
        /// </summary>
        /// <returns></returns>
        public MediaFileList GetAllFiles()
        {
            // Every box appends into one shared list, so files arrive grouped per box in Controls
            // order.
            MediaFileList files = new MediaFileList();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.GetAllFiles(files);
                }
            }
            return files;
        }
               
        /// <summary>
        /// Gets all files by mediaType ：Edit,Project,Original,All
        /// </summary>
        /// <returns></returns>
        public MediaFileList GetAllFilesByProject(string mediaType)
        {
            MediaFileList files = new MediaFileList();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    // mediaType is passed through unchanged to each box, which does the matching.
                    box.GetAllFiles(files, mediaType);
                }
            }
            return files;
        }

        /// <summary>
        /// Gets all files by sort.
        /// </summary>
        /// <param name="sort">The sort date.</param>
        /// <returns></returns>
        public MediaFileList GetAllFiles(SortDate sort)
        {
            MediaFileList files = new MediaFileList();

            List<DirectoryBox> boxList = new List<DirectoryBox>();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    boxList.Add(box);
                }
            }

            // Any value other than Ascending gives a descending sort, so the newest directory
            // comes first.
            bool desOrder = sort != SortDate.Ascending;
            // IListSort orders the boxes by their DirectoryCreateDate property. Files are then
            // collected per directory in date order instead of Controls order.
            IList<DirectoryBox> sortedBoxList = new IListSort<DirectoryBox>(boxList, "DirectoryCreateDate", desOrder).Sort();
            foreach (DirectoryBox box in sortedBoxList)
            {
                box.GetAllFiles(files);
            }

            return files;
        }

        public List<MediaFileList> GetAllSelectedFilesOfView()
        {
            List<MediaFileList> lists = new List<MediaFileList>();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    // Each DirectoryBox gets its own list in Controls order, so an empty entry
                    // stands for a box with no selection.
                    lists.Add(box.GetSelectedFiles());
                }
            }
            return lists;
        }

        public MediaFileList GetAllFilesOfSelectedDirectory()
        {
            if (SelectedDirectoryBox == null)
            {
                // Returns an empty list instead of null when no box is selected, so callers can
                // iterate without a check.
                return new MediaFileList();
            }
            return SelectedDirectoryBox.GetAllFiles();
        }

        public MediaFileList GetSelectedFiles()
        {
            if (SelectedDirectoryBox == null)
            {
                return new MediaFileList();
            }
            return SelectedDirectoryBox.GetSelectedFiles();
        }

        public void SelectFirstDirectory() 
        {
            // Does nothing when a box is already selected; it only fills an empty selection.
            if (SelectedDirectoryBox == null)
            {
                // Scans from the highest index down. Each new box is brought to the front at index
                // 0, so the highest index holds the earliest added box, and the first visible one
                // found is chosen.
                for (int i = Controls.Count - 1; i >= 0; --i)
                {
                    if (this.Controls[i] is DirectoryBox)
                    {
                        DirectoryBox box = (DirectoryBox)Controls[i];
                        if (box.Visible)
                        {   
                            //select the first
                            this.SelectDirectory(box);
                            return;
                        }
                    }
                }              
            }
        }

        public void SelectFirstFile()
        {
            // Makes sure a box is selected first. If no visible box exists, nothing is selected
            // and no file is touched.
            this.SelectFirstDirectory();

            if (SelectedDirectoryBox != null)
            {
                this.SelectedDirectoryBox.SelectFirstFile(); 
            }
        }

        public void SelectAllFiles(bool selected)
        {          
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    // Applies to every box, not just the selected one.
                    box.SelectAllFiles(selected);
                }
            }
        }

        private void SelectFilesByMouseMove()
        {
            if (SelectedDirectoryBox != null)
            {
                // The drag points are kept in screen coordinates, so both are converted into the
                // selected box's client space before the box hit-tests its thumbnails.
                Point startPoint = this.SelectedDirectoryBox.PointToClient(m_StartPoint);
                Point endPoint = this.SelectedDirectoryBox.PointToClient(m_EndPoint);
                Rectangle rect = Common.GetNormalizedRectangle(startPoint, endPoint);
                this.SelectedDirectoryBox.SelectFilesByMouseMove(rect);
            }
        }

        private void SelectDirectory(DirectoryBox box)
        {
            // Reassigning the same box changes nothing. Passing null deselects the current box
            // without selecting another.
            if (box != m_SelectedDirectoryBox)
            {

                if (m_SelectedDirectoryBox != null)
                {
                    m_SelectedDirectoryBox.Selected = false;
                }
                m_SelectedDirectoryBox = box;
                if (m_SelectedDirectoryBox != null)
                {
                    m_SelectedDirectoryBox.Selected = true;
                }
            }
        }

        #region Private Method
        /// <summary>
        /// Binds the data.
        /// </summary>
        public void BindData()
        {
            // Without a data source the method returns early and keeps any earlier binding.
            if (Database.DataSource == null)
            {
                return;
            }
            m_DataSource = Database.DataSource;
            // A repeated bind keeps one subscription.
            m_DataSource.DirectoryAdded -= OnDirectoryAdded;
            m_DataSource.DirectoryAdded += OnDirectoryAdded;
        }

        /// <summary>
        /// Binds the item.
        /// </summary>
        private void BindItem()
        {
            // Sets the resource culture so the special folder names compared below are the ones
            // for the current culture.
            ResourceCulture resourceCulture = new ResourceCulture();
            Strings.Culture = resourceCulture.CI;

            if (m_DataSource != null)
            {
                IList<ThumbDataSet.Directory_TableRow> normalFolderList = new List<ThumbDataSet.Directory_TableRow>();
                IList<ThumbDataSet.Directory_TableRow> specialFolderList = new List<ThumbDataSet.Directory_TableRow>();

                for (int i = 0; i < m_DataSource.Count; i++)
                {
                    ThumbDataSet.Directory_TableRow dir = m_DataSource.Directories(i);
                    // Directories named like the edited-photos or projects resource strings are
                    // held back and bound after all others. They therefore follow the ordinary
                    // directories in the running index.
                    if (dir.DirectoryName == Strings.EditedPhotos ||
                        dir.DirectoryName == Strings.Projects )
                    {
                        specialFolderList.Add(dir);
                    }
                    else
                    {
                        normalFolderList.Add(dir);
                    }
                }

                // Ordinary directories are sorted by CreateDate. The false argument is the
                // descending flag, as in GetAllFiles(SortDate), so the oldest comes first.
                IList<ThumbDataSet.Directory_TableRow> sortedFolderList
                    = new IListSort<ThumbDataSet.Directory_TableRow>(normalFolderList, "CreateDate", false).Sort();
                
                foreach (ThumbDataSet.Directory_TableRow dir in sortedFolderList)
                {
                    // Each call adds only the part of the directory that falls inside the current
                    // page window, then advances m_currentPhotoIndex.
                    this.AddSearchFileFromDir(dir);
                }           

                foreach (ThumbDataSet.Directory_TableRow dir in specialFolderList)
                {
                    this.AddSearchFileFromDir(dir);
                }
            }
        }

        private int GetItemCount()
        {   
           // Uses the same split and the same IsExtendDir and directory-filter test as BindItem
           // and AddSearchFileFromDir. The total therefore covers exactly the directories that
           // binding walks through, across all pages.
           int count = 0;
            if (m_DataSource != null)
            {
                IList<ThumbDataSet.Directory_TableRow> normalFolderList = new List<ThumbDataSet.Directory_TableRow>();
                IList<ThumbDataSet.Directory_TableRow> specialFolderList = new List<ThumbDataSet.Directory_TableRow>();

                for (int i = 0; i < m_DataSource.Count; i++)
                {
                    ThumbDataSet.Directory_TableRow dir = m_DataSource.Directories(i);
                    if (dir.DirectoryName == Strings.EditedPhotos ||
                        dir.DirectoryName == Strings.Projects)
                    {
                        specialFolderList.Add(dir);
                    }
                    else
                    {
                        normalFolderList.Add(dir);
                    }
                }

                IList<ThumbDataSet.Directory_TableRow> sortedFolderList
                    = new IListSort<ThumbDataSet.Directory_TableRow>(normalFolderList, "CreateDate", false).Sort();

                foreach (ThumbDataSet.Directory_TableRow dir in sortedFolderList)
                {
                    if (dir.IsExtendDir == this.m_ShowExtendDir && !IsDirectoryFilter(dir.Path))
                    {
                        // The per-directory count comes from the SearchBox, which is created here
                        // if it does not exist yet.
                        count += this.SearchBox.GetSearchFileCount(dir);
                    }
                }

                foreach (ThumbDataSet.Directory_TableRow dir in specialFolderList)
                {
                    if (dir.IsExtendDir == this.m_ShowExtendDir && !IsDirectoryFilter(dir.Path))
                    {
                        count += this.SearchBox.GetSearchFileCount(dir);
                    }
                }
            }
            return count;
        }

        private void SetDirectoryFilter(string filter)
        {
            // Walks backwards because removing a control shifts the later indices; a forward loop
            // would skip the box after each one removed.
            for (int i = Controls.Count - 1; i >= 0; --i)
            {
                if (this.Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    if (IsDirectoryFilter(box.Path))
                    {
                        // Removal also disposes the box and clears the selection if that box was
                        // selected.
                        RemoveDirectoryBox(box);
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls up view for page up.
        /// </summary>
        public void ScrollUp()
        {
            // Page 1 is the floor; at or below it nothing changes.
            if (this.m_PageIndex <= 1)
            {
                return;
            }

            // After stepping back, ShowSearch recounts and rebinds. It keeps the new page unless
            // the count has fallen to or below that page's first index.
            this.m_PageIndex--;
            this.m_currentPhotoIndex = 0;

                this.SearchBox.RemoveAllBox();
                this.ShowSearch();
        }

        /// <summary>
        /// Scrolls down view for page down.
        /// </summary>
        public void ScrollDown()
        {
            // Recounts first, so files added or filtered out since the last bind are taken into
            // account.
            this.m_PhotoCount = GetItemCount();
            // Advances only while files remain past the current page. With 5 by 5 and 30 files,
            // page 1 ends at 25 and 25 < 30, so page 2 opens. On page 2, 50 < 30 is false and the
            // page stays.
            if (this.m_ColumnCount * this.m_RowCount * this.m_PageIndex < this.m_PhotoCount)
            {
                this.m_PageIndex++;
                this.m_currentPhotoIndex = 0;

                    // Empties and refills the SearchBox for the new window, calling BindItem
                    // directly without ShowSearch's page reset.
                    this.SearchBox.RemoveAllBox();
                    this.BindItem();
            }
        }

        /// <summary>
        /// Shows the search.
        /// </summary>
        public void ShowSearch()
        {
            // The recount comes before the page check below, so the reset is measured against the
            // current filtered total.
            this.m_PhotoCount = GetItemCount();
            this.m_currentPhotoIndex = 0;
            this.SearchBox.RemoveAllBox();          

            // If the filtered count shrank to or below the first index of the current page, the
            // view falls back to page 1. With 5x5 on page 3 (start 50) and 50 items, it resets.
            if (this.m_ColumnCount * this.m_RowCount * (this.m_PageIndex - 1)
                    >= this.m_PhotoCount)
            {
               this.m_PageIndex = 1;
            }

            this.BindItem();
        }

        public void DeleteSelectedFiles()
        {
            if (SelectedDirectoryBox != null)
            {
                // With no selected box, nothing is deleted.
                SelectedDirectoryBox.DeleteSelectedFiles();
            }
        }

        private void DrawSelectedRectangle()
        {
            // No frame is drawn while no drag is running; mouse up resets both points to
            // Point.Empty.
            if (m_StartPoint == Point.Empty || m_EndPoint == Point.Empty)
            {
                return;
            }
            Rectangle rect = Common.GetNormalizedRectangle(m_StartPoint, m_EndPoint);
            rect = Common.GetInterRectangle(rect, this.RectangleToScreen(this.ClientRectangle));
            // A reversible frame inverts the pixels it covers, so drawing the same rectangle again
            // erases it. m_IsDraged records whether a frame is on screen, so each draw is paired
            // with exactly one erase.
            ControlPaint.DrawReversibleFrame(rect, this.BackColor, FrameStyle.Dashed);
        }

        /// <summary>
        /// Move the view position when mouse dragging selected,but the mouse also in the empty area
        /// return true if move the view position
        /// </summary>
        private bool MoveViewPosition()
        {  
            // Without a vertical scroll bar there is nothing to move, and the caller draws the
            // frame as usual.
            if (!this.VScroll)
            {
                return false;
            }
            Rectangle viewClientRect = this.RectangleToScreen(this.ClientRectangle);
            int step = 20;
            int val = this.VerticalScroll.Value;
            // A pointer inside the client area, including its top and bottom edges, never scrolls
            // the view.
            if (this.m_EndPoint.Y >= viewClientRect.Top && this.m_EndPoint.Y <= viewClientRect.Bottom)
            {
                return false;
            }
            // A pointer above the view scrolls it up by 20 pixels; a pointer below it scrolls down
            // by 20.
            if (m_EndPoint.Y < viewClientRect.Top)
            {
                step = -step;
            }
            else if (m_EndPoint.Y > viewClientRect.Bottom)
            {
                step = step;
            }

            // m_MouseMoveRelayCount starts at 1. The first outside move only counts it down to 0,
            // and the next move scrolls and sets it back to 1, so the view moves on every second
            // call while true is returned each time.
            if (this.m_MouseMoveRelayCount == 0)
            {
                this.AutoScrollPosition = new Point(0, this.VerticalScroll.Value + step);
                    // Reading Value back gives the position actually reached, which can be less
                    // than requested at the ends of the range.
                    int newVal = this.VerticalScroll.Value;
                    // Shifts the screen start point by the distance the content moved, keeping the
                    // frame anchored to the same content. Value going from 100 to 120 moves the
                    // start point 20 pixels up.
                    m_StartPoint.Offset(0, val - newVal);
                    this.m_MouseMoveRelayCount = 1;
            }
            else
            {
                this.m_MouseMoveRelayCount--;
            }

            // true tells the mouse-move handler to skip drawing and leave the redraw to the drag
            // timer.
            return true;
        }

        private void AddSearchFileFromDir(ThumbDataSet.Directory_TableRow dir)
        {
            // Same visibility test as AddDirectoryBox and GetItemCount. A directory failing it
            // adds nothing and leaves the running index untouched.
            if (dir.IsExtendDir != m_ShowExtendDir || IsDirectoryFilter(dir.Path))
            {
                return;
            }

            // The window is the zero-based index range of the current page; page 2 at 5 by 5
            // covers 25 to 49 inclusive. The returned value becomes the running index for the next
            // directory.
            this.m_currentPhotoIndex = this.SearchBox.AddSearchFileFormDir(dir, (this.m_PageIndex - 1) * this.m_ColumnCount * this.m_RowCount
                    , this.m_PageIndex * this.m_ColumnCount * this.m_RowCount - 1, this.m_currentPhotoIndex);
        }

        /// <summary>
        /// Adds the search box.
        /// </summary>
        /// <returns>The added search box</returns>
        private SearchBox AddSearchBox()
        {
            // Copies the viewer's current settings once. Later changes to the viewer's properties
            // do not reach this box.
            SearchBox box = new SearchBox();
            box.PhotoAnchor = this.PhotoAnchor;
            box.EnableMultiSelect = this.EnableMultiSelect;
            box.ThumbMargin = this.ThumbMargin;
            box.ShowHeader = this.ShowHeader;
            box.ThumbBackColor = this.ThumbBackColor;
            box.ThumbFrameColor = this.ThumbFrameColor;
            box.HeaderBackColor = this.HeaderBackColor;
            box.NormalColor = this.NormalColor;
            box.HighLightColor = this.HighLightColor;
            box.FilterPhoto = this.FilterPhoto;
            box.FilterVideo = this.FilterVideo;
            box.FilterNotFavorite = this.FilterNotFavorite;
            box.FilterEdit = this.FilterEdit;
            box.FilterProject = this.FilterProject;
            box.FilterImport = this.FilterImport;
            box.Selected = false;
            box.ShowShadow = this.ShowShadow;
            box.ShowFavoriteIcon = this.ShowFavoriteIcon;
            box.RowCount = this.RowCount;
            box.ColumnCount = this.ColumnCount;
            box.FixedThumbnailSize = this.FixedThumbnailSize;
            box.ViewerWidth = this.Width;
            box.ViewerHeight = this.Height;
            box.Margin = new Padding(0, 0, 0, 0);
            // TabIndex is the control count before the add, so tab order follows creation order.
            box.TabIndex = this.Controls.Count;
            box.AutoSize = true;
            // Top docking plus BringToFront places the box last in WinForms docking order, so it
            // is laid out below the Top-docked boxes already present.
            box.Dock = DockStyle.Top;
            box.Name = "Search";
            box.Size = new Size(this.Width - 100, this.Height);

            this.Controls.Add(box);
            box.BringToFront();

            // Its mouse events go to the viewer's handlers, so directory selection and drag
            // selection work the same over a box as over empty space.
            box.FileDoubleClick += this.OnFileDoubleClick;
            box.MouseDown += this.OnPhotoViewerMouseDown;
            box.MouseMove += this.OnPhotoViewerMouseMove;
            box.MouseUp += this.OnPhotoViewerMouseUp;
            box.Click += this.OnDirectoryClick;
            box.FileSelectChange += this.OnFileSelectChange;
            box.SelectedFileClick += this.OnSelectedFileClick;
            box.VisibleChanged += this.OnDirectoryVisibleChanged;
            return box;
        }

        private DirectoryBox AddDirectoryBox(ThumbDataSet.Directory_TableRow dir)
        {
            // Returns null both for a directory outside the current filters and for a path that
            // already has a box. Callers must accept null, and this method never creates a second
            // box for the same path.
            if (dir.IsExtendDir != m_ShowExtendDir || IsDirectoryFilter(dir.Path))
            {
                return null;
            }

            DirectoryBox box = FindDirectoryBox(dir.Path);
            if (box != null)
            {
                return null;
            }
            box = new DirectoryBox();
            box.PhotoAnchor = this.PhotoAnchor;
            box.EnableMultiSelect = this.EnableMultiSelect;
            box.ThumbMargin = this.ThumbMargin;
            box.ShowHeader = this.ShowHeader;
            box.ThumbBackColor = this.ThumbBackColor;
            box.ThumbFrameColor = this.ThumbFrameColor;
            box.HeaderBackColor = this.HeaderBackColor;
            box.NormalColor = this.NormalColor;
            box.HighLightColor = this.HighLightColor;
            box.FilterPhoto = this.FilterPhoto;
            box.FilterVideo = this.FilterVideo;
            box.FilterNotFavorite = this.FilterNotFavorite;
            box.FilterEdit = this.FilterEdit;
            box.FilterProject = this.FilterProject;
            box.FilterImport = this.FilterImport;
            box.Selected = false;
            box.ShowShadow = this.ShowShadow;
            box.ShowFavoriteIcon = this.ShowFavoriteIcon;
            box.RowCount = this.RowCount;
            box.ColumnCount = this.ColumnCount;
            box.FixedThumbnailSize = this.FixedThumbnailSize;
            box.ViewerWidth = this.Width;
            box.ViewerHeight = this.Height;
            box.Margin = new Padding(0, 0, 0, 0);
            box.TabIndex = this.Controls.Count;
            box.AutoSize = true;
            box.Dock = DockStyle.Top;
            box.Name = dir.DirectoryName;
            box.Size = new Size(this.Width - 100, this.Height);
            // The box is bound to its directory row before it joins the viewer's controls.
            box.BindData(dir);

            this.Controls.Add(box);
            box.BringToFront();

            // Same event wiring as AddSearchBox.
            box.FileDoubleClick += this.OnFileDoubleClick;
            box.MouseDown += this.OnPhotoViewerMouseDown;
            box.MouseMove += this.OnPhotoViewerMouseMove;
            box.MouseUp += this.OnPhotoViewerMouseUp;
            box.Click += this.OnDirectoryClick;
            box.FileSelectChange += this.OnFileSelectChange;
            box.SelectedFileClick += this.OnSelectedFileClick;
            box.VisibleChanged += this.OnDirectoryVisibleChanged;
            return box;
        }

        private void RemoveDirectoryBox(DirectoryBox box)
        {
            if (box != null)
            {
                // Clears the selection first, so SelectedDirectoryBox does not refer to a disposed
                // box.
                if (this.SelectedDirectoryBox == box)
                {
                    this.SelectedDirectoryBox = null;
                }
                this.Controls.Remove(box);
                box.Dispose();
                box = null;
            }
        }

        private void RemoveDirectoryBox(string dirPath)
        {
            // A path with no box gives null, which the overload above ignores.
            RemoveDirectoryBox(this.FindDirectoryBox(dirPath));
        }

        private void RemoveAllDirectoryBox()
        {
            // Backwards for the same reason as SetDirectoryFilter: each removal shifts the later
            // indices.
            for (int i = Controls.Count - 1; i >= 0; --i)
            {
                if (this.Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    RemoveDirectoryBox(box);
                }
            }
        }

        private DirectoryBox FindDirectoryBox(string dirPath)
        {
            for (int i = Controls.Count - 1; i >= 0; --i)
            {
                if (this.Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    // An exact, case-sensitive comparison of paths.
                    if (box.Path == dirPath)
                    {
                        return box;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when a directory is excluded. An empty filter excludes everything and "*.*"
        /// admits everything. Otherwise the path must equal one semicolon-separated entry, ignoring
        /// case: with "C:\A;C:\B", "c:\b" is admitted and "C:\B\Sub" is not.
        /// </summary>
        private bool IsDirectoryFilter(string dirPath)
        {
            if (this.m_DirectoryFilter == string.Empty)
            {
                return true;
            }
            else if (m_DirectoryFilter == "*.*")
            {
                return false;
            }

            string[] filters = m_DirectoryFilter.Split(';');

            foreach (string str in filters)
            {
                if (dirPath.ToLower() == str.ToLower())
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Custom Event
        protected void OnDirectoryAdded(object sender, RootData.DirectoryEventArg e)
        {
        }

        protected void OnDirectoryDeleting(object sender, RootData.DirectoryEventArg e)
        { 
            // Catalogue events can arrive on another thread, and controls may only be removed on
            // their own thread. The handler therefore re-enters itself on the UI thread through
            // Invoke, which blocks until that call finishes.
            if (this.InvokeRequired)
            {
                this.Invoke(new RootData.DirectoryChangeEventHandler(OnDirectoryDeleting), sender, e);
                return;
            }
            RemoveDirectoryBox(e.DirectoryData.Path);
        }

        private void OnFileDoubleClick(object sender, FileEventArgs e)
        {
            // Re-raised with the box as the sender; the null check skips the raise when nobody has
            // subscribed.
            if (FileDoubleClick != null)
            {
                FileDoubleClick(sender, e);
            }
        }

        private void OnDirectoryClick(object sender, EventArgs e)
        {
            // Any Control sender is accepted, but only a DirectoryBox changes the selection. The
            // viewer then raises its own Click, whose override takes focus.
            Control control = (Control)sender;
            if (control is DirectoryBox)
            {
                SelectDirectory((DirectoryBox)sender);
            }

            this.OnClick(e);
        }

        private void OnDirectoryVisibleChanged(object sender, EventArgs e)
        {
            DirectoryBox box = (DirectoryBox)sender;
            // Hiding the selected box hands the selection to the first visible box, or to none
            // when all boxes are hidden.
            if (!box.Visible && box == this.m_SelectedDirectoryBox)
            {
                this.SelectDirectory(null);
                this.SelectFirstDirectory();
            }
        }

        private void OnFileSelectChange(object sender, FileEventArgs e)
        {
            // Same relay pattern as OnFileDoubleClick.
            if (FileSelectChange != null)
            {
                FileSelectChange(sender, e);
            }
        }

        private void OnSelectedFileClick(object sender, FileEventArgs e)
        {
            if (SelectedFileClick != null)
            {
                SelectedFileClick(sender, e);
            }
        }

        private void OnPhotoViewerMouseDown(object sender, MouseEventArgs e)
        {
            // The sender is either the viewer itself or a box, because the same handler serves
            // both.
            Control control = (Control)sender;
            if (control is DirectoryBox)
            {
                SelectDirectory((DirectoryBox)sender);
                // Pressing on a box starts a fresh selection by clearing that box's selected
                // files.
                m_SelectedDirectoryBox.SelectAllFiles(false);
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Left && this.m_EnableMultiSelect)
            {
                m_IsBeginDrag = true;
                // Start and end are taken in screen coordinates from whichever control got the
                // press, so they stay comparable when the pointer moves over another box.
                m_StartPoint = control.PointToScreen(e.Location);
                m_EndPoint = m_StartPoint;
            }
        }

        private void OnPhotoViewerMouseMove(object sender, MouseEventArgs e)
        {
            if (m_EnableMultiSelect && m_IsBeginDrag)
            {
                // Erases the frame drawn on the previous move before the end point changes.
                if (m_IsDraged)
                {
                    DrawSelectedRectangle();
                    m_IsDraged = false;
                }
                if (!m_IsDraged)
                {
                    Control control = (Control)sender;
                    m_EndPoint = control.PointToScreen(e.Location);
                    // If the view did not scroll, the frame is drawn at the new end. If it did
                    // scroll, drawing is left to the drag timer and m_IsDraged stays false, so the
                    // next move does not try to erase a frame that is not there.
                    if (!MoveViewPosition())
                    {
                        DrawSelectedRectangle();
                        m_IsDraged = true;
                    }
                    else
                    {
                        if (!this.m_MouseDragTimer.Enabled)
                        {
                            this.m_MouseDragTimer.Start();
                        }
                    }
                }

            }
        }

        private void OnPhotoViewerMouseUp(object sender, MouseEventArgs e)
        {  
               
            if (m_EnableMultiSelect && m_IsBeginDrag)
            {          
                // The selection is applied once, on release, from the final rectangle.
                SelectFilesByMouseMove();
                if (m_IsDraged)
                {
                    DrawSelectedRectangle();
                    m_IsDraged = false;
                }
                // Resetting both points to Point.Empty stops DrawSelectedRectangle until the next
                // press.
                m_StartPoint = Point.Empty;
                m_EndPoint = Point.Empty;
                m_IsBeginDrag = false;
            }
        }

        private void OnMouseDragTimerTick(object sender, EventArgs e)
        {
            // After a scroll, this draws the frame once if no move has drawn it in the meantime,
            // then stops the timer. InitializeComponent sets no interval, so the Timer default of
            // 100 ms applies.
            if (m_IsBeginDrag)
            {
                if (!m_IsDraged)
                {
                    DrawSelectedRectangle();
                    m_IsDraged = true;
                }           
                this.m_MouseDragTimer.Stop();
            }           
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!EnableMouseWheel)
            {
                return;
            }
            if (m_IsBeginDrag)
            {
                return; //In case of fast scrolling, select file will be displaced
            }
            base.OnMouseWheel(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Clears any focused child and takes focus, so keyboard and wheel input reach the
            // viewer. This relies on the Selectable style set in the constructor.
            if (!this.Focused)
            {
                this.ActiveControl = null;
                this.Focus();
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // The same focus grab happens after each scroll.
            if (!this.Focused)
            {
                this.ActiveControl = null;
                this.Focus();
            }
        }
        #endregion

        #region Custom field
        /// <summary>
        /// The default "*.*" admits every directory. DirectoryFilter stores the joined string form
        /// here.
        /// </summary>
        private string m_DirectoryFilter = "*.*";

        /// <summary>
        /// The search mode
        /// </summary>
        private bool m_SearchMode;

        /// <summary>
        /// The thumbnail image size
        /// </summary>
        private Size m_ThumbnailSize = new Size(160, 120);

        /// <summary>
        /// The virtical column count
        /// </summary>
        private int m_ColumnCount = 5;

        /// <summary>
        /// The horizontal row count.
        /// </summary>
        private int m_RowCount = 5;

        /// <summary>
        /// The page direction.
        /// </summary>
        private int m_PageIndex = 1;

        /// <summary>
        /// The shadow image width
        /// </summary>
        private int m_ShadowWidth = 3;
        /// <summary>
        /// The flag is showing favorite icon in the title.
        /// </summary>
        private bool m_ShowFavoriteIcon = true;

        private bool m_ShowShadow = true;
        private bool m_ShowHeader = true;

        /// <summary>
        /// The control color when mouse leaved.
        /// </summary>
        private Color m_HeaderColor = Color.Empty;

        /// <summary>
        /// Gets or sets the normal color.
        /// </summary>
        /// <value>The normal color.</value>
        private Color m_NormalColor = Color.Empty;

        private Color m_HighlightColor = Color.Empty;
        private Color m_ThumbBackColor = Color.Empty;
        private Color m_ThumbFrameColor = Color.LightGray;

        private Padding m_ThumbMargin = new Padding(3);
        private AnchorStyles m_PhotoAnchor;

        /// <summary>
        /// Starts at 1, so the first outside-the-view move in a drag does not scroll; see
        /// MoveViewPosition.
        /// </summary>
        private int m_MouseMoveRelayCount = 1;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Owned by components, so Dispose(bool) disposes it together with the container.
        /// </summary>
        private Timer m_MouseDragTimer;
        /// <summary>
        /// Null until the SearchBox property first creates it.
        /// </summary>
        private SearchBox m_SearchBox;        
        #endregion

        #region Component Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            // The shared catalogue no longer reaches a disposed viewer.
            if (disposing && m_DataSource != null)
            {
                // Only DirectoryAdded is unsubscribed, matching the single subscription made in
                // BindData.
                m_DataSource.DirectoryAdded -= OnDirectoryAdded;
            }
            if (disposing && (components != null))
            {
                // Disposing the container also disposes the drag timer it holds.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_MouseDragTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // m_MouseDragTimer
            // 
            this.m_MouseDragTimer.Tick += new System.EventHandler(this.OnMouseDragTimerTick);
            // 
            // PhotoViewer2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Name = "PhotoViewer2";
            this.Size = new System.Drawing.Size(563, 247);
            this.MouseMove += this.OnPhotoViewerMouseMove;
            this.MouseDown += this.OnPhotoViewerMouseDown;
            this.MouseUp += this.OnPhotoViewerMouseUp;
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
    }
}
