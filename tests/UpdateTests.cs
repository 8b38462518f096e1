using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.SoftwareUpdate;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.Tests
{
    /// <summary>
    /// A test folder with the update server stand-in on a free loopback port and UpdateServer
    /// pointing at it.
    /// </summary>
    public class UpdateFolders : TestFolders
    {
        /// <summary>
        /// Root of the served files; the software and firmware subfolders are fetched by the tests
        /// under /files/software/ and /files/firmware/.
        /// </summary>
        public readonly string Packages;
        public readonly int Port;
        public UpdateServer.Server Server;

        public UpdateFolders()
        {
            Packages = Make("packages");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ParentControlCfg.SetCfgValue("UpdateServer", "http://127.0.0.1:" + Port + "/");
            Server = new UpdateServer.Server(Packages, Port);
            Server.Start();
        }

        /// <summary>
        /// A managed program that leaves a file "installed" beside itself when run.
        /// </summary>
        public void AddInstaller(string version)
        {
            string source = Path.Combine(Root, "installer.cs");
            // The installer writes "installed" into its own directory, so the file's presence
            // shows the downloaded copy was actually started.
            File.WriteAllText(source, "class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"installed\", \"\"); } }");
            // The version string becomes the package file name (for example 1.0.0.1.exe), and
            // waiting ensures the exe exists before the test runs the updater.
            Process.Start("mcs", "-out:\"" + Path.Combine(Make("packages/software"), version + ".exe") + "\" \"" + source + "\"").WaitForExit();
        }

        /// <summary>
        /// A camera drive holding SQFWVER.txt, and firmware newVersion.zip with one .bin on the server.
        /// </summary>
        public string AddCameraAndFirmware(string version, string newVersion)
        {
            // The trailing separator lets the callers build file paths on the drive by plain
            // concatenation.
            string drive = Make("camera") + Path.DirectorySeparatorChar;
            File.WriteAllText(drive + "SQFWVER.txt", "SQFWVER." + version);
            // The zip is named after the new version and holds one entry, FW.bin, whose text the
            // firmware test later expects to find on the drive.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(Make("packages/firmware"), newVersion + ".zip"), ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("FW.bin").Open()))
                w.Write("firmware " + newVersion);
            return drive;
        }

        /// <summary>
        /// Runs a program through the harness with these folders; returns its output and exit code.
        /// </summary>
        public string RunHarness(string program, string args, out int exitCode, params string[] options)
        {
            // The --appdata and --cfg options point the program at this fixture's folders; options
            // such as --answer btnYes or --drive are appended unchanged before the program name.
            Process p = Modal.Start("Harness.exe", "--appdata \"" + Folder.AllUserAppdata + "\" --cfg \"" + ParentControlCfg.FilePath + "\" "
                + string.Join(" ", options) + " \"" + program + "\" " + args);
            string output = "";
            // Output arrives line by line on another thread; the final event carries null Data,
            // which adds one extra newline.
            p.OutputDataReceived += (s, e) => output += e.Data + "\n";
            p.BeginOutputReadLine();
            // Draining stderr to the end keeps the child from blocking on a full pipe.
            p.StandardError.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
            // The untimed WaitForExit also waits for the asynchronous output handler to finish, so
            // output is complete when it is returned.
            p.WaitForExit();
            exitCode = p.ExitCode;
            return output;
        }

        public override void Dispose()
        {
            Server.Stop();
            base.Dispose();
        }
    }

    public class SoftwareUpdateTests
    {
        private const string Updater = "ZenneVio Video Software Update.exe";

        [Fact]
        public void NewerSoftwareYesDownloadsStartsInstallerAndExits()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                f.AddInstaller("1.0.0.1");
                int code;
                // Exit code 255 is what this test expects from the updater once it has started the
                // installer.
                string output = f.RunHarness(Updater, "", out code, "--answer btnYes");
                Assert.Contains("A new video software version is available", output);
                Assert.Equal(255, code);
                string installed = Path.Combine(Folder.GetUpdateFolder(), "installed");
                // The installer runs as a separate process, so this polls up to 100 times at 100
                // ms, about 10 seconds, for its file.
                for (int i = 0; i < 100 && !File.Exists(installed); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(Path.Combine(Folder.GetUpdateFolder(), "1.0.0.1.exe")));
                Assert.True(File.Exists(installed));
            }
        }

        [Fact]
        public void NewerSoftwareNoDownloadsNothing()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                f.AddInstaller("1.0.0.1");
                int code;
                string output = f.RunHarness(Updater, "-n", out code, "--answer btnNo");
                Assert.Contains("RETURNED", output);
                // After a "No" answer, the update folder must hold no downloaded files at all.
                Assert.Empty(Directory.GetFiles(Folder.GetUpdateFolder()));
            }
        }

        [Fact]
        public void NewerFirmwareIsWrittenToTheCamera()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                string drive = f.AddCameraAndFirmware("1.01", "1.02");
                int code;
                // The answers are given in order: btnYes accepts the firmware offer and btnOK
                // dismisses the success message.
                string output = f.RunHarness(Updater, "", out code, "--drive \"" + drive + "\" --answer btnYes --answer btnOK");
                Assert.Contains("A new firmware version is available", output);
                Assert.Contains("Update firmware successfully", output);
                Assert.Equal("SQFWVER.1.02", File.ReadAllText(drive + "SQFWVER.txt"));
                Assert.Equal("firmware 1.02", File.ReadAllText(drive + "FW.bin"));
                // The downloaded firmware is kept in the update folder under the "SQFWVER." prefix
                // plus the new version.
                Assert.True(File.Exists(Path.Combine(Folder.GetUpdateFolder(), "SQFWVER.1.02.zip")));
            }
        }

        [Fact]
        public void UpToDateAndServerDownDialogsOnlyWithoutQuietFlag()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                int code;
                Assert.Contains("All updates are installed", f.RunHarness(Updater, "", out code, "--answer btnOK"));
                // With "-n" or "-sr", an up-to-date check shows no dialog.
                Assert.DoesNotContain("DIALOG", f.RunHarness(Updater, "-n", out code));
                Assert.DoesNotContain("DIALOG", f.RunHarness(Updater, "-sr", out code));

                f.Server.Stop();
                Assert.Contains("No internet connection", f.RunHarness(Updater, "", out code, "--answer btnOK"));
                Assert.DoesNotContain("DIALOG", f.RunHarness(Updater, "-n", out code));
            }
        }

        [Fact]
        public void BrokenDownloadSaysConnectionProblem()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                string text = null;
                // Controls[2] is the dialog control whose text this test reads.
                Modal.Answer<FrmDialog>(d => { text = d.Controls[2].Text; Modal.Click(d, "btnOK"); });
                UpdateProcess process = new UpdateProcess("", "http://127.0.0.1:" + f.Port + "/files/software/missing.exe", "", "");
                process.ShowDialog();
                Assert.Equal("Encounter Internet Connection Problem", text);
                Assert.False(process.SetUpNow);
            }
        }

        [Fact]
        public void DownloadsWhoseChecksumDiffersAreNeitherStartedNorWrittenToTheCamera()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                f.AddInstaller("1.0.0.1");
                Modal.Answer<FrmDialog>(d => Modal.Click(d, "btnOK"));
                // The checksum "0123" cannot match the compiled installer, so the download must be
                // rejected.
                UpdateProcess software = new UpdateProcess("", "http://127.0.0.1:" + f.Port + "/files/software/1.0.0.1.exe", "", "0123");
                software.ShowDialog();
                Assert.False(software.SetUpNow);
                // The pause gives an installer that was wrongly started time to write its file.
                Thread.Sleep(1000);
                Assert.False(File.Exists(Path.Combine(Folder.GetUpdateFolder(), "installed")));

                string drive = f.AddCameraAndFirmware("1.01", "1.02");
                // The import drive list is shared static state, so the drive is removed in finally
                // so it does not leak into other tests.
                RenmeVex.ImageLib.Common.GetImportDrives().Add(drive);
                try
                {
                    RenmeVex.ImageLib.Common.GetFWVersionInfo();
                    // The version info is read from the drive first, and then the expected new
                    // version is set directly for UpdateProcess.
                    RenmeVex.ImageLib.Common.NewFWVer = "1.02";
                    UpdateProcess firmware = new UpdateProcess("http://127.0.0.1:" + f.Port + "/files/firmware/1.02.zip", "", "0123", "");
                    firmware.ShowDialog();
                    Assert.Equal(SoftHardwareUpdate.UpdateCode.UpdateFirmFail, firmware.UpdateCode);
                    Assert.Equal("SQFWVER.1.01", File.ReadAllText(drive + "SQFWVER.txt"));
                    // FW.bin stays absent and the version file is unchanged when the checksum
                    // fails.
                    Assert.False(File.Exists(drive + "FW.bin"));
                }
                finally
                {
                    RenmeVex.ImageLib.Common.GetImportDrives().Clear();
                }
            }
        }

        [Fact]
        public void AfterANetworkErrorTheNextCheckRunsAgain()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                string drive = f.AddCameraAndFirmware("1.01", "1.02");
                RenmeVex.ImageLib.Common.GetImportDrives().Add(drive);
                f.Server.Stop();
                try
                {
                    MainForm form = new MainForm();
                    int shown = 0;
                    Modal.Answer<FrmDialog>(d => { shown++; Modal.Click(d, "btnOK"); });
                    form.HardAndSoftwareUpdate(true);
                    Modal.Answer<FrmDialog>(d => { shown++; Modal.Click(d, "btnOK"); });
                    form.HardAndSoftwareUpdate(true);
                    Assert.Equal(2, shown);
                }
                finally
                {
                    RenmeVex.ImageLib.Common.GetImportDrives().Clear();
                }
            }
        }

        [Fact]
        public void SecondUpdaterOnlyLogsAndExits()
        {
            Process first = Modal.Start(Updater, "");
            try
            {
                // The three-second wait lets the first instance start before the second one is
                // launched.
                Thread.Sleep(3000);
                Process second = Modal.Start(Updater, "-n");
                // The second instance only writes a log line to stderr and then exits on its own.
                string log = second.StandardError.ReadToEnd();
                Assert.True(second.WaitForExit(20000));
                Assert.Contains("SoftwareUpdate HandleRunningInstance", log);
            }
            finally
            {
                // The first instance never receives dialog answers, so it has to be killed.
                first.Kill();
            }
        }
    }
}
