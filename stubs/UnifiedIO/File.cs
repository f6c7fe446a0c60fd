// Stand-in for UnifiedIO's File (outside code): real files, paths relative to Application.persistentDataPath.
using System.IO;

namespace UnifiedIO
{
    public static class File
    {
        public static bool Exists(string path)
        {
            return System.IO.File.Exists(SystemIO.Path.GetFullPath(path));
        }

        public static void Delete(string path)
        {
            string fullPath = SystemIO.Path.GetFullPath(path);
            if (!System.IO.File.Exists(fullPath))
            {
                throw new FileNotFoundException("File not found: " + path, fullPath);
            }
            System.IO.File.Delete(fullPath);
        }

        public static byte[] ReadBytes(string path)
        {
            return System.IO.File.ReadAllBytes(SystemIO.Path.GetFullPath(path));
        }

        public static void WriteBytes(string path, byte[] bytes)
        {
            System.IO.File.WriteAllBytes(SystemIO.Path.GetFullPath(path), bytes);
        }

        public static void CreateEmpty(string path)
        {
            System.IO.File.WriteAllBytes(SystemIO.Path.GetFullPath(path), new byte[0]);
        }

        public static Stream GetWriteStream(string path)
        {
            return new FileStream(SystemIO.Path.GetFullPath(path), FileMode.OpenOrCreate, FileAccess.Write);
        }

        public static Stream GetReadStream(string path)
        {
            return new FileStream(SystemIO.Path.GetFullPath(path), FileMode.Open, FileAccess.Read);
        }
    }
}
