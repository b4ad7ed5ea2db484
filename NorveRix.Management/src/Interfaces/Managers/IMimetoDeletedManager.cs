/*
 * Moves a file path into a given deleted folder, asking for confirmation only if told to, which
 * defaults to false.
 */
using NorveRix.Models.Roots;

namespace NorveRix.Management.Interfaces.Managers;

public interface IMimetoDeletedManager
{
    void InjectMethods(Func<string, DomainStorageRoot?> getRootForPath);
    Task<bool> MoveFileToMimetoDeletedAsync(string filePath, string delFolder, bool askForConfirmation = false);
}
