/*
 * Tests of the video catalogue and its viewer. Catalogue extends TestFolders with a freshly
 * created and connected database, and its Library helper writes AVI files and records them as an
 * import would. Each test drives PhotoImporter, PhotoImporterOutward, Common.CopyVideo or
 * PhotoViewer, then checks the files on disk and the catalogue, sometimes re-read from the
 * database file through Saved. Imports finish asynchronously, so tests start them against a shown
 * owner form and wait in WaitFor, which pumps messages until a completion flag is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.DAL;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils;
using ZenneVio.RenmeVex.Utils.Common;

namespace ZenneVio.Tests
{
    /// <summary>
    /// Test folders with a fresh catalogue connected, as MainForm connects it.
    /// </summary>
    public class Catalogue : TestFolders
    {
        /// <summary>
        /// This field is static and is incremented for each Library video, starting at 20. Every
        /// written video therefore gets a different length argument, and the count is shared by all
        /// Catalogue instances in the run.
        /// </summary>
        private static int videoLength = 20;

        public Catalogue()
        {
            Database.InitMDB(Folder.GetDatabasePath());
            Database.ConnectMDB(Folder.GetDatabasePath());
            // SysParas.CancelImportedManual is static, so it is set back to false for each new
            // catalogue.
            SysParas.CancelImportedManual = false;
        }

        /// <summary>
        /// A library folder whose videos are catalogued, as an import leaves them.
        /// </summary>
        public string Library(string name, params string[] videos)
        {
            string dir = Make(name);
            foreach (string video in videos)
            {
                string path = Avi.Write(Path.Combine(dir, video), videoLength++);
                // ImportDirectoryData supplies the folder row, and ImportFileData records the file
                // under its checksum as a video. The test stops here if that call returns false.
                Assert.True(PhotoImporter.ImportFileData(PhotoImporter.ImportDirectoryData(dir, false), video, Checksum.GetChecksum(path), MediaType.Video, true));
            }
            return dir;
        }

        public static void WaitFor(Func<bool> done)
        {
            // Polls up to 1000 times at 10 ms intervals, about ten seconds in all. It pumps
            // messages on each pass so that idle handlers, modal dialogs and events raised on this
            // thread can run. The final assertion turns a timeout into a failure.
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }
    }

    public class ImageLibTests
    {
        /// <summary>
        /// The file rows as the catalogue file holds them.
        /// </summary>
        private static IEnumerable<ThumbDataSet.File_TableRow> Saved()
        {
            ThumbDataSet saved = new ThumbDataSet();
            // Reads the file into a new data set, ignoring its schema, so that assertions see what
            // reached disk and not the in-memory catalogue.
            saved.ReadXml(Folder.GetDatabasePath(), System.Data.XmlReadMode.IgnoreSchema);
            return saved.File_Table.Rows.Cast<ThumbDataSet.File_TableRow>();
        }

        [Fact]
        public void CatalogueKeepsDirectoriesFilesAndFavourites()
        {
            using (Catalogue c = new Catalogue())
            {
                Assert.Equal(0, Database.DataSource.Count);
                ThumbDataSet.Directory_TableRow dir = Database.DataSource.NewDirectory("Videos", c.Root, false);
                // Two files are added. The second is then deleted through its row, so only index 0
                // is left and Files(1) returns null.
                ThumbDataSet.File_TableRow file = dir.NewFile("abc", "a.avi", false, true, (byte)MediaType.Video, DateTime.Now, DateTime.Now, 42, new Bitmap(10, 8));
                dir.NewFile("def", "b.avi", false, false, (byte)MediaType.Video, DateTime.Now, DateTime.Now, 7, new Bitmap(10, 8));
                file.FavoriteFlag = true;
                file.Save();
                dir.FindFileByName("b.avi").Delete();
                Assert.Null(dir.Files(1));

                // Reconnecting reloads the catalogue from the file. The checks below therefore
                // show that the favourite flag, the size of 42 and the 10x8 thumbnail were saved,
                // and that the deleted row was not.
                Database.ConnectMDB(Folder.GetDatabasePath());
                ThumbDataSet.Directory_TableRow again = Database.DataSource.FindDirectory(c.Root);
                Assert.Equal(1, again.Count);
                Assert.True(again.FindFile("abc").FavoriteFlag);
                Assert.Equal(42, again.Files(0).FileSize);
                Assert.Equal(new Size(10, 8), again.Files(0).GetThumbnail().Size);
                Assert.Null(again.FindFile("def"));
            }
        }

        [Fact]
        public void ImportExtendCataloguesASourceAndMarksWhatTheLibraryHolds()
        {
            using (Catalogue c = new Catalogue())
            using (Form owner = new Form())
            {
                string library = c.Library("library", "known.avi");
                string camera = c.Make("camera");
                // A.AVI is a byte copy of a catalogued library video, so it should come out
                // flagged as imported. B.AVI is new, and C.AVI is written with the XVID codec
                // argument.
                File.Copy(Path.Combine(library, "known.avi"), Path.Combine(camera, "A.AVI"));
                Avi.Write(Path.Combine(camera, "B.AVI"), 12);
                Avi.Write(Path.Combine(camera, "C.AVI"), 10, 4, "XVID");
                owner.Show();

                PhotoImporter importer = new PhotoImporter();
                importer.BindData();
                ImportStatus? status = null;
                importer.ImportExtendCompleted += (s, e) => status = e.ImportStatus;
                // Returns before the work is done. The ImportExtendCompleted handler stores the
                // status that WaitFor polls for.
                importer.ImportExtend(owner, camera, library, new[] { "A.AVI", "B.AVI", "C.AVI" }, true);
                Catalogue.WaitFor(() => status != null);

                Assert.Equal(ImportStatus.Completed, status);
                ThumbDataSet.Directory_TableRow dir = Database.DataSource.FindDirectory(camera);
                // The scanned camera folder becomes an extend directory that holds all three
                // files. The import flags mark only the file the library already has.
                Assert.True(dir.IsExtendDir);
                Assert.Equal(3, dir.Count);
                Assert.True(dir.FindFileByName("A.AVI").ImportFlag);
                ThumbDataSet.File_TableRow b = dir.FindFileByName("B.AVI");
                Assert.False(b.ImportFlag);
                // Thumb0UID holds the file's checksum, and FileSize holds its byte length.
                Assert.Equal(Checksum.GetChecksum(Path.Combine(camera, "B.AVI")), b.Thumb0UID);
                Assert.Equal((int)new FileInfo(Path.Combine(camera, "B.AVI")).Length, b.FileSize);
                Assert.Equal((byte)MediaType.Video, b.MediaType);
                // A decoded frame differs from the blank fallback drawn for the other codec.
                Bitmap frame = (Bitmap)b.GetThumbnail();
                Bitmap unknown = (Bitmap)dir.FindFileByName("C.AVI").GetThumbnail();
                Assert.Equal(new Size(140, 140), frame.Size);
                Assert.NotEqual(frame.GetPixel(70, 70), unknown.GetPixel(70, 70));
            }
        }

        [Fact]
        public void ImportCopiesUnderFreeNamesMarksSourceAndDeletesOriginals()
        {
            using (Catalogue c = new Catalogue())
            using (Form owner = new Form())
            {
                // The library holds one catalogued A.AVI and the camera holds a different A.AVI of
                // length 11, so a name clash is certain.
                string library = c.Library("library", "A.AVI");
                string camera = c.Make("camera");
                Avi.Write(Path.Combine(camera, "A.AVI"), 11);
                owner.Show();
                PhotoImporter scan = new PhotoImporter();
                scan.BindData();
                bool scanned = false;
                scan.ImportExtendCompleted += (s, e) => scanned = true;
                // Catalogues the camera folder first, so the later assertion can find its row and
                // the import flag set on it.
                scan.ImportExtend(owner, camera, library, new[] { "A.AVI" }, true);
                Catalogue.WaitFor(() => scanned);

                PhotoImporterOutward importer = new PhotoImporterOutward();
                importer.BindData();
                ImportStatus? status = null;
                importer.ImportCompleted += (s, e) => status = e.ImportStatus;
                importer.Import(owner, camera, library, new[] { "A.AVI" }, new[] { "" }, true);
                Catalogue.WaitFor(() => status != null);

                // The expected outcome is a second file in the library, its row under a name other
                // than A.AVI, the camera row flagged as imported, and the camera original gone.
                Assert.Equal(ImportStatus.Completed, status);
                Assert.Equal(2, Directory.GetFiles(library).Length);
                ThumbDataSet.Directory_TableRow lib = Database.DataSource.FindDirectory(library);
                Assert.Equal(2, lib.Count);
                Assert.NotEqual("A.AVI", lib.Files(1).FileName);
                Assert.True(Database.DataSource.FindDirectory(camera).Files(0).ImportFlag);
                Assert.False(File.Exists(Path.Combine(camera, "A.AVI")));

                // Importers that are done and taken off their window, as the wizard does, no
                // longer follow the copies.
                owner.Controls.Remove(scan);
                owner.Controls.Remove(importer);
                // CopyVideoException is a non-public static delegate on Common, read by
                // reflection. Neither it nor the public VideoHandle may keep a handler whose
                // target is either removed importer, and a null delegate counts as empty.
                Delegate failed = (Delegate)typeof(Common).GetField("CopyVideoException", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                foreach (Delegate handler in new Delegate[] { Common.VideoHandle, failed })
                    Assert.DoesNotContain(handler == null ? new Delegate[0] : handler.GetInvocationList(), d => d.Target == scan || d.Target == importer);

                // An error that ends the import thread is reported as an interrupted transfer.
                Avi.Write(Path.Combine(camera, "B.AVI"), 12);
                // These two files were written after the scan, and the import passes false as its
                // last argument. WaitFor passes only once TransferVideoExceptionHandle fires.
                Avi.Write(Path.Combine(camera, "C.AVI"), 13);
                PhotoImporterOutward broken = new PhotoImporterOutward();
                broken.BindData();
                bool interrupted = false;
                broken.TransferVideoExceptionHandle += (s, e) => interrupted = true;
                broken.Import(owner, camera, library, new[] { "B.AVI", "C.AVI" }, new[] { "" }, false);
                Catalogue.WaitFor(() => interrupted);
            }
        }

        [Fact]
        public void CopyTargetsFolderNamesAndFreeNames()
        {
            using (Catalogue c = new Catalogue())
            {
                string library = c.Library("library", "a.avi");
                string source = Avi.Write(Path.Combine(c.Make("camera"), "b.avi"), 12);
                string target = Path.Combine(library, "a.avi");
                // Keeps the target's bytes. With its last argument false, CopyVideo onto the
                // existing file returns false and leaves it unchanged. With true, it returns true
                // and the target equals the source.
                byte[] kept = File.ReadAllBytes(target);
                Assert.False(Common.CopyVideo(source, target, 1, 1, false));
                Assert.Equal(kept, File.ReadAllBytes(target));
                Assert.True(Common.CopyVideo(source, target, 1, 1, true));
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(target));

                // A folder path ending in a separator is catalogued under its last name.
                string sub = c.Make("videos/day") + Path.DirectorySeparatorChar;
                Assert.Equal("day", PhotoImporter.ImportDirectoryData(sub, false).DirectoryName);
                Assert.Equal("night", PhotoImporterOutward.ImportDirectoryData(c.Make("videos/night") + Path.DirectorySeparatorChar, false).DirectoryName);

                // A name the catalogue holds gets a free one, whatever the checksum.
                ThumbDataSet.Directory_TableRow dir = Database.DataSource.FindDirectory(library);
                // The library already holds a.avi, and even when that row's own checksum is
                // passed, the name comes back as a_1.avi.
                Assert.Equal("a_1.avi", PhotoImporterOutward.GetNotExistFileName(dir, "a.avi", dir.Files(0).Thumb0UID));
            }
        }

        [Fact]
        public void PhotoViewerShowsFiltersFavouritesAndDeletes()
        {
            using (Catalogue c = new Catalogue())
            using (Form form = new Form { Size = new Size(800, 600) })
            {
                c.Library("one", "a.avi", "b.avi");
                c.Library("two", "c.avi");
                // ShowFavoriteIcon is on, so each tile has the favourite icon rectangle that is
                // clicked below.
                PhotoViewer viewer = new PhotoViewer { Dock = DockStyle.Fill, ShowExtendDir = false, ShowFavoriteIcon = true };
                form.Controls.Add(viewer);
                form.Show();
                viewer.BindData();
                viewer.ShowAll();
                // Lets the viewer build its boxes before they are counted: one DirectoryBox per
                // library, and three files across the two.
                Application.DoEvents();
                Assert.Equal(2, viewer.Controls.OfType<DirectoryBox>().Count());
                Assert.Equal(3, viewer.GetAllFiles().Count);
                viewer.ShowOnlyVideo();
                Assert.Equal(3, viewer.GetAllFiles().Count);
                viewer.ShowNotImported(true);
                Assert.Equal(0, viewer.GetAllFiles().Count);
                viewer.ShowNotImported(false);

                PhotoUnitBox tile = viewer.Controls.OfType<DirectoryBox>().SelectMany(b => b.Controls.OfType<PhotoUnitBox>()).First(t => t.FileName == "c.avi");
                // The icon's rectangle is private, so it is read by reflection. A mouse-down one
                // pixel inside it, followed by a click, must set the favourite flag in the saved
                // file.
                Rectangle star = Modal.Field<Rectangle>(tile, "m_FavoriteIconRect");
                Modal.Call(tile, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, star.X + 1, star.Y + 1, 0));
                Modal.Call(tile, "OnClick", EventArgs.Empty);
                Assert.True(Saved().Single(r => r.FileName == "c.avi").FavoriteFlag);

                viewer.ShowOnlyFavorite();
                Assert.Equal(new[] { "c.avi" }, viewer.GetAllFiles().GetFileNames());

                viewer.ShowAll();
                // Whichever file comes first is deleted, and both the viewer and the saved
                // catalogue drop from three files to two.
                viewer.SelectFirstFile();
                string selected = viewer.GetSelectedFiles()[0].FileName;
                viewer.DeleteSelectedFiles();
                Assert.Equal(2, viewer.GetAllFiles().Count);
                Assert.DoesNotContain(selected, viewer.GetAllFiles().GetFileNames());
                Assert.Equal(2, Saved().Count());
            }
        }

        [Fact]
        public void ViewerDropsRowsOfMissingFilesAndLetsGoWhenDisposed()
        {
            using (Catalogue c = new Catalogue())
            {
                string library = c.Library("library", "a.avi", "b.avi", "c.avi");
                // a.avi is removed from disk but keeps its catalogue row. Showing the viewer must
                // drop that row, which leaves b.avi and c.avi and a directory count of 2.
                File.Delete(Path.Combine(library, "a.avi"));
                ThumbDataSet.Directory_TableRow dir = Database.DataSource.FindDirectory(library);
                Form form = new Form { Size = new Size(800, 600) };
                PhotoViewer viewer = new PhotoViewer { Dock = DockStyle.Fill, ShowExtendDir = false };
                form.Controls.Add(viewer);
                form.Show();
                viewer.BindData();
                viewer.ShowAll();
                Application.DoEvents();
                Assert.Equal(new[] { "b.avi", "c.avi" }, viewer.GetAllFiles().GetFileNames().OrderBy(n => n));
                Assert.Equal(2, dir.Count);

                // A tile disposed through its own type lets go of its drag cursor.
                PhotoUnitBox tile = viewer.Controls.OfType<DirectoryBox>().Single().Controls.OfType<PhotoUnitBox>().First();
                Assert.NotNull(tile.ThumbCursor);
                tile.Dispose();
                Assert.Null(Modal.Field<Cursor>(tile, "m_ThumbCursor"));
                Assert.True(tile.IsDisposed);

                // Closing the window disposes the boxes, which stop listening to the catalogue.
                form.Dispose();
                // FileAdded is a non-public field of the directory row. After the form is
                // disposed, it may not keep any handler whose target is a DirectoryBox, and null
                // counts as empty.
                Delegate added = Modal.Field<Delegate>(dir, "FileAdded");
                Assert.DoesNotContain(added == null ? new Delegate[0] : added.GetInvocationList(), d => d.Target is DirectoryBox);

                // A viewer disposed through its own type is disposed.
                PhotoViewer other = new PhotoViewer();
                other.BindData();
                other.Dispose();
                Assert.True(other.IsDisposed);
            }
        }
    }
}
