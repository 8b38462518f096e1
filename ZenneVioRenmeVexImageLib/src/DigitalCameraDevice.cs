using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.ImageLib
{
    public class DriveDetectorEventArgs : EventArgs
    {
        public DriveDetectorEventArgs(string drive)
        {
            Drive = drive;
        }

        /// <summary>
        /// The drive's root, ending in a separator.
        /// </summary>
        public string Drive { get; private set; }
    }

    public class CameraDetectorEventArgs : EventArgs
    {
        public string DeviceID { get; set; }
    }

    /// <summary>
    /// Watches the drives by polling them once a second on the UI thread. Every drive that
    /// arrives is handed to Common.DevicePlugin, every one that leaves to Common.DeviceRemove;
    /// DevicePlugin and DeviceRemove are raised only for a drive Common.GetImportDrives() holds
    /// (the camera).
    /// </summary>
    public class DigitalCameraDevice
    {
        public delegate void DeviceEventHandler(object sender, DriveDetectorEventArgs e);

        public event DeviceEventHandler DevicePlugin;
        public event DeviceEventHandler DeviceRemove;

        private readonly Timer _timer = new Timer();
        private List<string> _drives = new List<string>();
        private readonly List<string> _cameras = new List<string>();

        public DigitalCameraDevice()
        {
            ReloadDevice();
            _timer.Interval = 1000;
            _timer.Tick += delegate { ReloadDevice(); };
            _timer.Start();
        }

        /// <summary>
        /// Scans the drives now.
        /// </summary>
        public void ReloadDevice()
        {
            List<string> drives = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (drive.IsReady && (drive.DriveType == DriveType.Removable || drive.DriveType == DriveType.Fixed))
                        drives.Add(drive.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                }
                catch (IOException)
                {
                }
            }

            foreach (string drive in drives)
            {
                if (_drives.Contains(drive))
                    continue;
                Common.DevicePlugin(drive);
                if (Common.GetImportDrives().Contains(drive))
                {
                    _cameras.Add(drive);
                    if (DevicePlugin != null)
                        DevicePlugin(this, new DriveDetectorEventArgs(drive));
                }
            }
            foreach (string drive in _drives)
            {
                if (drives.Contains(drive))
                    continue;
                Common.DeviceRemove(drive);
                if (_cameras.Remove(drive) && DeviceRemove != null)
                    DeviceRemove(this, new DriveDetectorEventArgs(drive));
            }
            _drives = drives;
        }
    }
}
