/*
 * Runs the main video software window only when the single-instance mutex can be taken, and
 * releases it once the window closes. A second launch just logs and exits.
 */
using System;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.UI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            if (SingleInstance.CreateMutex())
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
                SingleInstance.ReleaseMutex();
            }
            else
            {
                TraceMiddleware.Information("Video Software HandleRunningInstance");
            }
        }
    }
}
