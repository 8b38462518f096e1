// Stand-in for the maker's update server, which can't be had here: a small HttpListener program.
//   GET /update?type=FIRMWARE|SOFTWARE&version=V  answers <Update NewVersion="…" URL="…/files/…" Checksum="…"/>
//       for the newest package newer than V (firmware/<4-char version>.zip, software/<version>.exe
//       in the packages folder), else <Update />.
//   GET /files/<path>  serves that file of the packages folder.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class Server
    {
        private readonly string _packages;
        private readonly string _prefix;
        private readonly HttpListener _listener = new HttpListener();

        public Server(string packagesFolder, int port)
        {
            _packages = Path.GetFullPath(packagesFolder);
            _prefix = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(_prefix);
        }

        public static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? args[0] : "packages", args.Length > 1 ? int.Parse(args[1]) : 8089);
            server.Start();
            Console.WriteLine("Update server on " + server._prefix + " serving " + server._packages);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(Listen) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == "/update")
            {
                bool firmware = context.Request.QueryString["type"] == "FIRMWARE";
                string reply = Newest(firmware ? "firmware" : "software", firmware ? ".zip" : ".exe", context.Request.QueryString["version"] ?? "");
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else if (path.StartsWith("/files/"))
            {
                string file = Path.GetFullPath(Path.Combine(_packages, Uri.UnescapeDataString(path.Substring(7))));
                if (!file.StartsWith(_packages) || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                byte[] body = File.ReadAllBytes(file);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        private string Newest(string folder, string extension, string version)
        {
            string newest = null;
            string dir = Path.Combine(_packages, folder);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*" + extension))
                {
                    string candidate = Path.GetFileNameWithoutExtension(file);
                    if (Compare(candidate, version) > 0 && (newest == null || Compare(candidate, newest) > 0))
                        newest = candidate;
                }
            }
            if (newest == null)
                return "<Update />";
            string name = newest + extension;
            return string.Format("<Update NewVersion=\"{0}\" URL=\"{1}files/{2}/{3}\" Checksum=\"{4}\" />",
                newest, _prefix, folder, Uri.EscapeDataString(name), Md5(Path.Combine(dir, name)));
        }

        private static int Compare(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb))
                return va.CompareTo(vb);
            return string.CompareOrdinal(a, b);
        }

        private static string Md5(string file)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();
        }
    }
}
