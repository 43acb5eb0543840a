/*
 * Appends one timestamped, pipe-separated line per call to a per-day text file under the
 * application's Logs folder, named from the log name and the local date.
 */
using System;
using System.IO;

namespace FT
{
    public static class LogWriter
    {
        private static readonly object sync = new object();

        public static void WriteLog(string source, string method, string message, string logName)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            // The lock serializes appends from concurrent requests within this process.
            lock (sync)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, logName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + source + " | " + method + " | " + message + Environment.NewLine);
            }
        }
    }
}
