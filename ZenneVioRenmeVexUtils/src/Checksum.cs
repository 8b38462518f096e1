/*
 * Three independent static helpers that share no state: an MD5 file hash, a zip extractor, and a
 * sysfs lookup for an attached USB device.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZenneVio.RenmeVex.Utils
{
    public static class Checksum
    {
        /// <summary>
        /// MD5 of the file as lower-case hex, or "" when it can't be read.
        /// </summary>
        public static string GetChecksum(string filePath)
        {
            // Any exception, such as a missing or locked file, is traced and turned into "", so
            // callers must treat "" as failure rather than as a hash.
            try
            {
                using (MD5 md5 = MD5.Create())
                using (FileStream fs = File.OpenRead(filePath))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in md5.ComputeHash(fs))
                        sb.Append(b.ToString("x2"));
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.Error("GetChecksum " + filePath, ex);
                return "";
            }
        }
    }

    public static class UnZipClass
    {
        /// <summary>
        /// Unpacks every file of the zip into the folder, keeping the zip's folders.
        /// </summary>
        public static bool UnZip(string zipFile, string folder)
        {
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(zipFile))
            {
                foreach (System.IO.Compression.ZipArchiveEntry entry in zip.Entries)
                {
                    // An entry whose Name is empty is a folder entry; folders come from the files'
                    // paths below instead.
                    if (entry.Name == "")
                        continue;
                    string path = Path.Combine(folder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // Existing files are overwritten, and any failure propagates, so true is
                    // returned only after every file has been extracted.
                    System.IO.Compression.ZipFileExtensions.ExtractToFile(entry, path, true);
                }
            }
            return true;
        }
    }

    public static class Win32Usb
    {
        /// <summary>
        /// Whether a USB device with this vendor and product id is attached (from sysfs).
        /// </summary>
        public static bool FindUsbByVidPid(string vid, string pid)
        {
            const string devices = "/sys/bus/usb/devices";
            // Where sysfs is absent, the result is simply false.
            if (!Directory.Exists(devices))
                return false;
            foreach (string device in Directory.GetDirectories(devices))
            {
                string vendorFile = Path.Combine(device, "idVendor");
                string productFile = Path.Combine(device, "idProduct");
                // Each sysfs id file holds a hex id with a trailing newline, so it is trimmed and
                // compared without case: "ABCD" matches "abcd".
                if (File.Exists(vendorFile) && File.Exists(productFile)
                    && string.Equals(File.ReadAllText(vendorFile).Trim(), vid, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(File.ReadAllText(productFile).Trim(), pid, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
