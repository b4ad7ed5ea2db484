/*
 * Stores one user blacklist entry as plain columns under the User provider. Unlike the provider
 * models, its readmodel is built from those columns, not from Json.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Enumerations;

namespace NorveRix.Database.User.Blacklist;

public class UserBlacklistStorageModel : StorageBase, IProviderStorageModel<DomainBlacklistModel>
{
    /// <summary>
    /// Json is set to "{}" here and not changed afterwards.
    /// </summary>
    public UserBlacklistStorageModel() : base(provider: DataProviders.User)
    {
        Json = "{}";
    }

    public UserBlacklistStorageModel(DomainBlacklistModel model) : this()
    {
        Update(model);
    }

    public int? AniDbId { get; set; }

    public string? AnimeTitle { get; set; }

    public int? EpisodeNumber { get; set; }

    public string Fingerprint { get; set; } = string.Empty;

    public string Reason { get; set; } = string.Empty;

    /// <summary>
    /// A null AnimeTitle column comes back as an empty title.
    /// </summary>
    public DomainBlacklistModel GetReadmodel()
    {
        return new()
        {
            Id = Id,
            AniDbId = AniDbId,
            AnimeTitle = AnimeTitle ?? string.Empty,
            EpisodeNumber = EpisodeNumber,
            Fingerprint = Fingerprint,
            IsDeleted = IsDeleted,
            Reason = Reason,
            IsPlaceholder = IsPlaceholder,
            LastUpdate = LastUpdate
        };
    }

    public void Update(DomainBlacklistModel model)
    {
        // A domain Id of 0 always passes, and any other must equal this record's Id. The Id column
        // is not copied from the model.
        if (model.Id != 0 && model.Id != Id)
            throw new InvalidOperationException($"Cannot update Blacklist model with Id {Id} from a domain model with Id {model.Id}");

        AniDbId = model.AniDbId;
        AnimeTitle = model.AnimeTitle;
        EpisodeNumber = model.EpisodeNumber;
        Fingerprint = model.Fingerprint;
        IsDeleted = model.IsDeleted;
        Reason = model.Reason;
        LastUpdate = model.LastUpdate;
        IsPlaceholder = model.IsPlaceholder;
    }
}
