/*
 * Provides fixed-size message panels. ImportMessage fills a light-blue 588×54 control with one
 * centred label, and each subclass only chooses which localized string from Strings that label
 * shows.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenneVio.RenmeVex.UI.Resources;

namespace ZenneVio.RenmeVex.UI
{
    /// <summary>
    /// A line of text the import wizard lays over its view.
    /// </summary>
    public class ImportMessage : UserControl
    {
        public ImportMessage(string text)
        {
            // The size is fixed here, and the label below docks to fill the control, so its text
            // stays centred both ways within these bounds.
            Size = new Size(588, 54);
            BackColor = Color.FromArgb(228, 249, 255);
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = text });
        }
    }

    public class DeviceNotConnected : ImportMessage
    {
        public DeviceNotConnected() : base(Strings.DeviceNotConnected)
        {
        }
    }

    public class NoVideoCamera : ImportMessage
    {
        public NoVideoCamera() : base(Strings.NoVideoCamera)
        {
        }
    }

    public class NoNewVideos : ImportMessage
    {
        public NoNewVideos() : base(Strings.NoNewVideos)
        {
        }
    }
}
