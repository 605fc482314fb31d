// Replacement for the maker's utility library (qs.file.Log), written from the program's calls:
// a log folder with one file a day.
using System;
using System.IO;

namespace qs.file
{
    public enum LogFileType { TimesOfDay }

    public class Log
    {
        private static string folder = "log";
        private static readonly object gate = new object();

        public static void 日志初始化(string path, LogFileType type)
        {
            folder = path;
            Directory.CreateDirectory(folder);
        }

        public static void write(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            lock (gate)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"), text);
            }
        }
    }
}
