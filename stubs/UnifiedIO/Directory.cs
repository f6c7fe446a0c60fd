// Stand-in for UnifiedIO's Directory (outside code): real folders, paths relative to Application.persistentDataPath; listing the root gives names with a leading "/", listing a folder gives bare names.
using System;
using System.Collections.Generic;

namespace UnifiedIO
{
    public static class Directory
    {
        public static bool Exists(string path)
        {
            return System.IO.Directory.Exists(SystemIO.Path.GetFullPath(path));
        }

        public static void Create(string path)
        {
            System.IO.Directory.CreateDirectory(SystemIO.Path.GetFullPath(path));
        }

        public static string[] EnumerateFiles(string path)
        {
            string prefix = path.Trim('/').Length == 0 ? "/" : "";
            List<string> names = new List<string>();
            foreach (string file in System.IO.Directory.GetFiles(SystemIO.Path.GetFullPath(path)))
            {
                names.Add(prefix + System.IO.Path.GetFileName(file));
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }
    }
}
