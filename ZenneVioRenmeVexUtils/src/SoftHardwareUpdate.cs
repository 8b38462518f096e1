using System;
using System.Net;

namespace ZenneVio.RenmeVex.Utils
{
    public enum UpdateType
    {
        FIRMWARE,
        SOFTWARE
    }

    /// <summary>
    /// Asks the update server (Setting.xml key UpdateServer) for a newer firmware or software.
    /// </summary>
    public class SoftHardwareUpdate
    {
        /// <summary>
        /// The outcome of an update: NewerFirmAvailable when new firmware was written to the camera.
        /// </summary>
        public enum UpdateCode
        {
            None,
            NewerFirmAvailable,
            UpdateFirmFail
        }

        /// <summary>
        /// The server's reply, an &lt;Update&gt; element that carries NewVersion, URL and Checksum when
        /// there is something newer. netOk is false when the server can't be reached.
        /// </summary>
        public string GetLatestVersionInfo(string version, UpdateType type, out bool netOk)
        {
            string server = ParentControlCfg.GetCfgValue("UpdateServer").TrimEnd('/');
            string url = server + "/update?type=" + type + "&version=" + Uri.EscapeDataString(version);
            try
            {
                using (WebClient client = new WebClient())
                {
                    string reply = client.DownloadString(url);
                    netOk = true;
                    return reply;
                }
            }
            catch (Exception ex)
            {
                Trace.Error("GetLatestVersionInfo " + url, ex);
                netOk = false;
                return "";
            }
        }
    }
}
