using System.ComponentModel;
using System.Text.Json.Serialization;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.AnimeMapping;

/// <summary>
///     Maps episodes of an AniDB anime onto episodes of an anime of another provider.
/// </summary>
public sealed class DomainAnimeMapping : IProviderEntity, INotifyPropertyChanged
{
    private Func<int, Task<string>>? _titleLookup;

    public DomainAnimeMapping()
    {
    }

    public DomainAnimeMapping(int providerId, DataProviders provider)
    {
        ProviderId = providerId;
        Provider = provider;
    }

    public DomainAnimeMapping(int providerId, DataProviders provider, EditState editState) : this(providerId, provider)
    {
        EditState = editState;
    }

    /// <summary>
    ///     Version of the auto-mapper that generated the mapping.
    /// </summary>
    public string? AlgorithmVersion { get; set; }

    public string AnidbEpisodes { get; set; } = string.Empty;

    public string? AnidbEpisodeType { get; set; }

    public int? AnidbId { get; set; }

    public string AnidbTitle { get; set; } = string.Empty;

    /// <summary>
    ///     The AniDB side can be chosen while the mapping is set up, before it is first stored.
    /// </summary>
    [JsonIgnore]
    public bool AnidbTitleInputEnabled => IsNew || InitialSetup;

    /// <summary>
    ///     The program the mapping was made with.
    /// </summary>
    public string? Client { get; set; }

    /// <summary>
    ///     The user who made the mapping.
    /// </summary>
    public string? Creator { get; set; }

    [JsonIgnore]
    public bool DeleteButtonEnabled => EditState != EditState.Delete;

    /// <summary>
    ///     Where the mapping stands against its stored version; not stored itself.
    /// </summary>
    [JsonIgnore]
    public EditState EditState { get; set; }

    /// <summary>
    ///     The episodes of <see cref="AnidbEpisodes" /> paired with those of <see cref="ProviderEpisodes" />, as
    ///     <see cref="BuildEpisodeMappings" /> last built them. A side whose count is unknown adds none.
    /// </summary>
    [JsonIgnore]
    public List<EpisodeMapping> EpisodeMappings { get; private set; } = [];

    /// <summary>
    ///     The episodes can be set once the AniDB anime is chosen, until the mapping is deleted.
    /// </summary>
    [JsonIgnore]
    public bool EpisodeInputsEnabled => AnidbId is not null && EditState != EditState.Delete;

    public int Id { get; set; }

    /// <summary>
    ///     Set while a mapping is being set up, before it is first stored.
    /// </summary>
    public bool InitialSetup { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsNew { get; set; }

    public bool IsPlaceholder { get; set; }

    public bool IsSynchronized { get; set; }

    public DateTime LastUpdate { get; set; }

    public Guid MappingGuid { get; set; } = Guid.NewGuid();

    public MappingTypes MappingType { get; set; }

    public bool Ongoing { get; set; }

    public bool PrimaryMapping { get; set; }

    public DataProviders Provider { get; set; }

    public string ProviderEpisodes { get; set; } = string.Empty;

    public string? ProviderEpisodeType { get; set; }

    public int ProviderId { get; set; }

    public string ProviderTitle { get; set; } = string.Empty;

    [JsonIgnore]
    public bool SaveButtonEnabled => EpisodeInputsEnabled;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Raised when the user removes the mapping from the list being edited.
    /// </summary>
    public event EventHandler? RemoveFromCollectionEvent;

    /// <summary>
    ///     Raised when the mapping is ready to be saved.
    /// </summary>
    public event EventHandler? RequestSave;

    /// <summary>
    ///     Raised when the user changes a value of the mapping.
    /// </summary>
    public event EventHandler? ValueHasChanged;

    /// <summary>
    ///     The row's tick in the mapping pane: rebuilds <see cref="EpisodeMappings" />, marks the mapping changed and
    ///     asks the list being edited to check whether it can be saved.
    /// </summary>
    public void ExpandEpisodesIntoEpisodeMappings()
    {
        BuildEpisodeMappings();
        EditState = EditState.Changed;
        ValueHasChanged?.Invoke(this, EventArgs.Empty);
        RequestSave?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     Rebuilds <see cref="EpisodeMappings" /> from the two episode strings. Each string is one episode ("5"), a
    ///     range ("1-12") or an open range whose end is not known yet, marked by a closing '&amp;' ("1-&amp;", "1&amp;").
    ///     The n-th episode of one side pairs with the n-th of the other, so "13-24" and "1-12" map AniDB 13 onto
    ///     provider 1, up to the shorter side's end. An open range lists no episodes: its count is not known.
    /// </summary>
    internal void BuildEpisodeMappings()
    {
        var anidbRange = ParseEpisodeRange(AnidbEpisodes);
        var providerRange = ParseEpisodeRange(ProviderEpisodes);
        var episodeMappings = new List<EpisodeMapping>();
        if (anidbRange is { } anidb && providerRange is { } provider)
        {
            for (var i = 0; i < Math.Min(anidb.Count, provider.Count); i++)
            {
                episodeMappings.Add(new EpisodeMapping(anidb.Start + i, provider.Start + i));
            }
        }

        EpisodeMappings = episodeMappings;
    }

    /// <summary>
    ///     Asks the list being edited to drop the mapping.
    /// </summary>
    public void Remove()
    {
        RemoveFromCollectionEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     Takes the AniDB title of <see cref="AnidbId" /> from the lookup the list being edited set; a new title
    ///     changes the mapping.
    /// </summary>
    public async Task SearchForAnidbTitleAsync()
    {
        if (AnidbId is not { } anidbId || _titleLookup is null)
        {
            return;
        }

        var title = await _titleLookup(anidbId).ConfigureAwait(true);
        if (title != AnidbTitle)
        {
            AnidbTitle = title;
            EditState = EditState.Changed;
            ValueHasChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void SetTitleLookup(Func<int, Task<string>> titleLookup)
    {
        _titleLookup = titleLookup;
    }

    /// <summary>
    ///     Marks the mapping as stored once its save succeeded; a failed save leaves its state as it is.
    /// </summary>
    public void SetStateOnSave(bool saved)
    {
        if (!saved)
        {
            return;
        }

        InitialSetup = false;
        IsNew = false;
        EditState = EditState.NoChange;
    }

    /// <summary>
    ///     Takes over the values of another version of the mapping, keeping its own id and edit state.
    /// </summary>
    public void Update(DomainAnimeMapping other)
    {
        AlgorithmVersion = other.AlgorithmVersion;
        AnidbEpisodes = other.AnidbEpisodes;
        AnidbEpisodeType = other.AnidbEpisodeType;
        AnidbId = other.AnidbId;
        AnidbTitle = other.AnidbTitle;
        Client = other.Client;
        Creator = other.Creator;
        IsDeleted = other.IsDeleted;
        IsPlaceholder = other.IsPlaceholder;
        IsSynchronized = other.IsSynchronized;
        LastUpdate = other.LastUpdate;
        MappingGuid = other.MappingGuid;
        MappingType = other.MappingType;
        Ongoing = other.Ongoing;
        PrimaryMapping = other.PrimaryMapping;
        Provider = other.Provider;
        ProviderEpisodes = other.ProviderEpisodes;
        ProviderEpisodeType = other.ProviderEpisodeType;
        ProviderId = other.ProviderId;
        ProviderTitle = other.ProviderTitle;
        BuildEpisodeMappings();
    }

    /// <summary>
    ///     The first episode of an episode string and how many it holds; null for an open range, whose count is not
    ///     known, and for a string that can't be read.
    /// </summary>
    private static (int Start, int Count)? ParseEpisodeRange(string episodes)
    {
        var parts = episodes.Trim().Split('-', StringSplitOptions.TrimEntries);
        if (episodes.Trim().EndsWith('&') || parts.Length > 2 || !int.TryParse(parts[0], out var start))
        {
            return null;
        }

        var end = start;
        if (parts.Length == 2 && !int.TryParse(parts[1], out end))
        {
            return null;
        }

        return end >= start ? (start, end - start + 1) : null;
    }
}
