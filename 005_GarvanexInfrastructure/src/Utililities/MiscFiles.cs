using System.IO;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>Folder sizes and copies.</summary>
    public static partial class Misc
    {
        /// <summary>The size in bytes of every file under the folder, subfolders included.</summary>
        public static long CalculateDirectorySize(string path)
        {
            long size = 0;
            var directory = new DirectoryInfo(path);

            foreach (var file in directory.GetFiles("*", SearchOption.AllDirectories))
                size += file.Length;

            return size;
        }

        /// <summary>Copies the files and subfolders of <paramref name="source"/> into <paramref name="destination"/>, overwriting files of the same name.</summary>
        public static void CopyFilesRecursively(string source, string destination)
        {
            Directory.CreateDirectory(destination);

            foreach (var directory in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(destination, directory.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));

            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                File.Copy(file, Path.Combine(destination, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)), true);
        }
    }
}
