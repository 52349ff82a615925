// Stand-in for the Tizen platform: the log writes "I/tag: message" lines on standard error, and the
// device is the text file that TIZEN_DEVICE names (key=value system information and app= lines).
namespace Tizen
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using Tizen.Applications;

    public static class Log
    {
        /// <summary>
        /// These write to standard error here; Tizen's Log writes to dlog.
        /// </summary>
        public static void Info(string tag, string message)
        {
            Console.Error.WriteLine("I/" + tag + ": " + message);
        }

        public static void Debug(string tag, string message)
        {
            Console.Error.WriteLine("D/" + tag + ": " + message);
        }

        public static void Error(string tag, string message)
        {
            Console.Error.WriteLine("E/" + tag + ": " + message);
        }
    }

    internal static class Device
    {
        internal static readonly Dictionary<string, string> Information = new Dictionary<string, string>();
        internal static readonly List<ApplicationInfo> Applications = new List<ApplicationInfo>();

        static Device()
        {
            string path = Environment.GetEnvironmentVariable("TIZEN_DEVICE");
            if (path == null || !File.Exists(path))
            {
                return;
            }

            foreach (string text in File.ReadAllLines(path))
            {
                string line = text.Trim();
                if (line.Length == 0 || line.StartsWith('#'))
                {
                    continue;
                }

                string[] pair = line.Split('=', 2);
                if (pair[0] == "app")
                {
                    Applications.Add(ApplicationInfo.Parse(pair[1]));
                }
                else
                {
                    Information[pair[0]] = pair[1];
                }
            }
        }
    }
}
