using System.IO;

namespace CommonData
{
    /// <summary>
    /// File system helpers of the remote controller's jobs.
    /// </summary>
    public static class FileSystem
    {
        /// <summary>
        /// Creates the directory path (with its parents) unless it exists; true when it exists
        /// afterwards.
        /// </summary>
        public static bool CreatDirPathIfNotExists(string path)
        {
            bool existed;
            return CreatDirPathIfNotExists(path, out existed);
        }

        /// <summary>
        /// As above; directoryExist tells whether the directory was there before.
        /// </summary>
        public static bool CreatDirPathIfNotExists(string path, out bool directoryExist)
        {
            directoryExist = false;
            try
            {
                directoryExist = Directory.Exists(path);
                if (!directoryExist) Directory.CreateDirectory(path);
                return Directory.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The bytes of the files in path (and, with recursive, in its subdirectories).
        /// </summary>
        public static long GetDirectorySize(string path, bool recursive)
        {
            long size = 0;
            foreach (FileInfo f in new DirectoryInfo(path).GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                size += f.Length;
            return size;
        }
    }
}
