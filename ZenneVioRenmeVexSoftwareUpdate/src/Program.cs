/*
 * Sets the resource culture, then on a system whose OS description contains "xp" refuses to run
 * for a guest role, showing a dialog. Otherwise, while holding the single-instance mutex, it
 * builds MainForm and calls HardAndSoftwareUpdate. The argument is false for "-n" and true
 * otherwise, and "-sr" skips the update.
 */
using System;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Controls;

namespace ZenneVio.RenmeVex.SoftwareUpdate
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Utils.ResourceCulture resCulture = new ResourceCulture();
            Resources.Strings.Culture = resCulture.CI;
            SysParas.GetSystemInfo();
            // The OS string is lowercased first, so "XP" in any case matches; every other system
            // skips the role check.
            if (SysParas.OSInfo.ToLower().IndexOf("xp") != -1) //xp
            {
                if (DetectPermissions.GetGuestRole())
                {
                    FrmDialog dialog = new FrmDialog(Resources.Strings.notifyIconMiddleText,Resources.Strings.YouDoNotHaveAdministratorRightToRunThisProgram, Utils.Common.MyDialogType.OK);
                    dialog.ShowDialog();
                    return;
                }
            }
            TraceMiddleware.Information("SoftwareUpdate start");
            // A false result means another instance already holds the mutex, so this run only logs
            // and exits.
            if (SingleInstance.CreateMutex())
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Only the first argument is read; extra arguments are ignored.
                if (args.Length == 0 || args[0] != "-sr")
                {
                    MainForm mainform = new MainForm();
                    if (args.Length != 0 && args[0] == "-n")
                    {
                        mainform.HardAndSoftwareUpdate(false);
                    }
                    else
                    {
                        mainform.HardAndSoftwareUpdate(true);
                    }
                }
                // The mutex is released only on the branch that acquired it.
                SingleInstance.ReleaseMutex();
            }
            else
            {
                TraceMiddleware.Information("SoftwareUpdate HandleRunningInstance");
            }
        }
    }
}
