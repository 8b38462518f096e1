using System;
using System.IO;
using System.Reflection;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// One running copy per program. Named mutexes are not shared between processes under Mono,
    /// so the "mutex" is a lock on a file named after the program.
    /// </summary>
    public static class SingleInstance
    {
        private static FileStream _mutex;

        public static bool CreateMutex()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            string name = entry == null ? "ZenneVio" : entry.GetName().Name;
            FileStream fs = null;
            try
            {
                fs = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                fs.Lock(0, 1);
                _mutex = fs;
                return true;
            }
            catch (IOException)
            {
                if (fs != null)
                    fs.Dispose();
                return false;
            }
        }

        public static void ReleaseMutex()
        {
            if (_mutex != null)
            {
                _mutex.Dispose();
                _mutex = null;
            }
        }
    }
}
