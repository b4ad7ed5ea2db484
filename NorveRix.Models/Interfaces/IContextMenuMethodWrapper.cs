/*
 * Declares the actions behind the context menus of collection files and anime. The file actions
 * take the selected files, and opening an anime's folder takes only its id.
 */
using NorveRix.Models.Files;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     What the context menus of collection files and anime do.
/// </summary>
public interface IContextMenuMethodWrapper
{
    Task AddFilesToBlacklistAsync(List<DomainUserFileModel> files, string blacklistReason);

    Task DeleteBlacklistedFilesAsync(List<DomainUserFileModel> files);

    /// <summary>
    /// Takes the anime's file collection along with the files to mark.
    /// </summary>
    Task MarkFileAsIntentionalDuplicateAsync(List<DomainUserFileModel> filesToModify, FileCollection fileCollection);

    void OpenFilesInExplorer(List<DomainUserFileModel> files);

    Task OpenInExplorerAsync(int animeId);

    Task RemoveFromBlacklistAsync(List<DomainUserFileModel> files);

    Task UpdateFileFromAniDbAsync(List<DomainUserFileModel> files);
}
