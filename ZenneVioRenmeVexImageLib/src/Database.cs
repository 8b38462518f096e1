using System.Data;
using System.IO;
using ZenneVio.RenmeVex.DAL;

namespace ZenneVio.RenmeVex.ImageLib
{
    /// <summary>
    /// The catalogue file (ThumbDataSet as DataSet XML, thumbnails as PNG bytes). Every change is
    /// written back under one lock, so importers on pool threads keep the file whole.
    /// </summary>
    public static class Database
    {
        internal static readonly object SyncRoot = new object();
        private static string _path;

        public static RootData DataSource { get; private set; }

        /// <summary>
        /// Creates an empty catalogue file when there is none.
        /// </summary>
        public static void InitMDB(string dbPath)
        {
            lock (SyncRoot)
            {
                if (!File.Exists(dbPath))
                    new ThumbDataSet().WriteXml(dbPath, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Opens the catalogue file as DataSource.
        /// </summary>
        public static void ConnectMDB(string dbPath)
        {
            lock (SyncRoot)
            {
                _path = dbPath;
                ThumbDataSet data = new ThumbDataSet();
                Load(data);
                DataSource = new RootData(data);
            }
        }

        internal static void Load(ThumbDataSet data)
        {
            lock (SyncRoot)
            {
                data.Clear();
                data.ReadXml(_path, XmlReadMode.IgnoreSchema);
                data.AcceptChanges();
            }
        }

        internal static void Save()
        {
            lock (SyncRoot)
            {
                if (DataSource == null)
                    return;
                DataSource.Data.AcceptChanges();
                string temp = _path + ".tmp";
                DataSource.Data.WriteXml(temp, XmlWriteMode.WriteSchema);
                File.Copy(temp, _path, true);
                File.Delete(temp);
            }
        }
    }
}
