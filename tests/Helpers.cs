using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Utils;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenneVio.Tests
{
    /// <summary>
    /// A fresh all-users folder with the shipped Setting.xml, used by every test that touches settings.
    /// </summary>
    public class TestFolders : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zv-test-" + Guid.NewGuid().ToString("N"));

        public TestFolders()
        {
            Directory.CreateDirectory(Root);
            Folder.AllUserAppdata = Path.Combine(Root, "AllUsers");
            ParentControlCfg.FilePath = Folder.CopyUserDataToAppFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData", "Setting.xml"));
            PCCfgObject.GetCfgValues();
        }

        public string Make(string relative)
        {
            string path = Path.Combine(Root, relative);
            Directory.CreateDirectory(path);
            return path;
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    public static class Modal
    {
        /// <summary>
        /// Runs the action on the first modal form of type T that opens, once it is shown.
        /// </summary>
        public static void Answer<T>(Action<T> action) where T : Form
        {
            EventHandler idle = null;
            idle = delegate
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Modal);
                if (form == null)
                    return;
                Application.Idle -= idle;
                action(form);
            };
            Application.Idle += idle;
        }

        public static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
        }

        public static void RunMain(string assembly, params string[] args)
        {
            MethodInfo main = Assembly.Load(assembly).EntryPoint;
            main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
        }

        public static Process Start(string exe, string args, string workDir = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                WorkingDirectory = workDir ?? AppDomain.CurrentDomain.BaseDirectory
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(psi);
        }
    }
}
