/*
 * Tests of two small programs, PasswordTool and CpLink. Both are run in this process through their
 * entry points, and CpLink is also started as separate mono processes. PasswordTool is checked
 * through the settings values it writes, which are the password's MD5, its length and the checked
 * flag, and through its reset path, a form answered through Modal. CpLink asks in a FrmDialog
 * whether to start the uninstaller shortcut in the all-users folder, and a second copy started
 * while one is running only logs.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.Tests
{
    public class PasswordToolTests
    {
        [Fact]
        public void SetPasswordWithSpacesWritesMd5LengthAndChecked()
        {
            using (new TestFolders())
            {
                Modal.RunMain("PasswordTool", "4|2;7|mypassword");
                // The expected hash is that of "my pass word", whose length is 12, so the argument
                // yields a password with spaces.
                Assert.Equal(ParentControlCfg.MD5Encrypt("my pass word"), ParentControlCfg.GetCfgValue("PasswordSave"));
                Assert.Equal("12", ParentControlCfg.GetCfgValue("PasswordLength"));
                Assert.Equal("True", ParentControlCfg.GetCfgValue("PasswordChecked"));

                // A second run replaces the stored hash.
                Modal.RunMain("PasswordTool", "0|secret");
                Assert.Equal(ParentControlCfg.MD5Encrypt("secret"), ParentControlCfg.GetCfgValue("PasswordSave"));
            }
        }

        [Fact]
        public void WithoutSettingsFileItWritesSettingXmlInWorkingFolder()
        {
            using (TestFolders folders = new TestFolders())
            {
                // With the settings file deleted, the tool writes Setting.xml in the current
                // directory. That directory is switched to a fresh work folder and restored in
                // finally.
                File.Delete(ParentControlCfg.FilePath);
                string work = folders.Make("work");
                string current = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(work);
                string settings = ParentControlCfg.FilePath;
                try
                {
                    Modal.RunMain("PasswordTool", "0|secret");
                    // Points the reader at the file in the work folder to check what was written
                    // there.
                    ParentControlCfg.FilePath = Path.Combine(work, "Setting.xml");
                    Assert.Equal(ParentControlCfg.MD5Encrypt("secret"), ParentControlCfg.GetCfgValue("PasswordSave"));

                    // The reset clears the password in the same fallback file.
                    Modal.Answer<Form>(f => f.DialogResult = DialogResult.OK);
                    Modal.RunMain("PasswordTool");
                    ParentControlCfg.FilePath = Path.Combine(work, "Setting.xml");
                    Assert.Equal("", ParentControlCfg.GetCfgValue("PasswordSave"));
                    // settings holds the path captured before the runs, and its absence shows that
                    // the reset did not recreate it.
                    Assert.False(File.Exists(settings));
                }
                finally
                {
                    Directory.SetCurrentDirectory(current);
                }
            }
        }

        [Fact]
        public void ResetClearsOnOkAndKeepsOnCancel()
        {
            using (new TestFolders())
            {
                ParentControlCfg.SetCfgValue("PasswordSave", "abc");
                ParentControlCfg.SetCfgValue("PasswordChecked", "True");
                // Cancel on the reset form keeps the hash. OK clears it, sets the length to 0 and
                // sets PasswordChecked to False.
                Modal.Answer<Form>(f => f.DialogResult = DialogResult.Cancel);
                Modal.RunMain("PasswordTool");
                Assert.Equal("abc", ParentControlCfg.GetCfgValue("PasswordSave"));

                Modal.Answer<Form>(f => f.DialogResult = DialogResult.OK);
                Modal.RunMain("PasswordTool");
                Assert.Equal("", ParentControlCfg.GetCfgValue("PasswordSave"));
                Assert.Equal("0", ParentControlCfg.GetCfgValue("PasswordLength"));
                Assert.Equal("False", ParentControlCfg.GetCfgValue("PasswordChecked"));
            }
        }
    }

    public class CpLinkTests
    {
        private static string PlaceUninstaller(TestFolders folders)
        {
            string marker = Path.Combine(folders.Root, "uninstalled");
            string link = Path.Combine(folders.Make("AllUsers/ZenneVio/Video Software/UserData"), "Uninstall Video Software.lnk");
            // The shortcut is really a shell script that creates the marker file, so the marker's
            // existence shows whether CpLink started it.
            File.WriteAllText(link, "#!/bin/sh\ntouch '" + marker + "'\n");
            Process.Start("chmod", "+x \"" + link + "\"").WaitForExit();
            return marker;
        }

        [Fact]
        public void YesStartsTheUninstallerAndNoDoesNot()
        {
            using (TestFolders folders = new TestFolders())
            {
                string marker = PlaceUninstaller(folders);
                Modal.Answer<FrmDialog>(f => Modal.Click(f, "btnNo"));
                Modal.RunMain("CpLink");
                // Gives any started script half a second to run before asserting that it did not.
                Thread.Sleep(500);
                Assert.False(File.Exists(marker));

                Modal.Answer<FrmDialog>(f => Modal.Click(f, "btnYes"));
                Modal.RunMain("CpLink");
                // Waits up to five seconds for the script's marker.
                for (int i = 0; i < 50 && !File.Exists(marker); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(marker));
            }
        }

        [Fact]
        public void SecondCopyOnlyLogsAndExits()
        {
            Process first = Modal.Start("CpLink.exe", "");
            try
            {
                string lockPath = Path.Combine(Path.GetTempPath(), "CpLink.lock");
                // Waits up to ten seconds for the first process to hold its lock on CpLink.lock
                // before starting the second.
                for (int i = 0; i < 100 && !IsLocked(lockPath); i++)
                    Thread.Sleep(100);
                Process second = Modal.Start("CpLink.exe", "");
                // Reads standard error to the end before waiting, so a full pipe cannot stall the
                // child. The log must name HandleRunningInstance.
                string log = second.StandardError.ReadToEnd();
                Assert.True(second.WaitForExit(20000));
                Assert.Contains("HandleRunningInstance", log);
            }
            finally
            {
                first.Kill();
            }
        }

        private static bool IsLocked(string path)
        {
            if (!File.Exists(path))
                return false;
            // A missing file counts as unlocked. Otherwise the method tries a one-byte lock: an
            // IOException means another process holds it, and success means it is free, so it is
            // released at once.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    fs.Lock(0, 1);
                    fs.Unlock(0, 1);
                    return false;
                }
                catch (IOException)
                {
                    return true;
                }
            }
        }
    }
}
