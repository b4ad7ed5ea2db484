/*
 * Stores where the user last stopped in an Anidb episode, as plain columns with an optional link
 * to the episode record. GetReadmodel builds the DomainFileLastPosition from the columns and
 * always reports the User provider. Json is set to empty at construction and never written.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;

namespace NorveRix.Database.User.Files;

public sealed class UserLastKnownPositionStorageModel : IProviderStorageModel<DomainFileLastPosition>
{
    public UserLastKnownPositionStorageModel()
    {
        // A new record counts as a placeholder until Update copies the flag from the data.
        IsPlaceholder = true;
        Json = string.Empty;
    }

    public UserLastKnownPositionStorageModel(DomainFileLastPosition data) : this()
    {
        Update(data);
    }

    public AnidbEpisodeStorageModel? AnidbEpisode { get; set; }

    public int AnidbEpisodeId { get; set; }

    public int EpisodeNumber { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; private set; }

    public string Json { get; }

    public DateTime LastUpdate { get; private set; }

    public long PositionInSeconds { get; set; }

    public DomainFileLastPosition GetReadmodel()
    {
        return new()
        {
            Id = Id,
            AnidbEpisodeId = AnidbEpisodeId,
            EpisodeNumber = EpisodeNumber,
            PositionInSeconds = PositionInSeconds,
            Provider = DataProviders.User,
            LastUpdate = LastUpdate,
            IsDeleted = IsDeleted,
            IsPlaceholder = IsPlaceholder
        };
    }

    public void Update(DomainFileLastPosition data)
    {
        // Id 0 accepts any data Id, after which the Ids must match; for example, record 3 given
        // data with Id 4 throws.
        if (Id != 0 && Id != data.Id)
            throw new InvalidOperationException($"Cannot update entity with {Id} from a data model with {data.Id}");

        Id = data.Id;
        AnidbEpisodeId = data.AnidbEpisodeId;
        EpisodeNumber = data.EpisodeNumber;
        PositionInSeconds = data.PositionInSeconds;
        LastUpdate = data.LastUpdate;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
    }
}
