/*
 * Tests the main program both in-process and as a separate process. MainWindow hosts MainTabs in a
 * plain 1024x768 form over a Catalogue library, and gives tests the gallery, its PhotoViewer and
 * button clicks that pump messages. Harness tests run the executable through
 * UpdateFolders.RunHarness and check its output, exit code and files. The remaining tests call
 * private MainForm members on an object created without running its constructor.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.UI;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.Tests
{
    /// <summary>
    /// The main window's tabs, built as MainForm builds them behind the lock, over a catalogue.
    /// </summary>
    public class MainWindow : IDisposable
    {
        public readonly Catalogue Catalogue = new Catalogue();
        public readonly Form Form = new Form { ClientSize = new Size(1024, 768) };
        public MainTabs Tabs;

        public MainWindow(params string[] videos)
        {
            // The library is filled before MainTabs is built, so the gallery lists these videos
            // from the start.
            Catalogue.Library("library", videos);
            // Fills the SysParas system fields that the Help test compares against the Help
            // labels.
            SysParas.GetSystemInfo();
            Tabs = new MainTabs();
            Form.Controls.Add(Tabs);
            Form.Show();
            // DoEvents runs the messages queued by Show, so the tabs are laid out before a test
            // touches them.
            Application.DoEvents();
        }

        public GalleryTab Gallery
        {
            get { return Modal.Field<GalleryTab>(Tabs, "galleryTab"); }
        }

        public PhotoViewer Viewer
        {
            get { return Modal.Field<PhotoViewer>(Gallery, "m_PhotoViewer"); }
        }

        public void Click(string button)
        {
            Modal.Field<BitmapButton>(Gallery, button).PerformClick();
            // Pumping messages after the click lets its handlers finish before the caller asserts.
            Application.DoEvents();
        }

        public void Dispose()
        {
            Form.Dispose();
            Catalogue.Dispose();
        }
    }

    public class MainProgramTests
    {
        private const string Program = "ZenneVio Video Software.exe";

        [Fact]
        public void StartWithoutCameraShowsLockPromptAndEitherAnswerExits()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                foreach (string answer in new[] { "btnYes", "btnNo" })
                {
                    int code;
                    // Each answer, Yes and No, must end the program without RETURNED in the output
                    // and leave setting.txt reading LOCKED.
                    string output = f.RunHarness(Program, "", out code, "--answer " + answer);
                    Assert.Contains("DIALOG MessageBox", output);
                    Assert.Contains("works only with the video camera", output);
                    Assert.DoesNotContain("RETURNED", output);
                    Assert.Equal("LOCKED", File.ReadAllText(Path.Combine(Folder.GetAllUserSoftwareExtendFolder(), "setting.txt")));
                }
            }
        }

        [Fact]
        public void AutoUpdateBeforeTheLockInstallsNewerSoftwareAndExits()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                f.AddInstaller("1.0.0.1");
                ParentControlCfg.SetCfgValue("IsAllowAutoUpdate", "True");
                int code;
                string output = f.RunHarness(Program, "", out code, "--answer btnYes");
                Assert.Contains("A new video software version is available", output);
                Assert.DoesNotContain("DIALOG MessageBox", output);
                Assert.Equal(255, code);
                string installed = Path.Combine(Folder.GetUpdateFolder(), "installed");
                // This polls up to 100 × 100 ms, about 10 s, because the installed marker may
                // appear only after the program has exited.
                for (int i = 0; i < 100 && !File.Exists(installed); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(installed));
            }
        }

        [Fact]
        public void GalleryListsFiltersAndDeletesVideos()
        {
            using (MainWindow w = new MainWindow("a.avi", "b.avi", "c.avi"))
            {
                Assert.Equal(3, w.Viewer.GetAllFiles().Count);
                // Every thumbnail in the single DirectoryBox must already have been created.
                Assert.True(w.Viewer.Controls.OfType<DirectoryBox>().Single().Controls.OfType<PhotoUnitBox>().All(t => t.ThumbImage != null));

                w.Click("btnFilterByFavorite");
                // No video is a favourite, so the favourite filter empties the list, and the video
                // filter brings all three back.
                Assert.Equal(0, w.Viewer.GetAllFiles().Count);
                w.Click("btnFilterByVideo");
                Assert.Equal(3, w.Viewer.GetAllFiles().Count);

                string caption = null;
                // The Yes answer is queued before the Delete click that raises the dialog. For a
                // video, the dialog caption still reads Remove photo.
                Modal.Answer<FrmDialog>(d => { caption = d.Controls[0].Text; Modal.Click(d, "btnYes"); });
                w.Viewer.SelectFirstFile();
                w.Click("btnDelete");
                Assert.Equal("Remove photo", caption);
                Assert.Equal(2, w.Viewer.GetAllFiles().Count);

                Modal.Answer<FrmDialog>(d => Modal.Click(d, "btnNo"));
                w.Viewer.SelectFirstFile();
                // The Delete key handler is called directly. Answering No keeps both videos; the
                // following Yes deletes the file that is still selected.
                Modal.Call(w.Gallery, "m_PhotoViewer_KeyDown", w.Viewer, new KeyEventArgs(Keys.Delete));
                Assert.Equal(2, w.Viewer.GetAllFiles().Count);

                Modal.Answer<FrmDialog>(d => Modal.Click(d, "btnYes"));
                Modal.Call(w.Gallery, "m_PhotoViewer_KeyDown", w.Viewer, new KeyEventArgs(Keys.Delete));
                Assert.Equal(1, w.Viewer.GetAllFiles().Count);

                // A photo in the catalogue is named as a photo when it is removed.
                string library = Path.Combine(w.Catalogue.Root, "library");
                using (Bitmap photo = new Bitmap(32, 24))
                    photo.Save(Path.Combine(library, "p.png"));
                // Imports p.png into the library as a photo, so the prompt's photo wording can be
                // checked. Clearing the filter then lists it next to the remaining video.
                PhotoImporter.ImportFileData(PhotoImporter.ImportDirectoryData(library, false), "p.png", Checksum.GetChecksum(Path.Combine(library, "p.png")), RenmeVex.Utils.Common.MediaType.Photo, true);
                Modal.Call(w.Gallery, "btnFilterByNone_Click", null, EventArgs.Empty);
                DirectoryBox box = w.Viewer.Controls.OfType<DirectoryBox>().Single();
                box.SelectAllFiles(false);
                box.SelectSpecialFile(box.Controls.OfType<PhotoUnitBox>().Single(t => t.FileName == "p.png"));
                string message = null;
                // Controls[2] of the dialog holds the message text. Removing the photo leaves the
                // one video.
                Modal.Answer<FrmDialog>(d => { message = d.Controls[2].Text; Modal.Click(d, "btnYes"); });
                Modal.Call(w.Gallery, "m_PhotoViewer_KeyDown", w.Viewer, new KeyEventArgs(Keys.Delete));
                Assert.Equal("Do you want to remove the selected photo?", message);
                Assert.Equal(1, w.Viewer.GetAllFiles().Count);
            }
        }

        [Fact]
        public void PlugInsQueuedTogetherOpenOneImportWizard()
        {
            using (MainWindow w = new MainWindow())
            {
                int most = 0;
                // A timer, not Idle: its ticks reach the wizard's modal loop run from DoEvents.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    // Each tick records how many wizards are visible at once and closes the
                    // newest, so every queued wizard gets dismissed.
                    ImportWizard[] open = Application.OpenForms.OfType<ImportWizard>().Where(f => f.Visible).ToArray();
                    most = Math.Max(most, open.Length);
                    if (open.Length > 0)
                        open[open.Length - 1].Close();
                };
                timer.Start();
                try
                {
                    Modal.Call(w.Gallery, "_driverDetector_DevicePlugin", null, new DriveDetectorEventArgs("camera"));
                    Modal.Call(w.Gallery, "_driverDetector_DevicePlugin", null, new DriveDetectorEventArgs("camera"));
                    // Two plug-ins arrive back to back. The wait ends once a wizard has been seen
                    // and the gallery's importWizard field is null again, and at no point may more
                    // than one be open.
                    Catalogue.WaitFor(() => most > 0 && Modal.Field<ImportWizard>(w.Gallery, "importWizard") == null);
                }
                finally
                {
                    timer.Dispose();
                }
                Assert.Equal(1, most);
            }
        }

        [Fact]
        public void HelpShowsSystemInformationAndVersion()
        {
            using (MainWindow w = new MainWindow("a.avi"))
            {
                string[] texts = null;
                Modal.Answer<Helper>(h =>
                {
                    // Find with true also searches nested child controls, so labels inside
                    // containers are found.
                    texts = new[] { "labOS", "labCpu", "labPatch", "labVersion" }.Select(n => h.Controls.Find(n, true)[0].Text).ToArray();
                    h.Close();
                });
                w.Click("btnHelp");
                Assert.Equal(new[] { SysParas.OSInfo, SysParas.CpuInfo, SysParas.PatchInfo, "1.0.0.0" }, texts);
                Assert.DoesNotContain("", texts);
            }
        }

        [Fact]
        public void ExitWithoutPasswordEndsTheProcess()
        {
            using (UpdateFolders f = new UpdateFolders())
            {
                int code;
                // The harness shows MainTabs and clicks btnClose. The process must exit with code
                // 0 and never print RETURNED.
                string output = f.RunHarness(Program, "", out code, "--show ZenneVio.RenmeVex.UI.MainTabs --click btnClose");
                Assert.DoesNotContain("RETURNED", output);
                Assert.Equal(0, code);
            }
        }

        [Fact]
        public void BackgroundColourRule()
        {
            // GetUninitializedObject skips MainForm's constructor, so only GetBackGroundColor
            // runs.
            MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            Func<string, Color> colour = id => (Color)Modal.Call(form, "GetBackGroundColor", id);
            // Ids 1, 2 and 3 give distinct colours, 4 and an unknown id share one colour, and 7
            // gives the same colour as 1.
            Color gray = colour("4");
            Assert.NotEqual(gray, colour("1"));
            Assert.NotEqual(colour("1"), colour("2"));
            Assert.NotEqual(colour("2"), colour("3"));
            Assert.Equal(gray, colour("x"));
            Assert.Equal(colour("1"), colour("7"));
        }

        [Fact]
        public void CameraArrivalClosesTheLockPrompt()
        {
            MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            System.Windows.Forms.Timer fallback = new System.Windows.Forms.Timer { Interval = 5000 };
            Modal.Answer<FrmDialog>(d =>
            {
                // The fallback clicks Yes after 5 s so a failed close cannot hang the test; the
                // assert then fails on Yes instead of Cancel.
                fallback.Tick += delegate { fallback.Stop(); Modal.Click(d, "btnYes"); };
                fallback.Start();
                // CloseMessageBox is called from another thread while the prompt is up, and it
                // must end the prompt with Cancel.
                new Thread(() => Modal.Call(form, "CloseMessageBox")).Start();
            });
            DialogResult result = MessageBoxEx.Show(MessageBoxEx.MessageIcon.Information, "Locked");
            fallback.Dispose();
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void SplashShowsItsFramesAndReturns()
        {
            using (LoadForm splash = new LoadForm())
            {
                splash.Show();
                Modal.Call(splash, "RunAnimate");
                Assert.Equal(new Size(400, 300), splash.BackgroundImage.Size);
            }

            // The splash runs on its own thread, which closes it once the program is idle.
            MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            // The wait makes sure splashForm exists and has a handle before OnApplicationIdle is
            // called. Join within 10 s shows that the idle call ended the splash thread.
            Thread thread = new Thread(() => Modal.Call(form, "SplashWindow")) { IsBackground = true };
            thread.Start();
            Catalogue.WaitFor(() => Modal.Field<LoadForm>(form, "splashForm") != null && Modal.Field<LoadForm>(form, "splashForm").IsHandleCreated);
            Modal.Call(form, "OnApplicationIdle", null, EventArgs.Empty);
            Assert.True(thread.Join(10000));
        }
    }
}
