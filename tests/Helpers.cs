/*
 * Shared test helpers. TestFolders gives each test a throwaway temp root, points the program's
 * all-users folder and settings file into it, copies the shipped Setting.xml there and loads it.
 * Modal answers WinForms dialogs from Application.Idle, reads private fields and calls private
 * methods by reflection, runs a program's entry point in this process, or starts an exe under
 * mono. Folder, ParentControlCfg and the queued idle handlers are static state that every test
 * shares, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Each instance gets a new GUID, so two fixtures never share a root.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zv-test-" + Guid.NewGuid().ToString("N"));

        public TestFolders()
        {
            Directory.CreateDirectory(Root);
            Folder.AllUserAppdata = Path.Combine(Root, "AllUsers");
            // The order matters. AllUserAppdata is set first so that the copy lands under the test
            // root, and the returned path becomes the settings file before GetCfgValues loads it.
            ParentControlCfg.FilePath = Folder.CopyUserDataToAppFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData", "Setting.xml"));
            PCCfgObject.GetCfgValues();
        }

        public string Make(string relative)
        {
            string path = Path.Combine(Root, relative);
            Directory.CreateDirectory(path);
            return path;
        }

        public virtual void Dispose()
        {
            // An IOException, such as one from a file still held open, leaves the folder behind
            // instead of failing the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    public static class Modal
    {
        /// <summary>
        /// Runs the action on the first modal form of type T that opens, once it is shown.
        /// </summary>
        private static readonly HashSet<Form> answered = new HashSet<Form>();

        public static void Answer<T>(Action<T> action) where T : Form
        {
            EventHandler idle = null;
            // The handler removes itself before it runs the action, so each Answer call handles
            // exactly one form. Calling Answer inside the action queues the next dialog.
            idle = delegate
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
                if (form == null)
                    return;
                Application.Idle -= idle;
                answered.Add(form);
                action(form);
            };
            Application.Idle += idle;
        }

        public static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// The text of the balloon tip showing now, or null.
        /// </summary>
        public static string Balloon()
        {
            Form balloon = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "BalloonWindow");
            return balloon == null ? null : balloon.Text;
        }

        public static void RunMain(string assembly, params string[] args)
        {
            MethodInfo main = Assembly.Load(assembly).EntryPoint;
            // A parameterless Main is invoked with null; otherwise args are passed as its single
            // string[] argument.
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
