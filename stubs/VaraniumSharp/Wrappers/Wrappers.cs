// Stand-in for VaraniumSharp's file, directory and static-method wrappers (VaraniumSharp is not served here).
using System.Diagnostics;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace VaraniumSharp.Interfaces.Wrappers
{
    public interface IFileWrapper
    {
        bool FileExists(string path);

        Task<string> ReadAllTextAsync(string path);

        Task WriteAllTextAsync(string path, string contents);
    }

    public interface IDirectoryWrapper
    {
        void CreateDirectory(string path);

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

    [AutomaticContainerRegistration(typeof(IFileWrapper), ServiceReuse.Singleton)]
    public sealed class FileWrapper : IFileWrapper
    {
        public bool FileExists(string path) => File.Exists(path);

        public Task<string> ReadAllTextAsync(string path) => File.ReadAllTextAsync(path);

        public Task WriteAllTextAsync(string path, string contents) => File.WriteAllTextAsync(path, contents);
    }

    [AutomaticContainerRegistration(typeof(IDirectoryWrapper), ServiceReuse.Singleton)]
    public sealed class DirectoryWrapper : IDirectoryWrapper
    {
        public void CreateDirectory(string path) => Directory.CreateDirectory(path);

        public bool Exists(string path) => Directory.Exists(path);
    }

    [AutomaticContainerRegistration(typeof(IStaticMethodWrapper), ServiceReuse.Singleton)]
    public sealed class StaticMethodWrapper : IStaticMethodWrapper
    {
        public void StartProcess(string path) => Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
    }
}
