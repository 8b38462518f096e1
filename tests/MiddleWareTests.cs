/*
 * Exercises the tray middleware form through its private members. Each test builds throwaway
 * folders, creates the form, clicks tray menu items by field name and reads the balloon or dialog
 * text that results. Dialogs are answered by handlers queued with Modal.Answer before the click
 * that raises them. Fake camera drives are added to the shared import-drive list and removed again
 * in finally blocks. Two tests go beyond the form: one compiles a stub program and fires the
 * plug-in handler under another file-system user, and one launches whole processes to check
 * start-up with -i and the single-instance rule.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils;
using MiddleWareForm = ZenneVio.RenmeVex.MiddleWare.MainForm;

namespace ZenneVio.Tests
{
    public class MiddleWareTests
    {
        /// <summary>
        /// Finds a tray menu item by its private field name, clicks it, then pumps the message
        /// queue once so any work the click posts to the UI thread has run before the caller
        /// asserts.
        /// </summary>
        private static void Click(MiddleWareForm form, string item)
        {
            Modal.Field<ToolStripMenuItem>(form, item).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void TrayIconShowsWithLocalizedMenu()
        {
            using (new TestFolders())
            using (MiddleWareForm form = new MiddleWareForm(false))
            {
                // The menu labels are compared with exact English text, so any change to the
                // wording fails here.
                NotifyIcon icon = Modal.Field<NotifyIcon>(form, "notifyIconMiddle");
                Assert.True(icon.Visible);
                Assert.NotNull(icon.Icon);
                Assert.Equal("Check For Updates", Modal.Field<ToolStripMenuItem>(form, "checkForUpdatesToolStripMenuItem").Text);
                Assert.Equal("System Restore.", Modal.Field<ToolStripMenuItem>(form, "systemRestoreToolStripMenuItem").Text);
                Assert.Equal("Exit", Modal.Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").Text);
                // Every test that creates the form hides the tray icon before the form is
                // disposed.
                icon.Visible = false;
            }
        }

        [Fact]
        public void CheckForUpdatesDownloadsVerifiedSoftwareOrSaysUpToDateOrOffline()
        {
            using (UpdateFolders f = new UpdateFolders())
            using (MiddleWareForm form = new MiddleWareForm(false))
            {
                Click(form, "checkForUpdatesToolStripMenuItem");
                // With no installer added yet, the check reports the up-to-date message in a
                // balloon.
                Assert.Equal("All updates are installed, you are up to date!", Modal.Balloon());

                f.AddInstaller("1.0.0.1");
                string question = null;
                Modal.Answer<FrmDialog>(d => { question = d.Controls[2].Text; Modal.Click(d, "btnYes"); });
                Click(form, "checkForUpdatesToolStripMenuItem");
                Assert.StartsWith("A new video software version", question);
                string installed = Path.Combine(Folder.GetUpdateFolder(), "installed");
                // Installation finishes apart from the click, so the test polls for the installed
                // marker at most 100 times 100 ms, about ten seconds.
                for (int i = 0; i < 100 && !File.Exists(installed); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(installed));

                // Stopping the test server makes the third check take the offline branch.
                f.Server.Stop();
                Click(form, "checkForUpdatesToolStripMenuItem");
                Assert.StartsWith("No internet connection", Modal.Balloon());
                Modal.Field<NotifyIcon>(form, "notifyIconMiddle").Visible = false;
            }
        }

        [Fact]
        public void CheckForUpdatesWritesNewerFirmwareToTheCamera()
        {
            using (UpdateFolders f = new UpdateFolders())
            using (MiddleWareForm form = new MiddleWareForm(false))
            {
                // The drive is added to the shared import-drive list so the check finds the
                // camera. The finally block clears that list so later tests see no camera.
                string drive = f.AddCameraAndFirmware("1.01", "1.02");
                Common.GetImportDrives().Add(drive);
                try
                {
                    string success = null;
                    // The success dialog appears only after Yes is pressed on the first one, so
                    // its handler is queued inside the first handler before that click.
                    Modal.Answer<FrmDialog>(d =>
                    {
                        Modal.Answer<FrmDialog>(s => { success = s.Controls[2].Text; Modal.Click(s, "btnOK"); });
                        Modal.Click(d, "btnYes");
                    });
                    Click(form, "checkForUpdatesToolStripMenuItem");
                    Assert.Equal("Update firmware successfully", success);
                    Assert.Equal("SQFWVER.1.02", File.ReadAllText(drive + "SQFWVER.txt"));
                    Assert.Equal("firmware 1.02", File.ReadAllText(drive + "FW.bin"));
                }
                finally
                {
                    Common.GetImportDrives().Clear();
                    Modal.Field<NotifyIcon>(form, "notifyIconMiddle").Visible = false;
                }
            }
        }

        [Fact]
        public void SystemRestoreFromServerThenFromKeptFilesAndNeedsACamera()
        {
            using (UpdateFolders f = new UpdateFolders())
            using (MiddleWareForm form = new MiddleWareForm(false))
            {
                // Before any camera drive is listed, restore fails with the connection message
                // even though the server is running.
                Click(form, "systemRestoreToolStripMenuItem");
                Assert.Equal("Fail to connect to the internet.", Modal.Balloon());

                // Here the first version is 1.05 and the second 1.02, and restore still writes
                // 1.02, so restore does not require the new firmware to be newer.
                string drive = f.AddCameraAndFirmware("1.05", "1.02");
                Common.GetImportDrives().Add(drive);
                try
                {
                    Click(form, "systemRestoreToolStripMenuItem");
                    Assert.Equal("System Restore Successfully.", Modal.Balloon());
                    Assert.Equal("SQFWVER.1.02", File.ReadAllText(drive + "SQFWVER.txt"));
                    Assert.Equal("firmware 1.02", File.ReadAllText(drive + "FW.bin"));

                    // With the server stopped, the firmware image deleted and the version file
                    // reset, a second restore must rebuild both from files kept by the first one.
                    f.Server.Stop();
                    File.Delete(drive + "FW.bin");
                    File.WriteAllText(drive + "SQFWVER.txt", "SQFWVER.1.05");
                    Click(form, "systemRestoreToolStripMenuItem");
                    Assert.Equal("SQFWVER.1.02", File.ReadAllText(drive + "SQFWVER.txt"));
                    Assert.True(File.Exists(drive + "FW.bin"));
                }
                finally
                {
                    Common.GetImportDrives().Clear();
                    Modal.Field<NotifyIcon>(form, "notifyIconMiddle").Visible = false;
                }
            }
        }

        /// <summary>
        /// Sets the user this thread's file accesses are checked as (Linux).
        /// </summary>
        [DllImport("libc")]
        private static extern int setfsuid(int uid);

        [Fact]
        public void CameraPlugInStartsTheVideoSoftware()
        {
            using (TestFolders f = new TestFolders())
            using (MiddleWareForm form = new MiddleWareForm(false))
            {
                // The plug-in handler is expected to launch the video program from the folder
                // above the start-up folder. A stub compiled there with mcs only writes a marker
                // file when it runs.
                string program = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, "ZenneVio Video Software.exe");
                string marker = Path.Combine(f.Root, "started");
                File.WriteAllText(Path.Combine(f.Root, "p.cs"), "class P { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"\"); } }");
                Process.Start("mcs", "-out:\"" + program + "\" \"" + Path.Combine(f.Root, "p.cs") + "\"").WaitForExit();
                string camera = f.Make("camera");
                // A protected system folder on the drive that the reading user may not open.
                Process.Start("chmod", "000 \"" + f.Make("camera/System Volume Information") + "\"").WaitForExit();
                try
                {
                    // This changes only the file-system identity of this thread, so the chmod 000
                    // folder cannot be opened while the handler scans the drive. It is set back to
                    // 0 in finally, before the wait.
                    setfsuid(65534);
                    try
                    {
                        // The private plug-in handler is called directly, with a null sender and
                        // the camera folder as the drive.
                        Modal.Call(form, "_driverDetector_DevicePlugin", null, new DriveDetectorEventArgs(camera));
                    }
                    finally
                    {
                        setfsuid(0);
                    }
                    // The stub runs as a separate process, so the marker is polled for up to about
                    // ten seconds.
                    for (int i = 0; i < 100 && !File.Exists(marker); i++)
                        Thread.Sleep(100);
                    Assert.True(File.Exists(marker));
                }
                finally
                {
                    // The stub is deleted so no later run finds a program at that path.
                    File.Delete(program);
                    Modal.Field<NotifyIcon>(form, "notifyIconMiddle").Visible = false;
                }
            }
        }

        [Fact]
        public void DashIChecksAtStartAndASecondMiddlewareExits()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                f.AddInstaller("1.0.0.1");
                // The harness runs the middleware with -i against the test app-data and config
                // paths. Its output is read line by line until a line starts with DIALOG; if the
                // output ends first, line is null and the Contains assertion fails.
                Process first = Modal.Start("Harness.exe", "--appdata \"" + Folder.AllUserAppdata + "\" --cfg \"" + ParentControlCfg.FilePath + "\" ZenneVio.RenmeVex.MiddleWare.exe -i");
                try
                {
                    string line;
                    while ((line = first.StandardOutput.ReadLine()) != null && !line.StartsWith("DIALOG"))
                    {
                    }
                    Assert.Contains("A new video software version", line);

                    // The second instance gets three seconds to start. A third must then exit
                    // within 20 s while the second keeps running. The second is killed before the
                    // asserts so a failing assertion does not leave it running.
                    Process second = Modal.Start("ZenneVio.RenmeVex.MiddleWare.exe", "");
                    Thread.Sleep(3000);
                    Process third = Modal.Start("ZenneVio.RenmeVex.MiddleWare.exe", "");
                    bool thirdExited = third.WaitForExit(20000);
                    bool secondRuns = !second.HasExited;
                    second.Kill();
                    Assert.True(thirdExited);
                    Assert.True(secondRuns);
                }
                finally
                {
                    first.Kill();
                }
            }
        }
    }
}
