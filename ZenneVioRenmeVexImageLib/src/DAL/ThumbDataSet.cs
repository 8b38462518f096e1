using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZenneVio.RenmeVex.ImageLib;

namespace ZenneVio.RenmeVex.DAL
{
    /// <summary>
    /// The video catalogue: the folders (Directory_Table) and their files with thumbnails
    /// (File_Table). Rows write the catalogue file back through Database when they are saved or
    /// deleted.
    /// </summary>
    public class ThumbDataSet : DataSet
    {
        public ThumbDataSet()
        {
            DataSetName = "ThumbDataSet";
            Tables.Add(new Directory_TableDataTable());
            Tables.Add(new File_TableDataTable());
            Relations.Add("Directory_File", Directory_Table.Columns["DirectoryUID"], File_Table.Columns["DirectoryUID"]);
        }

        public Directory_TableDataTable Directory_Table
        {
            get { return (Directory_TableDataTable)Tables["Directory_Table"]; }
        }

        public File_TableDataTable File_Table
        {
            get { return (File_TableDataTable)Tables["File_Table"]; }
        }

        private static DataColumn Key(DataTable table, string name)
        {
            DataColumn key = table.Columns.Add(name, typeof(int));
            key.AutoIncrement = true;
            key.AutoIncrementSeed = 1;
            table.PrimaryKey = new[] { key };
            return key;
        }

        public class Directory_TableDataTable : DataTable
        {
            public Directory_TableDataTable() : base("Directory_Table")
            {
                Key(this, "DirectoryUID");
                Columns.Add("DirectoryName", typeof(string));
                Columns.Add("Path", typeof(string));
                Columns.Add("IsExtendDir", typeof(bool));
                Columns.Add("CreateDate", typeof(DateTime));
            }

            protected override Type GetRowType()
            {
                return typeof(Directory_TableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Directory_TableRow(builder);
            }
        }

        public class File_TableDataTable : DataTable
        {
            public File_TableDataTable() : base("File_Table")
            {
                Key(this, "FileUID");
                Columns.Add("DirectoryUID", typeof(int));
                Columns.Add("FileName", typeof(string));
                Columns.Add("Thumb0UID", typeof(string));
                Columns.Add("MediaType", typeof(byte));
                Columns.Add("ImportFlag", typeof(bool));
                Columns.Add("FavoriteFlag", typeof(bool));
                Columns.Add("FileSize", typeof(int));
                Columns.Add("CreatedDateTime", typeof(DateTime));
                Columns.Add("ModifiedDateTime", typeof(DateTime));
                Columns.Add("ThumbWith", typeof(int));
                Columns.Add("ThumbHeight", typeof(int));
                Columns.Add("Thumbnail", typeof(byte[]));
            }

            protected override Type GetRowType()
            {
                return typeof(File_TableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new File_TableRow(builder);
            }
        }

        public class Directory_TableRow : DataRow
        {
            public delegate void FileChangeEventHandler(object sender, FileEventArg e);

            public class FileEventArg : EventArgs
            {
                public FileEventArg(File_TableRow fileData)
                {
                    FileData = fileData;
                }

                public File_TableRow FileData { get; private set; }
            }

            public event FileChangeEventHandler FileAdded;
            public event FileChangeEventHandler FileDeleting;
            public event FileChangeEventHandler FileChanged;

            internal Directory_TableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int DirectoryUID
            {
                get { return (int)this["DirectoryUID"]; }
            }

            public string DirectoryName
            {
                get { return (string)this["DirectoryName"]; }
                set { this["DirectoryName"] = value; }
            }

            public string Path
            {
                get { return (string)this["Path"]; }
                set { this["Path"] = value; }
            }

            public bool IsExtendDir
            {
                get { return (bool)this["IsExtendDir"]; }
            }

            public DateTime CreateDate
            {
                get { return (DateTime)this["CreateDate"]; }
            }

            private DataRow[] FileRows
            {
                get { return GetChildRows("Directory_File"); }
            }

            /// <summary>
            /// The number of files.
            /// </summary>
            public int Count
            {
                get { lock (Database.SyncRoot) return FileRows.Length; }
            }

            /// <summary>
            /// The i-th file, or null past the end.
            /// </summary>
            public File_TableRow Files(int i)
            {
                lock (Database.SyncRoot)
                {
                    DataRow[] rows = FileRows;
                    return i >= 0 && i < rows.Length ? (File_TableRow)rows[i] : null;
                }
            }

            /// <summary>
            /// The file whose checksum (Thumb0UID) is this, or null.
            /// </summary>
            public File_TableRow FindFile(string checksum)
            {
                lock (Database.SyncRoot)
                    return (File_TableRow)Array.Find(FileRows, r => ((File_TableRow)r).Thumb0UID == checksum);
            }

            public File_TableRow FindFileByName(string fileName)
            {
                lock (Database.SyncRoot)
                    return (File_TableRow)Array.Find(FileRows, r => string.Equals(((File_TableRow)r).FileName, fileName, StringComparison.OrdinalIgnoreCase));
            }

            public File_TableRow NewFile(string checksum, string fileName, bool favorite, bool import, byte mediaType,
                DateTime created, DateTime modified, int fileSize, Image thumbnail)
            {
                File_TableRow file;
                lock (Database.SyncRoot)
                {
                    ThumbDataSet data = (ThumbDataSet)Table.DataSet;
                    file = (File_TableRow)data.File_Table.NewRow();
                    file["DirectoryUID"] = DirectoryUID;
                    file["FileName"] = fileName;
                    file["Thumb0UID"] = checksum;
                    file.FavoriteFlag = favorite;
                    file.ImportFlag = import;
                    file.MediaType = mediaType;
                    file.CreatedDateTime = created;
                    file.ModifiedDateTime = modified;
                    file.FileSize = fileSize;
                    file.ThumbWith = thumbnail.Width;
                    file.ThumbHeight = thumbnail.Height;
                    file["Thumbnail"] = File_TableRow.ToPng(thumbnail);
                    data.File_Table.Rows.Add(file);
                    Database.Save();
                }
                if (FileAdded != null)
                    FileAdded(this, new FileEventArg(file));
                return file;
            }

            public void Save()
            {
                Database.Save();
            }

            /// <summary>
            /// Writes the file deletions made before it; a directory left without files is removed.
            /// </summary>
            public new void Delete()
            {
                if (Count == 0)
                    Database.DataSource.RemoveDirectory(this);
                else
                    Database.Save();
            }

            internal void RaiseFileEvent(File_TableRow file, bool deleting)
            {
                FileChangeEventHandler handler = deleting ? FileDeleting : FileChanged;
                if (handler != null)
                    handler(this, new FileEventArg(file));
            }
        }

        public class File_TableRow : DataRow
        {
            private Image _thumbnail;

            public event EventHandler ThumbnailLoaded;

            internal File_TableRow(DataRowBuilder builder) : base(builder)
            {
            }

            #region columns

            public int FileUID
            {
                get { return (int)this["FileUID"]; }
            }

            public string FileName
            {
                get { return (string)this["FileName"]; }
            }

            /// <summary>
            /// The file's checksum.
            /// </summary>
            public string Thumb0UID
            {
                get { return (string)this["Thumb0UID"]; }
            }

            public byte MediaType
            {
                get { return (byte)this["MediaType"]; }
                set { this["MediaType"] = value; }
            }

            public bool ImportFlag
            {
                get { return (bool)this["ImportFlag"]; }
                set { this["ImportFlag"] = value; }
            }

            public bool FavoriteFlag
            {
                get { return (bool)this["FavoriteFlag"]; }
                set { this["FavoriteFlag"] = value; }
            }

            public int FileSize
            {
                get { return (int)this["FileSize"]; }
                set { this["FileSize"] = value; }
            }

            public DateTime CreatedDateTime
            {
                get { return (DateTime)this["CreatedDateTime"]; }
                set { this["CreatedDateTime"] = value; }
            }

            public DateTime ModifiedDateTime
            {
                get { return (DateTime)this["ModifiedDateTime"]; }
                set { this["ModifiedDateTime"] = value; }
            }

            public int ThumbWith
            {
                get { return (int)this["ThumbWith"]; }
                set { this["ThumbWith"] = value; }
            }

            public int ThumbHeight
            {
                get { return (int)this["ThumbHeight"]; }
                set { this["ThumbHeight"] = value; }
            }

            #endregion

            #region thumbnail

            /// <summary>
            /// The thumbnail, decoded once from the catalogue.
            /// </summary>
            public Image Thumbnail
            {
                get
                {
                    if (_thumbnail == null)
                        _thumbnail = GetThumbnail();
                    return _thumbnail;
                }
            }

            /// <summary>
            /// A new copy of the stored thumbnail, or null.
            /// </summary>
            public Image GetThumbnail()
            {
                byte[] png;
                lock (Database.SyncRoot)
                    png = RowState == DataRowState.Detached ? null : this["Thumbnail"] as byte[];
                if (png == null)
                    return null;
                using (MemoryStream ms = new MemoryStream(png))
                using (Image image = Image.FromStream(ms))
                    return new Bitmap(image);
            }

            public bool SetThumbnail(Image thumbnail)
            {
                if (thumbnail == null)
                    return false;
                lock (Database.SyncRoot)
                    this["Thumbnail"] = ToPng(thumbnail);
                Dispose();
                if (ThumbnailLoaded != null)
                    ThumbnailLoaded(this, EventArgs.Empty);
                return true;
            }

            internal static byte[] ToPng(Image image)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }

            #endregion

            private Directory_TableRow Directory
            {
                get { return (Directory_TableRow)GetParentRow("Directory_File"); }
            }

            /// <summary>
            /// Writes the row and tells its directory.
            /// </summary>
            public void Save()
            {
                Database.Save();
                Directory_TableRow dir = Directory;
                if (dir != null)
                    dir.RaiseFileEvent(this, false);
            }

            /// <summary>
            /// Tells its directory, then removes the row from the catalogue.
            /// </summary>
            public new void Delete()
            {
                Directory_TableRow dir = Directory;
                if (dir != null)
                    dir.RaiseFileEvent(this, true);
                DeleteByPK();
            }

            /// <summary>
            /// Removes the row from the catalogue without telling anyone.
            /// </summary>
            public void DeleteByPK()
            {
                lock (Database.SyncRoot)
                {
                    if (RowState == DataRowState.Detached)
                        return;
                    base.Delete();
                    AcceptChanges();
                    Database.Save();
                }
            }

            /// <summary>
            /// Frees the decoded thumbnail; the row stays.
            /// </summary>
            public void Dispose()
            {
                if (_thumbnail != null)
                {
                    _thumbnail.Dispose();
                    _thumbnail = null;
                }
            }
        }
    }
}
