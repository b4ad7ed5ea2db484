using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;

namespace NorveRix.Models.Files;

/// <summary>
///     A file of the user's collection, in a folder under a storage root.
/// </summary>
public sealed class DomainUserFileModel : IProviderEntity
{
    public bool CrcVerified { get; set; }

    public string Ed2K { get; set; } = string.Empty;

    public string FileCrc { get; set; } = string.Empty;

    public string Filename { get; set; } = string.Empty;

    public string FilePath => Path.Combine(Folder, Filename);

    public string Fingerprint { get; set; } = string.Empty;

    public string Folder { get; set; } = string.Empty;

    public DateTime HashCalculationDate { get; set; }

    public int Id { get; set; }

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

    public string UpdateMethod { get; set; } = string.Empty;

    public string XxHash { get; set; } = string.Empty;
}
