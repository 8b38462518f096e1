using System;
using System.Data;
using ZenneVio.RenmeVex.ImageLib;

namespace ZenneVio.RenmeVex.DAL
{
    /// <summary>
    /// The catalogue's directories, and the events raised when one is added or removed.
    /// </summary>
    public class RootData
    {
        public delegate void DirectoryChangeEventHandler(object sender, DirectoryEventArg e);

        public class DirectoryEventArg : EventArgs
        {
            public DirectoryEventArg(ThumbDataSet.Directory_TableRow directoryData)
            {
                DirectoryData = directoryData;
            }

            public ThumbDataSet.Directory_TableRow DirectoryData { get; private set; }
        }

        private readonly ThumbDataSet _data;

        public event DirectoryChangeEventHandler DirectoryAdded;
        public event DirectoryChangeEventHandler DirectoryDeleting;

        public RootData(ThumbDataSet data)
        {
            _data = data;
        }

        internal ThumbDataSet Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Merges the catalogue file into the rows in memory; rows already bound stay the same
        /// objects.
        /// </summary>
        public void LoadData()
        {
            lock (Database.SyncRoot)
            {
                ThumbDataSet file = new ThumbDataSet();
                Database.Load(file);
                _data.Merge(file);
                _data.AcceptChanges();
            }
        }

        public int Count
        {
            get { lock (Database.SyncRoot) return _data.Directory_Table.Rows.Count; }
        }

        public ThumbDataSet.Directory_TableRow Directories(int i)
        {
            lock (Database.SyncRoot)
                return i >= 0 && i < _data.Directory_Table.Rows.Count ? (ThumbDataSet.Directory_TableRow)_data.Directory_Table.Rows[i] : null;
        }

        /// <summary>
        /// The directory with this path, or null.
        /// </summary>
        public ThumbDataSet.Directory_TableRow FindDirectory(string path)
        {
            lock (Database.SyncRoot)
            {
                foreach (ThumbDataSet.Directory_TableRow dir in _data.Directory_Table.Rows)
                {
                    if (string.Equals(dir.Path, path, StringComparison.OrdinalIgnoreCase))
                        return dir;
                }
                return null;
            }
        }

        public ThumbDataSet.Directory_TableRow NewDirectory(string name, string path, bool isExtend)
        {
            ThumbDataSet.Directory_TableRow dir;
            lock (Database.SyncRoot)
            {
                dir = (ThumbDataSet.Directory_TableRow)_data.Directory_Table.NewRow();
                dir.DirectoryName = name;
                dir.Path = path;
                dir["IsExtendDir"] = isExtend;
                dir["CreateDate"] = DateTime.Now;
                _data.Directory_Table.Rows.Add(dir);
                Database.Save();
            }
            if (DirectoryAdded != null)
                DirectoryAdded(this, new DirectoryEventArg(dir));
            return dir;
        }

        internal void RemoveDirectory(ThumbDataSet.Directory_TableRow dir)
        {
            if (DirectoryDeleting != null)
                DirectoryDeleting(this, new DirectoryEventArg(dir));
            lock (Database.SyncRoot)
            {
                if (dir.RowState == DataRowState.Detached)
                    return;
                ((DataRow)dir).Delete();
                dir.AcceptChanges();
                Database.Save();
            }
        }
    }
}
