namespace ZenneVio.RenmeVex.SoftwareUpdate.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenneVio.RenmeVex.SoftwareUpdate.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        internal static string CheckForUpdates {
            get {
                return ResourceManager.GetString("CheckForUpdates", resourceCulture);
            }
        }
        
        internal static string DownloadingNewFirmwareVersion {
            get {
                return ResourceManager.GetString("DownloadingNewFirmwareVersion", resourceCulture);
            }
        }
        
        internal static string DownloadingNewVideowareDesktopApplication {
            get {
                return ResourceManager.GetString("DownloadingNewVideowareDesktopApplication", resourceCulture);
            }
        }
        
        internal static string EncounterInternetConnectionProblem {
            get {
                return ResourceManager.GetString("EncounterInternetConnectionProblem", resourceCulture);
            }
        }
        
        internal static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        internal static string HasNewHardwareVersion {
            get {
                return ResourceManager.GetString("HasNewHardwareVersion", resourceCulture);
            }
        }
        
        internal static string Hasnewsoftwareversion {
            get {
                return ResourceManager.GetString("Hasnewsoftwareversion", resourceCulture);
            }
        }
        
        internal static string HasNewVersionUpdateNow {
            get {
                return ResourceManager.GetString("HasNewVersionUpdateNow", resourceCulture);
            }
        }
        
        internal static string HasNewVersionUpdateNowFW {
            get {
                return ResourceManager.GetString("HasNewVersionUpdateNowFW", resourceCulture);
            }
        }
        
        internal static string MaybeNoInternetAccess {
            get {
                return ResourceManager.GetString("MaybeNoInternetAccess", resourceCulture);
            }
        }
        
        internal static string notifyIconMiddleText {
            get {
                return ResourceManager.GetString("notifyIconMiddleText", resourceCulture);
            }
        }
        
        internal static string notifyIconMiddleTextFW {
            get {
                return ResourceManager.GetString("notifyIconMiddleTextFW", resourceCulture);
            }
        }
        
        internal static string notifyIconRestoreText {
            get {
                return ResourceManager.GetString("notifyIconRestoreText", resourceCulture);
            }
        }
        
        internal static string SystemRestoreFail {
            get {
                return ResourceManager.GetString("SystemRestoreFail", resourceCulture);
            }
        }
        
        internal static string SystemRestoreNoConnect {
            get {
                return ResourceManager.GetString("SystemRestoreNoConnect", resourceCulture);
            }
        }
        
        internal static string SystemRestoreSuccessfully {
            get {
                return ResourceManager.GetString("SystemRestoreSuccessfully", resourceCulture);
            }
        }
        
        internal static string UpdateFirmwareFail {
            get {
                return ResourceManager.GetString("UpdateFirmwareFail", resourceCulture);
            }
        }
        
        internal static string UpdateFirmwareSuccessfully {
            get {
                return ResourceManager.GetString("UpdateFirmwareSuccessfully", resourceCulture);
            }
        }
        
        internal static string UpToDate {
            get {
                return ResourceManager.GetString("UpToDate", resourceCulture);
            }
        }
        
        internal static string YouDoNotHaveAdministratorRightToRunThisProgram {
            get {
                return ResourceManager.GetString("YouDoNotHaveAdministratorRightToRunThisProgram", resourceCulture);
            }
        }
    }
}
