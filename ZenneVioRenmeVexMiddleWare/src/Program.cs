/*
 * Logs startup, exits at once when SysParas.CheckMiddlewareStart returns true, and otherwise shows
 * MainForm only if SingleInstance.CreateMutex succeeds. The mutex is released after the form's
 * message loop ends; when CreateMutex fails, the launch is only logged.
 */
using System;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.MiddleWare
{
    static class Program
    {
        [STAThread]
        static void Main(string[]args)
        {
            TraceMiddleware.Information("Middleware start");
            if (SysParas.CheckMiddlewareStart())
            {
                return;
            }
            if (SingleInstance.CreateMutex())
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                TraceMiddleware.Information("Middleware CreateMutex");
                // Only an exact, case-sensitive "-i" as the first argument passes true to
                // MainForm; any other argument, or none, passes false.
                if (args.Length != 0 && args[0].Equals("-i"))
                {
                    Application.Run(new MainForm(true));
                }
                else
                {
                    Application.Run(new MainForm(false));
                }
                SingleInstance.ReleaseMutex();
            }
            else
            {
                TraceMiddleware.Information("Middleware HandleRunningInstance");
            }
        }
    }
}
