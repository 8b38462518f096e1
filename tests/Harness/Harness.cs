// Test helper: runs a program's Main in this process after pointing the all-users folder and the
// settings file at a test folder and adding camera drives, and answers its modal dialogs in turn
// by clicking the named buttons (an answer NAME=TEXT types TEXT into the box NAME). Each modal
// form is printed as "DIALOG <text> | <labels>".
// With --show TYPE it loads the settings as MainForm does, shows that control of the program in a
// 1024x768 form instead and clicks the button named by --click once the form is shown.
// Harness.exe [--appdata DIR] [--cfg FILE] [--drive DIR] [--answer BUTTON]... [--show TYPE --click BUTTON] PROGRAM.exe [ARGS]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;

namespace Harness
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Queue<string> answers = new Queue<string>();
            string show = null, click = null;
            int i = 0;
            for (; i < args.Length && args[i].StartsWith("--"); i += 2)
            {
                switch (args[i])
                {
                    case "--appdata": Folder.AllUserAppdata = args[i + 1]; break;
                    case "--cfg": ParentControlCfg.FilePath = args[i + 1]; break;
                    case "--drive": ZenneVio.RenmeVex.ImageLib.Common.GetImportDrives().Add(args[i + 1]); break;
                    case "--answer": answers.Enqueue(args[i + 1]); break;
                    case "--show": show = args[i + 1]; break;
                    case "--click": click = args[i + 1]; break;
                }
            }
            HashSet<Form> seen = new HashSet<Form>();
            Application.Idle += delegate
            {
                // Only the newest form is answered, once it shows as a modal dialog.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null || !form.Visible || !form.Modal || form.DialogResult != DialogResult.None)
                    return;
                if (seen.Add(form))
                {
                    string labels = string.Join(" | ", form.Controls.OfType<Label>().Select(l => l.Text));
                    Console.WriteLine("DIALOG " + form.Text + " | " + labels);
                }
                if (answers.Count > 0)
                {
                    string[] answer = answers.Peek().Split('=');
                    Control[] control = form.Controls.Find(answer[0], true);
                    if (control.Length > 0)
                    {
                        answers.Dequeue();
                        if (answer.Length > 1)
                            control[0].Text = answer[1];
                        else
                            ((Button)control[0]).PerformClick();
                    }
                }
            };
            Assembly program = Assembly.LoadFrom(args[i]);
            if (show != null)
            {
                PCCfgObject.GetCfgValues();
                Form form = new Form { ClientSize = new System.Drawing.Size(1024, 768) };
                form.Controls.Add((Control)Activator.CreateInstance(program.GetType(show)));
                form.Shown += delegate { ((Button)form.Controls.Find(click, true)[0]).PerformClick(); };
                Application.Run(form);
                Console.WriteLine("RETURNED");
                return 0;
            }
            MethodInfo main = program.EntryPoint;
            object result = main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args.Skip(i + 1).ToArray() });
            Console.WriteLine("RETURNED");
            return result is int ? (int)result : 0;
        }
    }
}
