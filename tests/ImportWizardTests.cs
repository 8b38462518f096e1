/*
 * Drives the import wizard end to end over a fake camera folder inside a Catalogue. Camera marks a
 * folder as the camera and registers it as an import drive, and Media adds DCIM subfolders to it.
 * RunWizard opens the wizard from the gallery and runs a test action once the scan is done. Each
 * test then checks which videos reached the folder that DatedFolder finds, and what the gallery
 * lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.UI;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.Tests
{
    public class ImportWizardTests
    {
        /// <summary>
        /// A camera drive as the camera shows it: SQFWVER.txt at the root, videos in DCIM folders.
        /// It is added to the import drives as a plug-in of the real camera would add it.
        /// </summary>
        private static string Camera(MainWindow w)
        {
            string drive = w.Catalogue.Make("camera") + Path.DirectorySeparatorChar;
            File.WriteAllText(drive + "SQFWVER.txt", "SQFWVER.1.01");
            Common.GetImportDrives().Add(drive);
            return drive;
        }

        private static string Media(MainWindow w, string folder)
        {
            return w.Catalogue.Make("camera/DCIM/" + folder);
        }

        /// <summary>
        /// Opens the wizard with the gallery's Import button and runs the action in it once it has
        /// scanned the drive; returns when the wizard has closed.
        /// </summary>
        private static void RunWizard(MainWindow w, int expectedFiles, Action<ImportWizard, PhotoViewer> action)
        {
            try
            {
                // The answer is registered before the click because the click opens the wizard
                // modally and does not return until the wizard closes.
                Modal.Answer<ImportWizard>(wizard =>
                {
                    PhotoViewer viewer = Modal.Field<PhotoViewer>(wizard, "m_PhotoViewer");
                    // Waiting for both the expected count and an enabled btnImport means the scan
                    // has finished, not merely started.
                    Catalogue.WaitFor(() => viewer.GetAllFiles().Count == expectedFiles && Modal.Field<BitmapButton>(wizard, "btnImport").Enabled);
                    action(wizard, viewer);
                });
                w.Click("btnImport");
            }
            finally
            {
                // The import drive list is shared, so it is cleared after every run. That is why a
                // second RunWizard in one test must call Camera again.
                Common.GetImportDrives().Clear();
            }
        }

        private static string DatedFolder()
        {
            // Single throws unless exactly one folder besides library exists, so each test expects
            // exactly one import batch.
            return Directory.GetDirectories(Folder.GetAllUserFolder()).Single(d => Path.GetFileName(d) != "library");
        }

        [Fact]
        public void CameraVideosAreListedAndTheNewOnesCopiedIntoADatedFolder()
        {
            using (MainWindow w = new MainWindow("known.avi"))
            {
                Camera(w);
                string media = Media(w, "100MEDIA");
                // A.AVI is a copy of a library video. With HideVideoAlreadyImported on, it is left
                // out, so only B.AVI is listed and copied.
                File.Copy(Path.Combine(w.Catalogue.Root, "library", "known.avi"), Path.Combine(media, "A.AVI"));
                Avi.Write(Path.Combine(media, "B.AVI"), 13);
                string[] listed = null;
                PCCfgObject.HideVideoAlreadyImported = true;
                RunWizard(w, 1, (wizard, viewer) =>
                {
                    listed = viewer.GetAllFiles().GetFileNames();
                    Modal.Field<BitmapButton>(wizard, "btnImport").PerformClick();
                });
                Assert.Equal(new[] { "B.AVI" }, listed);
                Assert.Equal(new[] { "B.AVI" }, Directory.GetFiles(DatedFolder()).Select(Path.GetFileName));
                // The gallery now holds known.avi plus B.AVI. B.AVI stays on the camera because
                // erasing is off.
                Assert.Equal(2, w.Viewer.GetAllFiles().Count);
                Assert.True(File.Exists(Path.Combine(media, "B.AVI")));

                // With hiding off, all three camera videos (A, B and C) are listed; this pass
                // closes without importing.
                PCCfgObject.HideVideoAlreadyImported = false;
                Camera(w);
                Avi.Write(Path.Combine(media, "C.AVI"), 14);
                RunWizard(w, 3, (wizard, viewer) => Modal.Field<BitmapButton>(wizard, "btnClose").PerformClick());
            }
        }

        [Fact]
        public void EraseAfterImportRemovesTheVideosFromTheCamera()
        {
            using (MainWindow w = new MainWindow())
            {
                Camera(w);
                string media = Media(w, "100MEDIA");
                Avi.Write(Path.Combine(media, "B.AVI"), 13);
                // With erasing on, the import moves the video: it appears in the dated folder and
                // is gone from the camera.
                PCCfgObject.EraseCameraVideosAfterImport = true;
                RunWizard(w, 1, (wizard, viewer) => Modal.Field<BitmapButton>(wizard, "btnImport").PerformClick());
                Assert.True(File.Exists(Path.Combine(DatedFolder(), "B.AVI")));
                Assert.False(File.Exists(Path.Combine(media, "B.AVI")));
            }
        }

        [Fact]
        public void VideosInTwoCameraFoldersAreBothCopied()
        {
            using (MainWindow w = new MainWindow())
            {
                Camera(w);
                Avi.Write(Path.Combine(Media(w, "100MEDIA"), "B.AVI"), 13);
                Avi.Write(Path.Combine(Media(w, "101MEDIA"), "C.AVI"), 14);
                RunWizard(w, 2, (wizard, viewer) => Modal.Field<BitmapButton>(wizard, "btnImport").PerformClick());
                // Files from 100MEDIA and 101MEDIA land in one dated folder. Sorting removes any
                // dependence on the order GetFiles returns.
                Assert.Equal(new[] { "B.AVI", "C.AVI" }, Directory.GetFiles(DatedFolder()).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(2, w.Viewer.GetAllFiles().Count);
            }
        }

        [Fact]
        public void WithoutTheCameraTheWizardSaysNotConnectedAndCancelStopsACopy()
        {
            using (MainWindow w = new MainWindow())
            {
                bool notConnected = false;
                // No camera drive is registered yet, so the wizard expects zero files and shows
                // its not-connected panel.
                RunWizard(w, 0, (wizard, viewer) =>
                {
                    notConnected = Modal.Field<DeviceNotConnected>(wizard, "deviceNotConnected").Visible;
                    Modal.Field<BitmapButton>(wizard, "btnClose").PerformClick();
                });
                Assert.True(notConnected);

                Camera(w);
                string video = Avi.Write(Path.Combine(Media(w, "100MEDIA"), "B.AVI"), 13);
                // Appending 8 << 20 bytes (8 MiB) makes the copy long enough to be cut off
                // partway.
                using (FileStream grow = new FileStream(video, FileMode.Append))
                    grow.Write(new byte[8 << 20], 0, 8 << 20);
                RunWizard(w, 1, (wizard, viewer) =>
                {
                    Modal.Field<BitmapButton>(wizard, "btnImport").PerformClick();
                    // Closing only after a file has appeared under the all-user folder makes the
                    // cancel land during the copy.
                    Catalogue.WaitFor(() => Directory.GetDirectories(Folder.GetAllUserFolder()).Any(d => Directory.GetFiles(d).Length > 0));
                    Modal.Field<BitmapButton>(wizard, "btnClose").PerformClick();
                });
                // The pause lets the copy stop. The copied file must then be shorter than the
                // source, and nothing may be added to the gallery.
                System.Threading.Thread.Sleep(500);
                Assert.True(new FileInfo(Directory.GetFiles(DatedFolder()).Single()).Length < new FileInfo(video).Length);
                Assert.Equal(0, w.Viewer.GetAllFiles().Count);
            }
        }

        [Fact]
        public void FolderModeFromParentalControlsImportsPickedVideos()
        {
            using (MainWindow w = new MainWindow())
            using (ParentControlN panel = new ParentControlN())
            {
                string folder = w.Catalogue.Make("elsewhere");
                string a = Avi.Write(Path.Combine(folder, "a.avi"), 13);
                string b = Avi.Write(Path.Combine(folder, "b.avi"), 14);
                panel.Show();
                Modal.Answer<Form>(picker =>
                {
                    // The picker's empty combo box takes both paths, each quoted and separated by
                    // a space, which is how the Windows open dialog accepts several files.
                    picker.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = "\"" + a + "\" \"" + b + "\"";
                    picker.Controls.OfType<Button>().First(c => c.Text == "Open").PerformClick();
                    // The wizard answer is registered inside the picker answer because the wizard
                    // opens only after Open is clicked.
                    Modal.Answer<ImportWizard>(wizard =>
                    {
                        PhotoViewer viewer = Modal.Field<PhotoViewer>(wizard, "m_PhotoViewer");
                        Catalogue.WaitFor(() => viewer.GetAllFiles().Count == 2 && Modal.Field<BitmapButton>(wizard, "btnImport").Enabled);
                        Modal.Field<BitmapButton>(wizard, "btnImport").PerformClick();
                    });
                });
                Modal.Field<BitmapButton>(panel, "btnImport").PerformClick();
                Assert.Equal(new[] { "a.avi", "b.avi" }, Directory.GetFiles(DatedFolder()).Select(Path.GetFileName).OrderBy(n => n));
            }
        }
    }
}
