// Stand-in for VaraniumSharp's file, directory and static-method wrappers (VaraniumSharp is not served here).
using System.Diagnostics;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace VaraniumSharp.Interfaces.Wrappers
{
    using VaraniumSharp.Wrappers;

    public interface IFileWrapper
    {
        void DeleteFile(string path);

        bool FileExists(string path);

        FileInformation GetFileInformation(string path);

        long GetFileSize(string path);

        Stream OpenFile(string path, FileMode fileMode, FileAccess fileAccess, FileShare fileShare);

        Task<string> ReadAllTextAsync(string path);

        /// <summary>
        ///     Moves the file to the new path; an existing file at the new path is not replaced.
        /// </summary>
        void RenameFile(string sourcePath, string targetPath);

        Task WriteAllTextAsync(string path, string contents);
    }

    public interface IDirectoryWrapper
    {
        void CreateDirectory(string path);

        /// <summary>
        ///     Deletes every empty folder below the path, and then the folder itself if it is left empty.
        /// </summary>
        void DeleteEmptySubDirectories(string path);

        IEnumerable<string> EnumerateFiles(string path);

        bool Exists(string path);
    }
}

namespace VaraniumSharp.Interfaces.GenericHelpers
{
    public interface IStaticMethodWrapper
    {
        /// <summary>
        ///     Opens the path (a folder, file or address) with the shell.
        /// </summary>
        void StartProcess(string path);
    }
}

namespace VaraniumSharp.Wrappers
{
    using VaraniumSharp.Interfaces.GenericHelpers;
    using VaraniumSharp.Interfaces.Wrappers;

    /// <summary>
    ///     The folder and name of a file path.
    /// </summary>
    public sealed class FileInformation(string path)
    {
        public string Filename { get; } = Path.GetFileName(path);

        public string Folder { get; } = Path.GetDirectoryName(path) ?? string.Empty;
    }

    [AutomaticContainerRegistration(typeof(IFileWrapper), ServiceReuse.Singleton)]
    public sealed class FileWrapper : IFileWrapper
    {
        public void DeleteFile(string path) => File.Delete(path);

        public bool FileExists(string path) => File.Exists(path);

        public FileInformation GetFileInformation(string path) => new(path);

        public long GetFileSize(string path) => new FileInfo(path).Length;

        public Stream OpenFile(string path, FileMode fileMode, FileAccess fileAccess, FileShare fileShare) =>
            File.Open(path, fileMode, fileAccess, fileShare);

        public Task<string> ReadAllTextAsync(string path) => File.ReadAllTextAsync(path);

        public void RenameFile(string sourcePath, string targetPath) => File.Move(sourcePath, targetPath);

        public Task WriteAllTextAsync(string path, string contents) => File.WriteAllTextAsync(path, contents);
    }

    [AutomaticContainerRegistration(typeof(IDirectoryWrapper), ServiceReuse.Singleton)]
    public sealed class DirectoryWrapper : IDirectoryWrapper
    {
        public void CreateDirectory(string path) => Directory.CreateDirectory(path);

        public void DeleteEmptySubDirectories(string path)
        {
            foreach (var directory in Directory.EnumerateDirectories(path))
            {
                DeleteEmptySubDirectories(directory);
            }

            if (!Directory.EnumerateFileSystemEntries(path).Any())
            {
                Directory.Delete(path);
            }
        }

        public IEnumerable<string> EnumerateFiles(string path) => Directory.EnumerateFiles(path);

        public bool Exists(string path) => Directory.Exists(path);
    }

    [AutomaticContainerRegistration(typeof(IStaticMethodWrapper), ServiceReuse.Singleton)]
    public sealed class StaticMethodWrapper : IStaticMethodWrapper
    {
        public void StartProcess(string path) => Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
    }
}
