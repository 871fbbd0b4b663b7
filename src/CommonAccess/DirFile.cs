using System.IO;

namespace CommonAccess
{
    /// <summary>
    /// Shared-folder access. Here a share is a folder this machine reaches by path (no Windows
    /// network logon exists): connectState checks that the path or its folder is there.
    /// </summary>
    public static class DirFile
    {
        /// <summary>Empty when the path can be reached; else the reason.</summary>
        public static string connectState(string path, string userName, string passWord)
        {
            if (File.Exists(path) || Directory.Exists(path)) return string.Empty;
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir)) return string.Empty;
            return "无法连接共享路径：" + path;
        }
    }
}
