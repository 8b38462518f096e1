using System;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// The parental-control settings, read from and saved to Setting.xml through ParentControlCfg.
    /// </summary>
    public static class PCCfgObject
    {
        #region properties

        /// <summary>
        /// MD5 hex of the password (key PasswordSave).
        /// </summary>
        public static string Password { get; set; }
        public static int PasswordLength { get; set; }
        /// <summary>
        /// Key PasswordChecked.
        /// </summary>
        public static bool IsSetPassword { get; set; }
        public static string BackgroundColor { get; set; }
        public static bool IsAllowAutoUpdate { get; set; }
        public static bool IsSetScreenResolution { get; set; }
        public static bool EraseCameraVideosAfterImport { get; set; }
        public static bool HideVideoAlreadyImported { get; set; }
        public static bool IsSound { get; set; }
        /// <summary>
        /// The screen area the mouse is kept in.
        /// </summary>
        public static int Width { get; set; }
        public static int Height { get; set; }

        #endregion

        public static void GetCfgValues()
        {
            Password = ParentControlCfg.GetCfgValue("PasswordSave");
            int length;
            int.TryParse(ParentControlCfg.GetCfgValue("PasswordLength"), out length);
            PasswordLength = length;
            IsSetPassword = GetBool("PasswordChecked");
            BackgroundColor = ParentControlCfg.GetCfgValue("BackgroundColor");
            IsAllowAutoUpdate = GetBool("IsAllowAutoUpdate");
            IsSetScreenResolution = GetBool("IsSetScreenResolution");
            EraseCameraVideosAfterImport = GetBool("EraseCameraVideosAfterImport");
            HideVideoAlreadyImported = GetBool("HideVideoAlreadyImported");
            IsSound = GetBool("IsSound");
        }

        public static void Save()
        {
            ParentControlCfg.SetCfgValue("PasswordSave", Password ?? "");
            ParentControlCfg.SetCfgValue("PasswordLength", PasswordLength.ToString());
            ParentControlCfg.SetCfgValue("PasswordChecked", IsSetPassword.ToString());
            ParentControlCfg.SetCfgValue("BackgroundColor", BackgroundColor ?? "");
            ParentControlCfg.SetCfgValue("IsAllowAutoUpdate", IsAllowAutoUpdate.ToString());
            ParentControlCfg.SetCfgValue("IsSetScreenResolution", IsSetScreenResolution.ToString());
            ParentControlCfg.SetCfgValue("EraseCameraVideosAfterImport", EraseCameraVideosAfterImport.ToString());
            ParentControlCfg.SetCfgValue("HideVideoAlreadyImported", HideVideoAlreadyImported.ToString());
            ParentControlCfg.SetCfgValue("IsSound", IsSound.ToString());
        }

        private static bool GetBool(string key)
        {
            return string.Equals(ParentControlCfg.GetCfgValue(key), "True", StringComparison.OrdinalIgnoreCase);
        }
    }
}
