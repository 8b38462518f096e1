using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// Reads and writes Setting.xml: one element per key under the root.
    /// </summary>
    public static class ParentControlCfg
    {
        private static readonly object _sync = new object();

        /// <summary>
        /// The settings file; the default one ships beside the program.
        /// </summary>
        public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData", "Setting.xml");

        /// <summary>
        /// The value of the key, or "" when the file or the key is missing.
        /// </summary>
        public static string GetCfgValue(string key)
        {
            lock (_sync)
            {
                if (!File.Exists(FilePath))
                    return "";
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                XmlNode node = doc.DocumentElement.SelectSingleNode(key);
                return node == null ? "" : node.InnerText;
            }
        }

        public static void SetCfgValue(string key, string value)
        {
            lock (_sync)
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(FilePath))
                    doc.Load(FilePath);
                else
                    doc.AppendChild(doc.CreateElement("Setting"));
                XmlNode node = doc.DocumentElement.SelectSingleNode(key);
                if (node == null)
                    node = doc.DocumentElement.AppendChild(doc.CreateElement(key));
                node.InnerText = value;
                doc.Save(FilePath);
            }
        }

        /// <summary>
        /// MD5 of the text's UTF-8 bytes, as lower-case hex.
        /// </summary>
        public static string MD5Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
