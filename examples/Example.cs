// Example: a form with the Controls library's parts and, given a folder, a PhotoViewer over a
// catalogue of that folder's AVI videos.
//   mono Example.exe [FOLDER]
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils;

static class Example
{
    [STAThread]
    static void Main(string[] args)
    {
        Form form = new Form { Text = "Controls example", ClientSize = new Size(800, 600) };
        GroupButton group = new GroupButton();
        for (int i = 0; i < 3; i++)
        {
            BitmapButton button = new BitmapButton { Text = "Button " + (i + 1), Location = new Point(10 + 110 * i, 10), Size = new Size(100, 40), ButtonBorder = true, BorderColor = Color.SteelBlue };
            group.AddButton(button);
            form.Controls.Add(button);
        }
        BorderPanel panel = new BorderPanel { BorderColor = Color.Red, Location = new Point(350, 10), Size = new Size(100, 40) };
        ColorSlider slider = new ColorSlider { Location = new Point(470, 15), Size = new Size(200, 30), Maximum = 100, BarOuterColor = Color.SteelBlue };
        Button ask = new Button { Text = "Ask", Location = new Point(690, 10), Size = new Size(90, 40) };
        // MessageBoxEx.Show returns a DialogResult, so the button's caption becomes the name of
        // the answer, such as Yes or No.
        ask.Click += delegate { ask.Text = MessageBoxEx.Show(MessageBoxEx.MessageIcon.Question, "Yes or no?").ToString(); };
        form.Controls.AddRange(new Control[] { panel, slider, ask });

        if (args.Length > 0)
        {
            string folder = Path.GetFullPath(args[0]);
            string catalogue = Path.Combine(Path.GetTempPath(), "example-catalogue.xml");
            // The catalogue in the temp folder is initialised before it is connected, the same
            // order the tests' Catalogue uses.
            Database.InitMDB(catalogue);
            Database.ConnectMDB(catalogue);
            PhotoViewer viewer = new PhotoViewer { Location = new Point(10, 70), Size = new Size(780, 520), ShowExtendDir = false, ShowFavoriteIcon = true };
            form.Controls.Add(viewer);
            foreach (string video in Directory.GetFiles(folder))
            {
                // Ignores case, so A.AVI counts as well as a.avi.
                if (Path.GetExtension(video).Equals(".avi", StringComparison.OrdinalIgnoreCase))
                    PhotoImporter.ImportFileData(PhotoImporter.ImportDirectoryData(folder, false), Path.GetFileName(video), Checksum.GetChecksum(video), ZenneVio.RenmeVex.Utils.Common.MediaType.Video, true);
            }
            // BindData comes before ShowAll, as in the viewer tests.
            viewer.BindData();
            viewer.ShowAll();
        }
        // Blocks until the form is closed.
        Application.Run(form);
    }
}
