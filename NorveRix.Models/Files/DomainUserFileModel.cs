using System.ComponentModel;
using Microsoft.UI.Xaml.Controls;
using NorveRix.Models.ContextMenu;
using NorveRix.Models.DragAndDrop;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.Files;

/// <summary>
///     A file of the user's collection, in a folder under a storage root.
/// </summary>
public sealed class DomainUserFileModel : IProviderEntity, ICacheEntry, IIntegerDragItem, INotifyPropertyChanged
{
    private Func<CollectionFileContextMenu>? _contextMenuFactory;

    public DomainUserFileModel()
    {
    }

    /// <summary>
    ///     The collection file an import puts at its target, once its transfer is done.
    /// </summary>
    public DomainUserFileModel(IFileAddPayload payload, AnidbImportFileDetails anidbDetails,
        TargetDetails targetDetails, DomainKnownFileModel knownFile)
    {
        UpdateFromPayload(payload, anidbDetails, targetDetails, knownFile);
        ImportCompleted = DateTime.Now;
    }

    /// <summary>
    ///     Why the file is blacklisted, while it is shown as a blacklisted file.
    /// </summary>
    public string BlacklistReason { get; set; } = string.Empty;

    public bool CrcVerified { get; set; }

    public string Ed2K { get; set; } = string.Empty;

    public string EntryType => nameof(DataTypes.File);

    public string FileCrc { get; set; } = string.Empty;

    public string Filename { get; set; } = string.Empty;

    public string FilePath => Path.Combine(Folder, Filename);

    public string Fingerprint { get; set; } = string.Empty;

    public string Folder { get; set; } = string.Empty;

    public DateTime HashCalculationDate { get; set; }

    public int Id { get; set; }

    public int Identifier => Id;

    public DateTime? ImportCompleted { get; set; }

    public bool IntentionalDuplicate { get; set; }

    public bool IsBlacklisted { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DomainKnownFileModel? KnownFile { get; set; }

    public int KnownFileId { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider { get; set; }

    public int ProviderEpisodeNumber { get; set; }

    public string ProviderEpisodeType { get; set; } = string.Empty;

    public bool QueuedForAnidbUpdate { get; set; }

    public DomainStorageRoot? Root { get; set; }

    public int RootId { get; set; }

    public long Size { get; set; }

    /// <summary>
    ///     Excluded while blacklisted, Queued while waiting for an AniDB update, NotAssigned while no known file is
    ///     matched to it; any other file is Pending, the state the colours show as plain.
    /// </summary>
    public FileStatus Status => IsBlacklisted
        ? FileStatus.Excluded
        : QueuedForAnidbUpdate
            ? FileStatus.Queued
            : KnownFile is null && KnownFileId == 0
                ? FileStatus.NotAssigned
                : FileStatus.Pending;

    public string UpdateMethod { get; set; } = string.Empty;

    public string XxHash { get; set; } = string.Empty;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     The context menu for the files selected when it opens; null until a view set how menus are made.
    /// </summary>
    public MenuFlyout? GetContextMenu()
    {
        return _contextMenuFactory?.Invoke().GetFileMenu();
    }

    public void SetContextMenu(Func<CollectionFileContextMenu> contextMenuFactory)
    {
        _contextMenuFactory = contextMenuFactory;
    }

    /// <summary>
    ///     Takes the file's hashes, target and known file from an import of it.
    /// </summary>
    public void UpdateFromPayload(IFileAddPayload payload, AnidbImportFileDetails anidbDetails,
        TargetDetails targetDetails, DomainKnownFileModel knownFile)
    {
        Filename = targetDetails.TargetFilename;
        Fingerprint = payload.Fingerprint;
        Folder = targetDetails.TargetFolder;
        IsBlacklisted = payload.IsBlacklisted;
        KnownFile = knownFile;
        KnownFileId = knownFile.Id;
        Provider = DataProviders.User;
        ProviderEpisodeType = payload.ProviderDetails?.Mapping.ProviderEpisodeType ?? "TV";
        RootId = targetDetails.RootId;
        Size = payload.FileSize;
        UpdateHashes(payload);
    }

    /// <summary>
    ///     Takes the payload's hashes; the CRC counts as verified when it is the one AniDB lists for the file.
    /// </summary>
    public void UpdateHashes(IFileAddPayload payload)
    {
        Ed2K = payload.Ed2K;
        FileCrc = payload.Crc;
        XxHash = payload.XxHash;
        HashCalculationDate = payload.HashLastUpdate;
        UpdateMethod = payload.HashUpdateMethod;
        CrcVerified = FileCrc.Length > 0 &&
                      FileCrc.Equals(KnownFile?.Crc, StringComparison.OrdinalIgnoreCase);
        LastUpdate = DateTime.Now;
    }
}
