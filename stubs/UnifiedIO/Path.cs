// Stand-in for UnifiedIO's SystemIO.Path (outside code): a path relative to Application.persistentDataPath made absolute.
namespace UnifiedIO.SystemIO
{
    public static class Path
    {
        public static string GetFullPath(string path)
        {
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, path.TrimStart('/')));
        }
    }
}
