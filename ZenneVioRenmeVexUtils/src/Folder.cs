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

        private static string CreateFolder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
