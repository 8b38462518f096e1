using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// A thumbnail dragged out of the gallery: the photo's full path.
    /// </summary>
    [Serializable]
    public class DragDropPhoto
    {
        public DragDropPhoto(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }

    /// <summary>
    /// Sorts a list by the named property of its items.
    /// </summary>
    public class IListSort<T>
    {
        private readonly IList<T> _list;
        private readonly PropertyDescriptor _property;
        private readonly bool _descending;

        public IListSort(IList<T> list, string propertyName, bool descending)
        {
            _list = list;
            _property = TypeDescriptor.GetProperties(typeof(T)).Find(propertyName, false);
            _descending = descending;
        }

        public IList<T> Sort()
        {
            List<T> sorted = new List<T>(_list);
            sorted.Sort(delegate(T x, T y)
            {
                int result = Comparer<object>.Default.Compare(_property.GetValue(x), _property.GetValue(y));
                return _descending ? -result : result;
            });
            return sorted;
        }
    }

    public enum RestoreType
    {
        restoreUPfile,
        restoreSourceFile
    }

    /// <summary>
    /// The AVI files of a folder and its subfolders.
    /// </summary>
    public class AviFile
    {
        public List<string> AviFiles = new List<string>();

        public void GetAviFiles(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                if (Path.GetExtension(file).Equals(".avi", StringComparison.OrdinalIgnoreCase))
                    AviFiles.Add(file);
            }
        }
    }
}
