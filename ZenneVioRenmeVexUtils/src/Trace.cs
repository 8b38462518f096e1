using System;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// The programs' log: one line per entry on the standard error stream.
    /// </summary>
    public static class Trace
    {
        public static void Information(string format, params object[] args)
        {
            Write("INFO", args.Length == 0 ? format : string.Format(format, args));
        }

        public static void Warning(string format, params object[] args)
        {
            Write("WARN", args.Length == 0 ? format : string.Format(format, args));
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Error(string message, Exception ex)
        {
            Write("ERROR", message + " " + ex);
        }

        internal static void Write(string level, string message)
        {
            Console.Error.WriteLine("{0:u} {1} {2}", DateTime.Now, level, message);
        }
    }

    /// <summary>
    /// The log of the middleware, updater and uninstall link.
    /// </summary>
    public static class TraceMiddleware
    {
        public static void Information(string message)
        {
            Trace.Write("INFO", message);
        }

        public static void Error(string message)
        {
            Trace.Write("ERROR", message);
        }

        public static void Error(string message, Exception ex)
        {
            Trace.Write("ERROR", message + " " + ex);
        }
    }
}
