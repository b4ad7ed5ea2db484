using System.Collections.ObjectModel;
using NorveRix.Models.Roots;

namespace NorveRix.Management.Interfaces.Managers;

/// <summary>
/// Call InitializeAsync before reading Roots or Drives.
/// </summary>
public interface IRootManager
{
    ObservableCollection<DomainStorageRoot> Roots { get; } 
    
    ObservableCollection<DomainDrive> Drives { get; }
    
    Task InitializeAsync();
    
    /// <summary>
    /// Returns the existing root for the directory when one is present; the index only applies when
    /// a new root is inserted.
    /// </summary>
    Task<DomainStorageRoot> GetOrAddDomainStorageRootAsync(string rootDirectory, int insertIndex, DomainDrive drive);

    /// <summary>
    /// Keyed by drive letter, so repeated calls with the same letter should yield one drive.
    /// </summary>
    Task<DomainDrive> GetOrAddDomainDriveAsync(char driveLetter);

    DomainStorageRoot? GetRootById(int rootId);

    /// <summary>
    /// Finds the most appropriate storage root for a given file path.
    /// </summary>
    /// <param name="filePath">Full file path to analyze.</param>
    /// <returns>Best matching root or null if no match.</returns>
    DomainStorageRoot? GetRootForPath(string filePath);
}
