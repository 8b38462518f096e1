using System;
using System.IO;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// The folders the programs share: the all-users data folder and what lies under it.
    /// </summary>
    public static class Folder
    {
        /// <summary>
        /// The all-users application data folder.
        /// </summary>
        public static string AllUserAppdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public static string GetMyDocumentUrl()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// AllUserAppdata/ZenneVio/Video Software
        /// </summary>
        public static string GetAllUserSoftwareExtendFolder()
        {
            return Path.Combine(AllUserAppdata, "ZenneVio", "Video Software");
        }

        /// <summary>
        /// The root the imported videos are copied under.
        /// </summary>
        public static string GetAllUserFolder()
        {
            return CreateFolder(Path.Combine(GetAllUserSoftwareExtendFolder(), "Videos"));
        }

        public static string GetUpdateFolder()
        {
            return CreateFolder(Path.Combine(GetAllUserSoftwareExtendFolder(), "Update"));
        }

        public static string GetDatabasePath()
        {
            return Path.Combine(CreateFolder(Path.Combine(GetAllUserSoftwareExtendFolder(), "UserData")), "Thumb.mdb");
        }

        public static string GetSavePhotoFolder()
        {
            return GetAllUserFolder();
        }

        /// <summary>
        /// The first removable drive, or "" when there is none.
        /// </summary>
        public static string GetRemovableDrive()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                    return drive.RootDirectory.FullName;
            }
            return "";
        }

        /// <summary>
        /// Copies the default settings file to the all-users folder when it isn't there yet and
        /// returns the all-users path.
        /// </summary>
        public static string CopyUserDataToAppFolder(string path)
        {
            string desPath = Path.Combine(CreateFolder(Path.Combine(GetAllUserSoftwareExtendFolder(), "UserData")), "Setting.xml");
            if (!File.Exists(desPath) && File.Exists(path))
                File.Copy(path, desPath);
            return desPath;
        }

        /// <summary>
        /// Puts a launcher for the video software on the desktop when there is none.
        /// </summary>
        public static void CreateShortCut()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string shortcut = Path.Combine(desktop, "ZenneVio Video Software.desktop");
            if (desktop == "" || !Directory.Exists(desktop) || File.Exists(shortcut))
                return;
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenneVio Video Software.exe");
            File.WriteAllText(shortcut, "[Desktop Entry]\nType=Application\nName=Video Software\nExec=env MONO_IOMAP=all mono \"" + program + "\"\n");
        }

        private static string CreateFolder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
