/*
 * Entry point that, when the single-instance check succeeds, asks the user to confirm with a Yes
 * dialog and on Yes launches an uninstall shortcut under the all-users application-data folder;
 * otherwise it only writes a trace message.
 */
using System;
using ZenneVio.RenmeVex.Controls;
using System.Windows.Forms;

namespace CpLink
{
    internal static class Program
    {
        #region Main
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {

                if (ZenneVio.RenmeVex.Utils.SingleInstance.CreateMutex())
                {
                    ZenneVio.RenmeVex.Utils.ResourceCulture ri = new ZenneVio.RenmeVex.Utils.ResourceCulture();
                    // The culture is set before any resource string is read, so the dialog's
                    // caption and title come out localized.
                    Resources.Strings.Culture = ri.CI; //must add to support localization.

                    if (DialogResult.Yes == new FrmDialog(Resources.Strings.Caption, Resources.Strings.Title,
                        ZenneVio.RenmeVex.Utils.Common.MyDialogType.Yes).ShowDialog())
                    {
                        string companyName = "ZenneVio";
                        string productName = "Video Software";
                        ZenneVio.RenmeVex.Utils.Folder.GetMyDocumentUrl();
                        string appDataFolder = ZenneVio.RenmeVex.Utils.Folder.AllUserAppdata;

                        // Yields AllUserAppdata\ZenneVio\Video Software\UserData\Uninstall Video
                        // Software.lnk.
                        string uninstallShortcut = appDataFolder + @"\" + companyName + @"\" + productName + @"\UserData\Uninstall Video Software.lnk";
                        System.Diagnostics.Process.Start(uninstallShortcut);
                    }

                    // Reached only when CreateMutex returned true, whether or not the user chose
                    // Yes.
                    ZenneVio.RenmeVex.Utils.SingleInstance.ReleaseMutex();
                }
                else
                {
                    // Reached when CreateMutex returned false; no dialog is shown.
                    ZenneVio.RenmeVex.Utils.TraceMiddleware.Information("Uninstall ZenneVio Video Software HandleRunningInstance");
                }





        }


        #endregion Main
    }
}
