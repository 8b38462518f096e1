using System.Windows.Forms;

using ZenneVio.RenmeVex.DAL;

namespace ZenneVio.RenmeVex.ImageLib
{
    /// <summary>
    /// Panel that shows search results, adding a file box only for entries that have a thumbnail
    /// and whose file exists on disk.
    /// </summary>
    public class SearchBox : DirectoryBox
    {
        #region Public Method

        public void AddSearchFileFormDir(ThumbDataSet.Directory_TableRow dirData)
        {
            if (dirData == null)
            {
                return;
            }      

            //register event onFileAdded, onFileDeleted, onFileChanged 
            dirData.FileAdded += new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(this.OnFileAdded);
            dirData.FileDeleting += new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(this.OnFileDeleting);
            dirData.FileChanged += new ThumbDataSet.Directory_TableRow.FileChangeEventHandler(this.OnFileChanged);

            //now add folder file into file box
            for (int fileCnt = 0; fileCnt < dirData.Count; fileCnt++)
            {
                ThumbDataSet.File_TableRow fileData = (ThumbDataSet.File_TableRow)dirData.Files(fileCnt);

                // Entries with no thumbnail id are skipped, and so are entries whose file is
                // missing.
                if (fileData.Thumb0UID == string.Empty)
                    continue;
                if (!Common.FileExists(System.IO.Path.Combine(dirData.Path, fileData.FileName)))
                    continue;

                AddFileBox(dirData.Path, fileData);
            }
        }

        /// <summary>
        /// Add Search box to the box list based on start index and end index
        /// </summary>
        /// <param name="dirData">Directory detail info which has directory table row</param>
        /// <param name="startIndex">start index of the search order</param>
        /// <param name="endIndex">end index of the search order</param>
        /// <param name="currentIndex">current index of the search order</param>
        public int AddSearchFileFormDir
            (ThumbDataSet.Directory_TableRow dirData
            , int startIndex
            , int endIndex
            , int currentIndex
            )
        {
            if (dirData == null)
            {
                return currentIndex;
            }

            //now add folder file into file box
            for (int fileCnt = 0; fileCnt < dirData.Count; fileCnt++)
            {
                // Entries before startIndex advance the index only when they would be shown, as
                // the entries in range do.
                if (currentIndex < startIndex)
                {
                    ThumbDataSet.File_TableRow skippedData = (ThumbDataSet.File_TableRow)dirData.Files(fileCnt);
                    if (skippedData.Thumb0UID != string.Empty
                        && Common.FileExists(System.IO.Path.Combine(dirData.Path, skippedData.FileName)))
                    {
                        currentIndex++;
                    }
                    continue;
                }
                else if (currentIndex >= startIndex && currentIndex <= endIndex)
                {
                    ThumbDataSet.File_TableRow fileData = (ThumbDataSet.File_TableRow)dirData.Files(fileCnt);

                    // Skipped entries in range do not advance the index, so the page fills with
                    // shown files only.
                    if (fileData.Thumb0UID == string.Empty)
                        continue;

                    if (!Common.FileExists(System.IO.Path.Combine(dirData.Path, fileData.FileName)))
                        continue;

                    AddFileBox(dirData.Path, fileData);

                    currentIndex++;
                }
                else
                {
                    // Past endIndex the rest of this directory is not read.
                    break;
                }
            }
            return currentIndex;
        }

        /// <summary>
        /// Get search file count
        /// </summary>
        public int GetSearchFileCount(ThumbDataSet.Directory_TableRow dirData)
        {
            int fileCnt = 0;

            if (dirData == null)
            {
                return fileCnt;
            }

            for (int currCnt = 0; currCnt < dirData.Count; currCnt++)
            {
                ThumbDataSet.File_TableRow fileData = (ThumbDataSet.File_TableRow)dirData.Files(currCnt);

                if (fileData.Thumb0UID == string.Empty)
                    continue;

                if (!Common.FileExists(System.IO.Path.Combine(dirData.Path, fileData.FileName)))
                    continue;

                // Folders are left out of the count but are still added by AddSearchFileFormDir,
                // so the count can be lower than the boxes shown.
                if (fileData.MediaType == (int)MediaType.Folder)
                    continue;

                fileCnt++;
            }

            return fileCnt;
        }
        #endregion

        #region Public Method

        public void RemoveAllBox()
        {
            RemoveAllFileBox();
        }
        #endregion
    }
}
