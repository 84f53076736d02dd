using System.IO;

namespace CCB
{
    public static class IOTools
    {
        /// <summary>
        /// Full paths of the files in path that match searchPattern, and in all its subfolders
        /// when recursive is true. A path that names no folder gives no files.
        /// </summary>
        public static string[] GetFiles(string path, string searchPattern, bool recursive)
        {
            if (!Directory.Exists(path))
            {
                return new string[0];
            }
            return Directory.GetFiles(path, searchPattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }
    }
}
