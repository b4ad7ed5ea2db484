using System.Collections.ObjectModel;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.Files;

/// <summary>
///     The collection files of one anime, under the anime's provider id. A placeholder holds no files until it is
///     populated.
/// </summary>
public sealed class FileCollection : ICacheEntry
{
    private readonly Lock _fileLock = new();

    /// <summary>
    ///     A placeholder for the anime.
    /// </summary>
    public FileCollection(int id)
    {
        Id = id;
        IsPlaceholder = true;
    }

    public FileCollection(int id, IEnumerable<DomainUserFileModel> files)
    {
        Id = id;
        Files = new ObservableCollection<DomainUserFileModel>(files);
    }

    public ObservableCollection<DomainUserFileModel> Files { get; } = [];

    public int Id { get; }

    public bool IsPlaceholder { get; private set; }

    public void AddFile(DomainUserFileModel file)
    {
        lock (_fileLock)
        {
            Files.Add(file);
        }
    }

    /// <summary>
    ///     Runs the query on the files while no other caller changes them.
    /// </summary>
    public T ExecuteLockedQuery<T>(Func<ObservableCollection<DomainUserFileModel>, T> query)
    {
        lock (_fileLock)
        {
            return query(Files);
        }
    }

    /// <summary>
    ///     Fills a placeholder with the anime's files.
    /// </summary>
    public void PopulateFiles(IEnumerable<DomainUserFileModel> files)
    {
        lock (_fileLock)
        {
            foreach (var file in files)
            {
                Files.Add(file);
            }

            IsPlaceholder = false;
        }
    }

    /// <summary>
    ///     Removes the file at the path; false when the collection holds none there.
    /// </summary>
    public bool RemoveCollectionFileByPath(string filePath)
    {
        lock (_fileLock)
        {
            var file = Files.FirstOrDefault(x => x.FilePath == filePath);
            return file is not null && Files.Remove(file);
        }
    }
}
