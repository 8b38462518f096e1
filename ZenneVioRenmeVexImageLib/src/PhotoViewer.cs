using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;

using ZenneVio.RenmeVex.DAL;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Utils.Common;

namespace ZenneVio.RenmeVex.ImageLib
{
    public class PhotoViewer : UserControl
    {
        #region Private Variable
        private IContainer components;
        private Timer m_MouseDragTimer;
        private string m_ConnectionString;
        private RootData m_DataSource;
        private DirectoryBox m_SelectedDirectoryBox;
        private bool m_FilterPhoto = false;
        private bool m_FilterVideo = false;
        private bool m_FilterNotFavorite = false;
        private bool m_FilterEdit = false;
        private bool m_FilterProject = false;
        private bool m_FilterImport = false;
        private bool m_EnableMultiSelect = false;
        private bool m_EnableMouseWheel = true;
        private bool m_ShowExtendDir = false;
        private bool m_ShowFavoriteIcon = true;
        private bool m_ShowShadow = true;
        private bool m_ShowHeader = true;
        private int m_ColumnCount = 5;
        private int m_RowCount = 5;
        private int m_ShadowWidth = 3;
        private bool m_FixedThumbnailSize = false;
        private int m_MouseMoveRelayCount = 1;
        private string m_DirectoryFilter = "*.*";
        private Size m_ThumbnailSize = new Size(160, 120);
        private Color m_HeaderColor = Color.Empty;
        private Color m_NormalColor = Color.Empty;
        private Color m_HighlightColor = Color.Empty;
        private Color m_ThumbBackColor = Color.Empty;
        private Color m_ThumbFrameColor = Color.LightGray;
        private AnchorStyles m_PhotoAnchor = AnchorStyles.None;
        private System.Windows.Forms.Padding m_ThumbMargin = new System.Windows.Forms.Padding(3);
        private Point m_StartPoint = Point.Empty;
        private Point m_EndPoint = Point.Empty;
        private bool m_IsDraged = false;
        private bool m_IsBeginDrag = false;
        #endregion

        #region Ctor and Dtor
        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoViewer"/> class.
        /// </summary>
        public PhotoViewer()
            : base()
        {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes the control paint itself
            // off-screen to avoid flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Releases all resources used by the <see cref="PhotoViewer"/> class.
        /// </summary>
        public void Dispose()
        {
            // Removes and disposes every DirectoryBox, clearing the selection on the way.
            RemoveAllDirectoryBox();
            base.Dispose();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Stops the catalogue's directory events, which would otherwise reach a closed window.
            if (disposing && m_DataSource != null)
            {
                m_DataSource.DirectoryAdded -= new RootData.DirectoryChangeEventHandler(OnDirectoryAdded);
                m_DataSource.DirectoryDeleting -= new RootData.DirectoryChangeEventHandler(OnDirectoryDeleting);
            }
            if (disposing && (components != null))
            {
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
            // PhotoViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Name = "PhotoViewer";
            this.Size = new System.Drawing.Size(563, 247);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPhotoViewerMouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnPhotoViewerMouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPhotoViewerMouseUp);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region Public Event and Protected Properties

        /// <summary>
        /// Occurs when [on view client size changed].
        /// </summary>
        public event EventHandler OnViewClientSizeChanged;
        /// <summary>
        /// Occurs when [file double click].
        /// </summary>
        public event FileEventHandler FileDoubleClick;
        /// <summary>
        /// Occurs when [file select change].
        /// </summary>
        public event FileEventHandler FileSelectChange;
        /// <summary>
        /// Occurs when [selected file click].
        /// </summary>
        public event FileEventHandler SelectedFileClick;

        /// <summary>
        /// Gets or sets the selected directory box.
        /// </summary>
        /// <value>The selected directory box.</value>
        protected DirectoryBox SelectedDirectoryBox
        {
            get { return m_SelectedDirectoryBox; }
            set { m_SelectedDirectoryBox = value; }
        }
        #endregion

        #region Public Property

        /// <summary>
        /// Gets or sets the thumb margin.
        /// </summary>
        /// <value>The thumb margin.</value>
        [Category("Layout")]
        public System.Windows.Forms.Padding ThumbMargin
        {
            get { return m_ThumbMargin; }
            set { m_ThumbMargin = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show extend dir].
        /// </summary>
        /// <value><c>true</c> if [show extend dir]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool ShowExtendDir
        {
            get { return m_ShowExtendDir; }
            set { m_ShowExtendDir = value; }

        }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        [Category("Appearance")]
        public string ConnectionString
        {
            get { return m_ConnectionString; }
            set { m_ConnectionString = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        /// <value><c>true</c> if [show header]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool ShowHeader
        {
            get { return m_ShowHeader; }
            set { m_ShowHeader = value; }
        }

        /// <summary>
        /// Gets or sets the color of the header back.
        /// </summary>
        /// <value>The color of the header back.</value>
        [Category("Appearance")]
        public Color HeaderBackColor
        {
            get
            {
                // An unset header color takes BackColor on first read and then keeps it, so later
                // BackColor changes do not affect it. Setting Color.Empty makes the next read pick
                // up BackColor again.
                if (Color.Empty.Equals(m_HeaderColor))
                {
                    m_HeaderColor = BackColor;
                }
                return m_HeaderColor;
            }
            set { m_HeaderColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the high light.
        /// </summary>
        /// <value>The color of the high light.</value>
        [Category("Appearance")]
        public Color HighLightColor
        {
            get { return m_HighlightColor; }
            set { m_HighlightColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the normal.
        /// </summary>
        /// <value>The color of the normal.</value>
        [Category("Appearance")]
        public Color NormalColor
        {
            get { return m_NormalColor; }
            set
            {
                // Also becomes the control's BackColor, which DrawSelectedRectangle passes to
                // DrawReversibleFrame.
                m_NormalColor = value;
                BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the thumb back.
        /// </summary>
        /// <value>The color of the thumb back.</value>
        [Category("Appearance")]
        public Color ThumbBackColor
        {
            get { return m_ThumbBackColor; }
            set { m_ThumbBackColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the thumb frame.
        /// </summary>
        /// <value>The color of the thumb frame.</value>
        [Category("Appearance")]
        public Color ThumbFrameColor
        {
            get { return m_ThumbFrameColor; }
            set { m_ThumbFrameColor = value; }
        }

        /// <summary>
        /// Gets or sets the colum count.
        /// </summary>
        /// <value>The colum count.</value>
        [Category("Appearance")]
        public int ColumnCount
        {
            get { return m_ColumnCount; }
            set { m_ColumnCount = value; }
        }

        /// <summary>
        /// Gets or sets the row count.
        /// </summary>
        /// <value>The row count.</value>
        [Category("Appearance")]
        public int RowCount
        {
            get { return m_RowCount; }
            set { m_RowCount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fixed thumbnail size].
        /// </summary>
        /// <value><c>true</c> if [fixed thumbnail size]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FixedThumbnailSize
        {
            get { return m_FixedThumbnailSize; }
            set { m_FixedThumbnailSize = value; }
        }

        /// <summary>
        /// Gets or sets the size of the thumbnail.
        /// </summary>
        /// <value>The size of the thumbnail.</value>
        [Category("Layout")]
        public Size ThumbnailSize
        {
            get { return m_ThumbnailSize; }
            set { m_ThumbnailSize = value; }
        }

        /// <summary>
        /// Gets or sets the width of the shadow.
        /// </summary>
        /// <value>The width of the shadow.</value>
        [Category("Appearance")]
        public int ShadowWidth
        {
            get { return m_ShadowWidth; }
            set { m_ShadowWidth = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show favorite icon].
        /// </summary>
        /// <value><c>true</c> if [show favorite icon]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool ShowFavoriteIcon
        {
            get { return m_ShowFavoriteIcon; }
            set { m_ShowFavoriteIcon = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show shadow].
        /// </summary>
        /// <value><c>true</c> if [show shadow]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool ShowShadow
        {
            get { return m_ShowShadow; }
            set { m_ShowShadow = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [filter photo].
        /// </summary>
        /// <value><c>true</c> if [filter photo]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FilterPhoto
        {
            get { return m_FilterPhoto; }
            set { m_FilterPhoto = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [filter video].
        /// </summary>
        /// <value><c>true</c> if [filter video]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FilterVideo
        {
            get { return m_FilterVideo; }
            set { m_FilterVideo = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [filter not favorite].
        /// </summary>
        /// <value><c>true</c> if [filter not favorite]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FilterNotFavorite
        {
            get { return m_FilterNotFavorite; }
            set { m_FilterNotFavorite = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [filter edit].
        /// </summary>
        /// <value><c>true</c> if [filter edit]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FilterEdit
        {
            get { return m_FilterEdit; }
            set { m_FilterEdit = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [filter project].
        /// </summary>
        /// <value><c>true</c> if [filter project]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FilterProject
        {
            get { return m_FilterProject; }
            set { m_FilterProject = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [filter import].
        /// </summary>
        /// <value><c>true</c> if [filter import]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool FilterImport
        {
            get { return m_FilterImport; }
            set { m_FilterImport = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable multi select].
        /// </summary>
        /// <value><c>true</c> if [enable multi select]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool EnableMultiSelect
        {
            get { return m_EnableMultiSelect; }
            set { m_EnableMultiSelect = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable mouse wheel].
        /// </summary>
        /// <value><c>true</c> if [enable mouse wheel]; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        public bool EnableMouseWheel
        {
            get { return m_EnableMouseWheel; }
            set { m_EnableMouseWheel = value; }
        }

        /// <summary>
        /// Gets or sets the directory filter.
        /// </summary>
        /// <value>The directory filter.</value>
        [Category("Appearance")]
        public object DirectoryFilter
        {
            get { return m_DirectoryFilter; }
            set
            {
                // A string is used as is, and a List<string> is joined with ';'; for example,
                // {"C:\A", "C:\B"} gives "C:\A;C:\B". Any other value, null, or an empty list
                // yields an empty filter, which hides every directory.
                string filter = string.Empty;
                if (value is String)
                {
                    filter = (String)value;
                }
                else if (value is List<string>)
                {
                    List<string> filters = (List<string>)value;
                    for (int i = 0; i < filters.Count; i++)
                    {
                        filter = string.Format("{0};{1}", filter, filters[i]);
                    }
                    filter = filter.Trim(';');
                }
                // Changing the filter only removes boxes the new filter excludes. Directories it
                // newly allows get boxes at the next BindItem call, such as from any Show method.
                if (m_DirectoryFilter != filter)
                {
                    m_DirectoryFilter = filter;
                    SetDirectoryFilter(filter);
                }
            }
        }

        /// <summary>
        /// Gets or sets the photo anchor.
        /// </summary>
        /// <value>The photo anchor.</value>
        [Category("Layout")]
        public AnchorStyles PhotoAnchor
        {
            get { return m_PhotoAnchor; }
            set { m_PhotoAnchor = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the thumbnail.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public Image GetThumbnail(string filePath)
        {
            // The path is split at the last separator, so "C:\Pics\a.jpg" gives directory
            // "C:\Pics" and file "a.jpg". A path without a separator makes Substring throw
            // ArgumentOutOfRangeException. The directory must match a box's Path exactly,
            // including case.
            string dirPath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar));
            DirectoryBox box = FindDirectoryBox(dirPath);
            if (box != null)
            {
                string fileName = filePath.Substring(filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                return box.GetThumbnail(fileName);
            }
            return null;
        }

        /// <summary>
        /// Gets the current diretory path.
        /// </summary>
        /// <returns></returns>
        /// <value>The current diretory path.</value>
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
            MediaFileList list = new MediaFileList();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.GetAllFiles(list);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets all selected files of view.
        /// </summary>
        /// <returns></returns>
        public List<MediaFileList> GetAllSelectedFilesOfView()
        {
            List<MediaFileList> lists = new List<MediaFileList>();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    // One list per box in Controls order, newest box first. Every box contributes
                    // an entry, even one with nothing selected.
                    lists.Add(box.GetSelectedFiles());
                }
            }
            return lists;
        }

        /// <summary>
        /// Gets all files of selected directory.
        /// </summary>
        /// <returns></returns>
        public MediaFileList GetAllFilesOfSelectedDirectory()
        {
            if (SelectedDirectoryBox == null)
            {
                // Returns an empty list rather than null when no directory is selected.
                return (new MediaFileList());
            }
            return SelectedDirectoryBox.GetAllFiles();
        }

        /// <summary>
        /// Gets the selected files.
        /// </summary>
        /// <returns></returns>
        public MediaFileList GetSelectedFiles()
        {
            if (SelectedDirectoryBox == null)
            {
                return (new MediaFileList());
            }
            return SelectedDirectoryBox.GetSelectedFiles();
        }

        /// <summary>
        /// Selects the first directory.
        /// </summary>
        public void SelectFirstDirectory()
        {
            if (SelectedDirectoryBox == null)
            {
                // Walks from the highest index, which, given the docking order set up in
                // AddDirectoryBox, is the top-most box on screen. Hidden boxes are skipped.
                // Nothing happens while a box is already selected.
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    if (Controls[i] is DirectoryBox)
                    {
                        DirectoryBox box = (DirectoryBox)Controls[i];
                        if (box.Visible)
                        {
                            SelectDirectory(box);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first file.
        /// </summary>
        public void SelectFirstFile()
        {
            SelectFirstDirectory();
            if (SelectedDirectoryBox != null)
            {
                SelectedDirectoryBox.SelectFirstFile();
            }
        }

        /// <summary>
        /// Selects all files.
        /// </summary>
        /// <param name="selected">if set to <c>true</c> [selected].</param>
        public void SelectAllFiles(bool selected)
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.SelectAllFiles(selected);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Selects the files by mouse move.
        /// </summary>
        private void SelectFilesByMouseMove()
        {
            if (SelectedDirectoryBox != null)
            {
                Point start = SelectedDirectoryBox.PointToClient(m_StartPoint);
                Point end = SelectedDirectoryBox.PointToClient(m_EndPoint);
                Rectangle rect = Common.GetNormalizedRectangle(start, end);
                SelectedDirectoryBox.SelectFilesByMouseMove(rect);
            }
        }

        /// <summary>
        /// Selects the directory.
        /// </summary>
        /// <param name="box">The box.</param>
        private void SelectDirectory(DirectoryBox box)
        {
            // Keeps at most one box with Selected set. Passing the current box does nothing, and
            // passing null only deselects.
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

        /// <summary>
        /// Removes the not import.
        /// </summary>
        public void RemoveAllNotImport()
        {
            // Requires BindData to have run first, since m_DataSource is null otherwise. Only
            // extended directories are removed, with each file row deleted before its directory
            // row, last file first.
            for (int i = 0; i < m_DataSource.Count; i++)
            {
                ThumbDataSet.Directory_TableRow dir = m_DataSource.Directories(i);
                if (dir.IsExtendDir)
                {
                    for (int j = dir.Count - 1; j >= 0; j--)
                    {
                        ThumbDataSet.File_TableRow file = dir.Files(j);
                        file.DeleteByPK();
                    }
                    dir.Delete();
                }
            }
        }

        #region Private BindData, AddDirectory, RemoveDirectory, FindDirectory Methods

        /// <summary>
        /// Binds the data.
        /// </summary>
        public void BindData()
        {
            if (Database.DataSource == null)
            {
                return;
            }
            m_DataSource = Database.DataSource;
            // Each call adds another pair of subscriptions, so calling BindData more than once
            // makes every directory event run the handlers several times. While
            // Database.DataSource is null, the method returns without binding and BindItem has
            // nothing to show.
            m_DataSource.DirectoryAdded += new RootData.DirectoryChangeEventHandler(OnDirectoryAdded);
            m_DataSource.DirectoryDeleting += new RootData.DirectoryChangeEventHandler(OnDirectoryDeleting);
        }

        /// <summary>
        /// Binds the item.
        /// </summary>
        private void BindItem()
        {
            if (m_DataSource != null)
            {
                IList<ThumbDataSet.Directory_TableRow> dirList = new List<ThumbDataSet.Directory_TableRow>();
                // AddDirectoryBox skips any directory already shown, so BindItem can run before
                // every Show call.
                for (int i = 0; i < m_DataSource.Count; i++)
                {
                    AddDirectoryBox(m_DataSource.Directories(i));
                    ThumbDataSet.Directory_TableRow dir = m_DataSource.Directories(i);
                    dirList.Add(dir);
                }

                if (dirList.Count == 0)
                {
                    return;
                }

                IListSort<ThumbDataSet.Directory_TableRow> dirsort = new IListSort<ThumbDataSet.Directory_TableRow>(dirList, "CreateDate", false);
                IList<ThumbDataSet.Directory_TableRow> dirs = dirsort.Sort();
                foreach (ThumbDataSet.Directory_TableRow d in dirs)
                {
                    AddDirectoryBox(d);
                }
            }
        }

        /// <summary>
        /// Sets the dirctory filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        private void SetDirectoryFilter(string filter)
        {
            // Walks backwards because removing a box shifts the indices of the boxes after it.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    if (IsDirectoryFilter(box.Path))
                    {
                        RemoveDirectoryBox(box);
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls up.
        /// </summary>
        public void ScrollUp()
        {
            if (VScroll)
            {
                int nPos = VerticalScroll.Value - VerticalScroll.LargeChange;
                // AutoScrollPosition is set with a positive offset, even though reading it returns
                // negative values.
                AutoScrollPosition = new Point(0, nPos);
            }
        }

        /// <summary>
        /// Scrolls down.
        /// </summary>
        public void ScrollDown()
        {
            if (VScroll)
            {
                int nPos = VerticalScroll.Value + VerticalScroll.LargeChange;
                AutoScrollPosition = new Point(0, nPos);
            }
        }

        /// <summary>
        /// Shows the default.
        /// </summary>
        public void ShowDefault()
        {
            // Each Show method binds first, so directories added since the last bind get a box
            // before the display mode is applied to all boxes.
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowDefault();
                }
            }
        }

        /// <summary>
        /// Shows the not imported.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public void ShowNotImported(bool show)
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowNotImported(show);
                }
            }
        }

        /// <summary>
        /// Shows all.
        /// </summary>
        public void ShowAll()
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowAll();
                }
            }
            // The set of visible thumbnails changed, so listeners are told the content size may
            // differ.
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the only photo.
        /// </summary>
        public void ShowOnlyPhoto()
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowOnlyPhoto();
                }
            }
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the only video.
        /// </summary>
        public void ShowOnlyVideo()
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowOnlyVideo();
                }
            }
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the only favorite.
        /// </summary>
        public void ShowOnlyFavorite()
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowOnlyFavorite();
                }
            }
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the only edit.
        /// </summary>
        public void ShowOnlyEdit()
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowOnlyEdit();
                }
            }
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the only project.
        /// </summary>
        public void ShowOnlyProject()
        {
            BindItem();
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    box.ShowOnlyProject();
                }
            }
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Deletes the selected files.
        /// </summary>
        public void DeleteSelectedFiles()
        {
            // Only files in the selected box are deleted. The size event is raised even when no
            // box is selected.
            if (SelectedDirectoryBox != null)
            {
                SelectedDirectoryBox.DeleteSelectedFiles();
            }
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }
        #endregion

        #region Private Draw Select Rectangle And MoveViewPosition Methods

        /// <summary>
        /// Draws the selected rectangle.
        /// </summary>
        private void DrawSelectedRectangle()
        {
            if (m_StartPoint == Point.Empty || m_EndPoint == Point.Empty)
            {
                return;
            }
            Rectangle rect = Common.GetNormalizedRectangle(m_StartPoint, m_EndPoint);
            // The frame is clipped to the control's screen area so it never spills over
            // neighbouring windows.
            rect = Common.GetInterRectangle(rect, RectangleToScreen(ClientRectangle));
            // DrawReversibleFrame inverts pixels, so drawing the same rectangle twice erases it.
            // m_IsDraged records whether a frame is on screen. Every draw must be paired with an
            // erase before the points change, or dashed lines stay behind.
            ControlPaint.DrawReversibleFrame(rect, BackColor, FrameStyle.Dashed);
        }

        /// <summary>
        /// Moves the view position.
        /// </summary>
        /// <returns></returns>
        private bool MoveViewPosition()
        {
            if (!VScroll)
            {
                return false;
            }

            Rectangle rect = RectangleToScreen(ClientRectangle);
            int lineDelta = 20;
            int lastScrollPos = VerticalScroll.Value;
            // Returns false while the pointer is vertically inside the control, so the caller
            // draws the frame. True means the pointer is above or below and the view has been, or
            // will next be, scrolled. The horizontal position is not checked.
            if (m_EndPoint.Y >= rect.Top && m_EndPoint.Y <= rect.Bottom)
            {
                return false;
            }

            if (m_EndPoint.Y < rect.Top)
            {
                lineDelta = -lineDelta;
            }
            // Scrolling happens only on every second out-of-bounds move. A count of 1 is just
            // decremented; the next call scrolls and sets it back to 1, which halves the
            // auto-scroll speed while the pointer stays outside.
            if (m_MouseMoveRelayCount == 0)
            {
                // Same positive-offset rule as ScrollUp; lineDelta is 20 pixels down or -20 up.
                AutoScrollPosition = new Point(0, VerticalScroll.Value + lineDelta);
                int m_MouseMoveCurrentValue = VerticalScroll.Value;
                // The start point is a screen position, so when the content scrolls by N pixels it
                // moves by -N to stay on the same thumbnail. Example: Value goes from 100 to 120,
                // so the start point moves up 20 pixels. The real change is read back rather than
                // using lineDelta, since near either end the position can move less than 20.
                m_StartPoint.Offset(0, lastScrollPos - m_MouseMoveCurrentValue);
                m_MouseMoveRelayCount = 1;
            }
            else
            {
                m_MouseMoveRelayCount--;
            }
            return true;
        }
        #endregion

        #region Private Add,Remove And Find DirectoryBox Methods

        /// <summary>
        /// Adds the directory box.
        /// </summary>
        /// <param name="dir">The dir.</param>
        /// <returns></returns>
        private DirectoryBox AddDirectoryBox(ThumbDataSet.Directory_TableRow dir)
        {
            // Only directories whose IsExtendDir matches ShowExtendDir and which pass the
            // directory filter get a box. A path that already has a box returns null, so repeated
            // BindItem calls never add duplicates.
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
            // Settings are copied once here. Changing the viewer's properties later does not reach
            // boxes that already exist.
            box.PhotoAnchor = PhotoAnchor;
            box.EnableMultiSelect = EnableMultiSelect;
            box.ThumbMargin = ThumbMargin;
            box.ShowHeader = ShowHeader;
            box.ThumbBackColor = ThumbBackColor;
            box.ThumbFrameColor = ThumbFrameColor;
            box.HeaderBackColor = HeaderBackColor;
            box.NormalColor = NormalColor;
            box.HighLightColor = HighLightColor;
            box.FilterPhoto = FilterPhoto;
            box.FilterVideo = FilterVideo;
            box.FilterNotFavorite = FilterNotFavorite;
            box.FilterEdit = FilterEdit;
            box.FilterProject = FilterProject;
            box.FilterImport = FilterImport;
            box.Selected = false;
            box.ShowShadow = ShowShadow;
            box.ShowFavoriteIcon = ShowFavoriteIcon;
            box.RowCount = RowCount;
            box.ColumnCount = ColumnCount;
            box.FixedThumbnailSize = FixedThumbnailSize;
            box.ViewerWidth = Width;
            box.ViewerHeight = Height;
            box.Margin = new Padding(0, 0, 0, 0);
            // Equals the number of child controls before this box is added, so boxes are numbered
            // in the order they are added.
            box.TabIndex = this.Controls.Count;
            box.AutoSize = true;
            box.Dock = DockStyle.Top;
            box.Name = dir.DirectoryName;
            box.Size = new Size(Width - 100, Height);
            box.BindData(dir);
            Controls.Add(box);
            // With Dock = Top, Windows Forms docks controls from the back of the z-order to the
            // front. Bringing the new box to the front therefore places it below all existing
            // boxes. As a result, Controls index 0 holds the last added box and the highest index
            // holds the top-most one.
            box.BringToFront();
            // Handlers are attached after BindData, so nothing the box raises while binding is
            // forwarded.
            box.FileDoubleClick += new FileEventHandler(OnFileDoubleClick);
            box.MouseDown += new MouseEventHandler(OnPhotoViewerMouseDown);
            box.MouseMove += new MouseEventHandler(OnPhotoViewerMouseMove);
            box.MouseUp += new MouseEventHandler(OnPhotoViewerMouseUp);
            box.Click += new EventHandler(OnDirectoryClick);
            box.FileSelectChange += new FileEventHandler(OnFileSelectChange);
            box.SelectedFileClick += new FileEventHandler(OnSelectedFileClick);
            box.VisibleChanged += new EventHandler(OnDirectoryVisibleChanged);
            return box;
        }

        /// <summary>
        /// Removes the directory box.
        /// </summary>
        /// <param name="box">The box.</param>
        private void RemoveDirectoryBox(DirectoryBox box)
        {
            if (box != null)
            {
                // The selection is cleared before the box is disposed, so SelectedDirectoryBox
                // never refers to a disposed control.
                if (SelectedDirectoryBox == box)
                {
                    SelectedDirectoryBox = null;
                }
                Controls.Remove(box);
                box.Dispose();
                box = null;
            }
        }

        /// <summary>
        /// Removes the directory box.
        /// </summary>
        /// <param name="dirPath">The dir path.</param>
        private void RemoveDirectoryBox(string dirPath)
        {
            RemoveDirectoryBox(FindDirectoryBox(dirPath));
        }

        /// <summary>
        /// Removes all directory box.
        /// </summary>
        private void RemoveAllDirectoryBox()
        {
            // Walks backwards so that removals do not shift the boxes still to be visited.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    RemoveDirectoryBox(box);
                }
            }
        }

        /// <summary>
        /// Finds the directory box.
        /// </summary>
        /// <param name="dirPath">The dir path.</param>
        /// <returns></returns>
        private DirectoryBox FindDirectoryBox(string dirPath)
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i] is DirectoryBox)
                {
                    DirectoryBox box = (DirectoryBox)Controls[i];
                    if (box.Path == dirPath)
                    {
                        return box;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Determines whether [is directory filter] [the specified dir path].
        /// </summary>
        /// <param name="dirPath">The dir path.</param>
        /// <returns>
        /// 	<c>true</c> if [is directory filter] [the specified dir path]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDirectoryFilter(string dirPath)
        {
            // Returns true when the directory is excluded. An empty filter excludes every
            // directory, and "*.*" excludes none. Otherwise a path is kept only if it equals one
            // of the ';'-separated entries, ignoring case. Entries are exact paths, not wildcards.
            // Example: the filter "C:\Pics;D:\Video" keeps "c:\pics" and drops "C:\Pics\Trip".
            if (m_DirectoryFilter == string.Empty)
            {
                return true;
            }
            if (m_DirectoryFilter == "*.*")
            {
                return false;
            }

            string[] filters = m_DirectoryFilter.Split(';');
            foreach (string filter in filters)
            {
                if (dirPath.ToLower() == filter.ToLower())
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #endregion

        #region All Control Event

        /// <summary>
        /// Called when [directory added].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ZenneVio.RenmeVex.DAL.RootData.DirectoryEventArg"/> instance containing the event data.</param>
        protected void OnDirectoryAdded(Object sender, RootData.DirectoryEventArg e)
        {
            // Data source events may arrive on another thread. Invoke runs the handler on the UI
            // thread and waits for it; the return keeps the rest from also running on the calling
            // thread.
            if (InvokeRequired)
            {
                Invoke(new RootData.DirectoryChangeEventHandler(OnDirectoryAdded), new object[2] { sender, e });
                return;
            }

            BindItem();
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when [directory deleting].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ZenneVio.RenmeVex.DAL.RootData.DirectoryEventArg"/> instance containing the event data.</param>
        protected void OnDirectoryDeleting(Object sender, RootData.DirectoryEventArg e)
        {
            if (InvokeRequired)
            {
                // Because Invoke waits, the box is gone before the event call returns to the data
                // source.
                Invoke(new RootData.DirectoryChangeEventHandler(OnDirectoryDeleting), new object[2] { sender, e });
                return;
            }

            // The lookup is by path. A directory that never had a box, because it was filtered out
            // or was of the other IsExtendDir kind, is a no-op since RemoveDirectoryBox ignores
            // null.
            RemoveDirectoryBox(e.DirectoryData.Path);
            if (OnViewClientSizeChanged != null)
            {
                OnViewClientSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// When the file is double clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">file event args</param>
        private void OnFileDoubleClick(Object sender, FileEventArgs e)
        {
            if (FileDoubleClick != null)
            {
                FileDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Called by directory box when [directory click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventHandler"/> instance containing the event data.</param>
        private void OnDirectoryClick(Object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (ctrl is DirectoryBox)
            {
                SelectDirectory((DirectoryBox)sender);
            }
            // Raises the viewer's own Click, so listeners and the focus handling in OnClick also
            // see clicks on boxes.
            OnClick(e);
        }

        /// <summary>
        /// Called when [directory visible changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void OnDirectoryVisibleChanged(Object sender, EventArgs e)
        {
            DirectoryBox dir = (DirectoryBox)sender;
            // Only the hiding of the selected box matters; other boxes changing visibility leave
            // the selection alone.
            if (!dir.Visible && dir == m_SelectedDirectoryBox)
            {
                // The selection is cleared first because SelectFirstDirectory acts only when
                // nothing is selected; the first visible box then takes over.
                SelectDirectory(null);
                SelectFirstDirectory();
            }
        }

        /// <summary>
        /// When the file is selected
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">file event args</param>
        private void OnFileSelectChange(Object sender, FileEventArgs e)
        {
            if (FileSelectChange != null)
            {
                FileSelectChange(sender, e);
            }
        }

        /// <summary>
        /// When the select listbox is clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">file event args</param>
        private void OnSelectedFileClick(Object sender, FileEventArgs e)
        {
            if (SelectedFileClick != null)
            {
                SelectedFileClick(sender, e);
            }
        }
        #endregion

        #region All PhotoViewer Mouse Event

        /// <summary>
        /// Called when [photo viewer mouse down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void OnPhotoViewerMouseDown(Object sender, MouseEventArgs e)
        {
            Control ctrl = (Control)sender;
            if (ctrl is DirectoryBox)
            {
                // Pressing on a box makes it the selected directory and clears its file selection
                // before any drag starts. A press on the viewer's empty area leaves the current
                // box and its selection as they are.
                SelectDirectory((DirectoryBox)sender);
                m_SelectedDirectoryBox.SelectAllFiles(false);
            }
            if ((e.Button == MouseButtons.Left) && m_EnableMultiSelect)
            {
                m_IsBeginDrag = true;
                // Points are kept in screen coordinates because the same handlers receive events
                // from the viewer and from every DirectoryBox, each with its own client
                // coordinates.
                m_StartPoint = ctrl.PointToScreen(e.Location);
                m_EndPoint = m_StartPoint;
            }
        }

        /// <summary>
        /// Called when [photo viewer mouse move].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void OnPhotoViewerMouseMove(Object sender, MouseEventArgs e)
        {
            if (m_EnableMultiSelect && m_IsBeginDrag)
            {
                // Erases the frame at the old points before the end point moves. After this
                // m_IsDraged is always false, so the next block always runs.
                if (m_IsDraged)
                {
                    DrawSelectedRectangle();
                    m_IsDraged = false;
                }

                if (!m_IsDraged)
                {
                    Control ctrl = (Control)sender;
                    m_EndPoint = ctrl.PointToScreen(e.Location);
                    // While the pointer is outside and the view is scrolling, no frame is drawn.
                    // The timer draws it once on its next tick.
                    if (!MoveViewPosition())
                    {
                        DrawSelectedRectangle();
                        m_IsDraged = true;
                    }
                    else
                    {
                        if (!m_MouseDragTimer.Enabled)
                        {
                            m_MouseDragTimer.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when [photo viewer mouse up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void OnPhotoViewerMouseUp(Object sender, MouseEventArgs e)
        {
            if (m_EnableMultiSelect && m_IsBeginDrag)
            {
                // The selection is taken from the final points before they are reset below. Only
                // files in the selected box can be picked, since the rectangle is converted back
                // into that box's client coordinates.
                SelectFilesByMouseMove();
                if (m_IsDraged)
                {
                    DrawSelectedRectangle();
                    m_IsDraged = false;
                }
                // Point.Empty marks "no drag"; DrawSelectedRectangle does nothing while either
                // point has that value.
                m_StartPoint = Point.Empty;
                m_EndPoint = Point.Empty;
                m_IsBeginDrag = false;
            }
        }

        /// <summary>
        /// Called when [mouse drag timer tick].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnMouseDragTimerTick(Object sender, EventArgs e)
        {
            // Fires after the timer's interval, which is the Windows Forms default of 100 ms
            // because none is set. It redraws the frame skipped during scrolling, then stops until
            // the next out-of-bounds move starts it again.
            if (m_IsBeginDrag)
            {
                if (!m_IsDraged)
                {
                    DrawSelectedRectangle();
                    m_IsDraged = true;
                }
                m_MouseDragTimer.Stop();
            }
        }
        #endregion

        #region
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!EnableMouseWheel)
            {
                return;
            }
            // Wheel scrolling during a drag would shift the content without moving m_StartPoint or
            // erasing the reversible frame, so the wheel is ignored until the mouse is released.
            if (m_IsBeginDrag)
            {
                return;
            }
            base.OnMouseWheel(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!Focused)
            {
                // ActiveControl is cleared first so focus lands on the viewer itself rather than a
                // child box. The viewer needs focus to receive mouse wheel messages.
                ActiveControl = null;
                Focus();
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            // As in OnClick, scrolling with the scroll bar focuses the viewer so the wheel keeps
            // working afterwards.
            base.OnScroll(se);
            if (!Focused)
            {
                ActiveControl = null;
                Focus();
            }
        }
        #endregion
    }
}
