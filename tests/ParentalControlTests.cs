/*
 * Tests of the parental-control panel and the password prompts, run inside a MainWindow or on a
 * bare ParentControlN. Each dialog is answered by a Modal.Answer call that is queued before the
 * click that opens it, and nested Answer calls queue the next dialog from inside the current one.
 * Private controls are reached by field name through Get. Saved settings are checked through
 * ParentControlCfg values and by loading them into a fresh panel.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.UI;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.Tests
{
    public class ParentalControlTests
    {
        private static T Get<T>(ParentControlN panel, string name)
        {
            return Modal.Field<T>(panel, name);
        }

        /// <summary>
        /// Switches the password option on before filling both boxes, so Apply has a password pair
        /// to compare.
        /// </summary>
        private static void SetPassword(ParentControlN panel, string password, string again)
        {
            Get<CustomRadioButton>(panel, "crbPasswordOn").PerformClick();
            Get<TextBox>(panel, "txtPassword").Text = password;
            Get<TextBox>(panel, "txtRePass").Text = again;
        }

        [Fact]
        public void WithoutPasswordThePanelOpensAndApplySavesTheSettings()
        {
            using (MainWindow w = new MainWindow())
            {
                string message = null;
                Modal.Answer<ParentControlN>(panel =>
                {
                    // The entries do not match, so the message is read from the dialog's third
                    // control and PasswordChecked stays False.
                    SetPassword(panel, "abc", "abd");
                    Modal.Answer<FrmDialog>(d => { message = d.Controls[2].Text; Modal.Click(d, "btnOK"); });
                    Get<BitmapButton>(panel, "btnApply").PerformClick();
                    // Closing the panel lets the modal call behind w.Click return.
                    panel.Close();
                });
                w.Click("btnParentControl");
                Assert.Equal("The password you entered is not correct.", message);
                Assert.Equal("False", ParentControlCfg.GetCfgValue("PasswordChecked"));

                Modal.Answer<ParentControlN>(panel =>
                {
                    SetPassword(panel, "my pw", "my pw");
                    Get<CustomRadioButton>(panel, "crbAutoUpdateOn").Checked = true;
                    Get<CustomRadioButton>(panel, "crbSetScreenOn").Checked = true;
                    Get<CustomRadioButton>(panel, "crbEraseOn").Checked = true;
                    Modal.Answer<FrmDialog>(d => { message = d.Controls[2].Text; Modal.Click(d, "btnOK"); });
                    Get<BitmapButton>(panel, "btnApply").PerformClick();
                });
                w.Click("btnParentControl");
                Assert.StartsWith("The program must be restarted", message);
                Assert.Equal(ParentControlCfg.MD5Encrypt("my pw"), ParentControlCfg.GetCfgValue("PasswordSave"));
                // "my pw" has five characters, so PasswordLength is stored as 5.
                Assert.Equal("5", ParentControlCfg.GetCfgValue("PasswordLength"));
                Assert.Equal("True", ParentControlCfg.GetCfgValue("PasswordChecked"));

                // Reloads PCCfgObject from the file so that the new panel starts from the saved
                // switches.
                PCCfgObject.GetCfgValues();
                using (ParentControlN again = new ParentControlN())
                {
                    Assert.True(Get<CustomRadioButton>(again, "crbAutoUpdateOn").Checked);
                    Assert.True(Get<CustomRadioButton>(again, "crbSetScreenOn").Checked);
                    Assert.True(Get<CustomRadioButton>(again, "crbEraseOn").Checked);
                    Assert.True(Get<CustomRadioButton>(again, "crbPasswordOn").Checked);
                }
            }
        }

        [Fact]
        public void WithPasswordOnlyTheRightOneOpensThePanel()
        {
            using (MainWindow w = new MainWindow())
            {
                // The hash is set straight into PCCfgObject, so the button asks for the password
                // through ParentPassword before it opens the panel.
                PCCfgObject.Password = ParentControlCfg.MD5Encrypt("secret");
                PCCfgObject.IsSetPassword = true;
                string message = null;
                bool opened = false;
                Modal.Answer<ParentPassword>(ask =>
                {
                    // The first entry is wrong and its message is captured. The panel's answer is
                    // queued before the right password is entered and OK is clicked again.
                    ask.Controls.Find("txtPassword", true)[0].Text = "wrong";
                    Modal.Answer<FrmDialog>(d => { message = d.Controls[2].Text; Modal.Click(d, "btnOK"); });
                    Modal.Click(ask, "btnOK");
                    Modal.Answer<ParentControlN>(panel => { opened = true; panel.Close(); });
                    ask.Controls.Find("txtPassword", true)[0].Text = "secret";
                    Modal.Click(ask, "btnOK");
                });
                w.Click("btnParentControl");
                Assert.Equal("The password you entered is not correct.", message);
                Assert.True(opened);
            }
        }

        [Fact]
        public void ExitWithPasswordAsksAndCancelKeepsTheProgram()
        {
            using (MainWindow w = new MainWindow())
            {
                PCCfgObject.Password = ParentControlCfg.MD5Encrypt("secret");
                PCCfgObject.IsSetPassword = true;
                bool asked = false;
                Modal.Answer<ParentPassword>(ask => { asked = true; Modal.Click(ask, "btnCancel"); });
                // btnClose is private to MainTabs and is reached by reflection. After Cancel, the
                // call returns and the test goes on.
                Modal.Field<BitmapButton>(w.Tabs, "btnClose").PerformClick();
                Assert.True(asked);
            }
        }

        [Fact]
        public void ExitWithThePasswordToolsPasswordEndsTheProcess()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                Modal.RunMain("PasswordTool", "0|secret");
                int code;
                // Harness prints RETURNED only after Application.Run returns. Its absence together
                // with exit code 0 shows that the process ended itself once the stored password
                // was entered.
                string output = f.RunHarness("ZenneVio Video Software.exe", "", out code, "--show ZenneVio.RenmeVex.UI.MainTabs --click btnClose",
                    "--answer txtPassword=secret --answer btnOK");
                Assert.DoesNotContain("RETURNED", output);
                Assert.Equal(0, code);
            }
        }

        [Fact]
        public void EraseAllVideosOnCameraAsksFirst()
        {
            using (TestFolders f = new TestFolders())
            using (ParentControlN panel = new ParentControlN())
            {
                string video = Avi.Write(Path.Combine(f.Make("camera/DCIM/100MEDIA"), "A.AVI"));
                // Registers the fake camera root, with a trailing separator, as an import drive.
                // The list is shared, so it is cleared in finally.
                Common.GetImportDrives().Add(Path.Combine(f.Root, "camera") + Path.DirectorySeparatorChar);
                try
                {
                    panel.Show();
                    // No must leave the video on the camera; the later Yes must delete it.
                    Modal.Answer<FrmDialog>(d => Modal.Click(d, "btnNo"));
                    Get<BitmapButton>(panel, "btnDelCam").PerformClick();
                    Assert.True(File.Exists(video));
                    Modal.Answer<FrmDialog>(d => Modal.Click(d, "btnYes"));
                    Get<BitmapButton>(panel, "btnDelCam").PerformClick();
                    Assert.False(File.Exists(video));
                }
                finally
                {
                    Common.GetImportDrives().Clear();
                }
            }
        }
    }
}
