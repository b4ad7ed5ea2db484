/*
 * Generates AniDB-to-provider episode mappings automatically, stores them and looks them up again.
 * AttemptToAutoMapAnimeAsync loads a provider entry from the global cache, finds the AniDB entries
 * that share its MAL id and builds mappings for each through HandleAniDbToProviderMappingAsync.
 * That method picks one of three builders: single link, several links of one show type, or several
 * links of mixed types. SaveMappingsAsync then merges the generated list into the entry's
 * mappings, persists the batch and, when storage succeeds, pushes the result through the API
 * manager. Cache entries fetched along the way are released with EntryNoLongerUsed once their
 * mappings are built.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Shared;
using NorveRix.Models.User;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.Mapping;

[AutomaticContainerRegistration(typeof(IMappingAssistant), ServiceReuse.Singleton)]
public sealed class MappingAssistant : IMappingAssistant
{
    /// <summary>
    /// Written into AlgorithmVersion of every mapping that CreateDomainAnimeMapping produces.
    /// </summary>
    private const string AutoMapperVersion = "1.2.2";

    private readonly IAnimeCache _animeCache;
    private readonly IApiManager _apiManager;
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;

    public MappingAssistant(IGlobalCache globalCache, IAnimeCache animeCache, IApiManager apiManager, ILogger logger)
    {
        _globalCache = globalCache;
        _animeCache = animeCache;
        _apiManager = apiManager;
        _logger = logger;
    }

    /// <summary>
    /// Returns false when the provider entry is missing, has no MAL id, matches no AniDB entry, or
    /// yields no mappings. Throws InvalidOperationException when any existing mapping is manual.
    /// The provider argument is used only in log messages.
    /// </summary>
    public async Task<bool> AttemptToAutoMapAnimeAsync(int providerId, DataProviders provider)
    {
        // The request guid is pushed as a log context property, so every log line written inside
        // the using block can be grouped under one request.
        var mappingRequest = Guid.NewGuid();
        using (Serilog.Context.LogContext.PushProperty("MappingRequest", mappingRequest))
        {
            var providerAnime = await _globalCache.RetrieveEntryItemAsync(providerId).ConfigureAwait(false);

            if (providerAnime is null)
            {
                _logger.Warning("Could not find anime for {ProviderId} for {Provider}. Mapping cannot be generated.",
                    providerId, provider);
                return false;
            }

            // This check comes first because SaveMappingsAsync drops any existing mapping whose
            // guid is not in the new list, so auto-mapping here could remove manual mappings.
            if (providerAnime.Mappings.Select(x => x.DomainAnimeMapping)
                .Any(x => x.MappingType == MappingTypes.Manual))
                throw new InvalidOperationException("Cannot create auto-mapping for anime with manual mappings");

            if (providerAnime.DomainAnime.Resources.AniListMalId is null)
            {
                _logger.Warning("{AniDbId} - {Title} does not have a Mal Id association with it. Mapping cannot be generated.",
                    providerAnime.Id, providerAnime.DomainAnime.Title);
                return false;
            }

            // Several AniDB entries can share one MAL id, so a list is returned and each entry is
            // mapped in turn.
            var aniDbAnimes = await _animeCache.GetAniDbAnimeWithMalResourceAsync(providerAnime.DomainAnime.Resources.AniListMalId.Value)
                .ConfigureAwait(false);

            if (aniDbAnimes.Count == 0)
            {
                _logger.Warning("Could not find AniDB anime for {MalId}. Mapping cannot be generated.", 
                    providerAnime.DomainAnime.Resources.AniListMalId);
                return false;
            }
        
            var newMappingEntries = new List<AnimeMappingDisplayModel>();
            foreach (var anime in aniDbAnimes)
            {
                var mappings = await HandleAniDbToProviderMappingAsync(anime, providerAnime.DomainAnime).ConfigureAwait(false);
                newMappingEntries.AddRange(mappings.Select(x => new AnimeMappingDisplayModel(x)));
                // Each AniDB entry is released as soon as its mappings are built. The provider
                // entry is released once after the loop.
                _animeCache.EntryNoLongerUsed(anime.Id);
            }
            _globalCache.EntryNoLongerUsed(providerAnime.Id);
            
            // Stops here rather than saving an empty list, because SaveMappingsAsync would treat
            // an empty list as a request to remove all mappings for the entry.
            if (newMappingEntries.Count == 0) return false;

            return await SaveMappingsAsync(providerAnime, newMappingEntries).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Works only for AniList. It finds every AniList entry matching any MAL id of the AniDB anime
    /// and auto-maps each one. It returns true if at least one attempt succeeded.
    /// </summary>
    public async Task<bool> AttemptToMapAnidbToProviderAsync(int anidbId, DataProviders provider)
    {
        if (provider is not DataProviders.AniList)
        {
            _logger.Error("{Provider} is not currently supported for mapping from AniDB. Entry needs to be mapped from the provider side.", provider);
            return false;
        }
        
        var anidbData = await _animeCache.GetAnidbAnimeByIdAsync(anidbId).ConfigureAwait(false);

        if (anidbData is null)
        {
            _logger.Error("Could not find anime for {AnidbId}", anidbId);
            return false;
        }

        var providerAnimeList = await _animeCache.GetAniListAnimeByMalIdAsync(anidbData.Resources.MalIds).ConfigureAwait(false);

        var success = false;
        foreach (var providerAnime in providerAnimeList)
        {
            try
            {
                if (await AttemptToAutoMapAnimeAsync(providerAnime.Id, provider).ConfigureAwait(false)) success = true;
            }
            catch (InvalidOperationException ex)
            {
                _logger.Warning(ex, "Provider anime {ProviderId} for {Provider} could not be auto-mapped.",
                    providerAnime.Id, provider);
            }
        }

        return success;
    }

    /// <summary>
    /// Returns the provider id and mapping for an AniDB episode, or null when nothing matches.
    /// Ongoing mappings win outright, whatever the episode number, because their ranges are
    /// open-ended.
    /// </summary>
    public async Task<(int ProviderId, DomainAnimeMapping AniDbMapping)?> RetrieveProviderMappingAsync(int anidbId, int episodeNumber, string episodeType)
    {
        var anidbMappings = await _animeCache.GetAnimeMappingsByAnidbIdAndEpisodeTypeAsync(anidbId, episodeType)
            .ConfigureAwait(false);
        
        _logger.Verbose("Found {Mappings} that match the {AnidbID} and {AnidbEpisodeType}", anidbMappings.Count, anidbId, episodeType);

        var onGoingMappings = anidbMappings.Where(x => x.Ongoing).ToList();
        if (onGoingMappings.Count > 0)
        {
            _logger.Verbose("Found {OngoingCount} ongoing mapping for {AnidbId} and {AnidbEpisodeType}", onGoingMappings.Count, anidbId, episodeType);
            
            var entry = onGoingMappings[0];
            return (entry.ProviderId, entry);
        }
        
        // EpisodeMappings is read on the next statement, so each mapping's episode ranges are
        // expanded first.
        anidbMappings.ForEach(x => x.ExpandEpisodesIntoEpisodeMappings());

        var mappingsWithRequestedEpisode =
            anidbMappings.Where(x => x.EpisodeMappings.Exists(z => z.AniDbEpisode == episodeNumber)).ToList();
        if (mappingsWithRequestedEpisode.Count > 0)
        {
            _logger.Verbose("Found {EntryCount} mapping entries for {AnidbId} and {AnidbEpisodeType} - Selecting first one", 
                mappingsWithRequestedEpisode.Count, anidbId, episodeType);
            
            var entry = mappingsWithRequestedEpisode[0];
            return (entry.ProviderId, entry);
        }

        return null;
    }

    /// <summary>
    /// Builds "from-to" episode strings for both sides. If the provider show is ongoing and
    /// providerEpisodeTo is 0 or 1, both ends become "&amp;" (open). A range whose start equals its
    /// end collapses to one number. Example: after 12 earlier episodes, an ongoing provider show
    /// with 0 episodes gets AniDB "13-&amp;" and provider "1-&amp;". A finished show with 12
    /// episodes gets "13-24" and "1-12".
    /// </summary>
    private DomainAnimeMapping CalculateMappingStringsAndCreateMapping(DomainAnime aniDbAnime,
        DomainAnime providerAnime,
        int providerEpisodeTo,
        int anidbEpisodeTo,
        int anidbEpisodeFrom,
        int providerEpisodeFrom,
        bool normalEpisodesHandled)
    {
        var anidbMappingEnd = (providerAnime.Status.IsOngoing() && providerEpisodeTo is 0 or 1) 
            ? "&" 
            : anidbEpisodeTo.ToString();
        var providerMappingEnd = (providerAnime.Status.IsOngoing() && providerEpisodeTo is 0 or 1) 
            ? "&" 
            : providerEpisodeTo.ToString();

        var anidbMappingString = anidbEpisodeFrom.ToString() == anidbMappingEnd
            ? anidbEpisodeFrom.ToString()
            : $"{anidbEpisodeFrom}-{anidbMappingEnd}";

        var providerMappingString = providerEpisodeFrom.ToString() == providerMappingEnd
            ? providerEpisodeFrom.ToString()
            : $"{providerEpisodeFrom}-{providerMappingEnd}";

        var episodeType = GetAnidbEpisodeType(providerAnime.Type, aniDbAnime.Type, normalEpisodesHandled);

        var mapping = CreateDomainAnimeMapping(aniDbAnime, providerAnime, anidbMappingString, providerMappingString,
            episodeType, providerAnime.Type, MappingTypes.Auto);
        
        _logger.Verbose("AniDB anime {AniDbId} to provider anime {ProviderId} for {Provider} link has been generated with the following {@DomainAnimeMapping}", 
            aniDbAnime.Id, providerAnime.Id, providerAnime.Provider, mapping);
        return mapping;
    }

    /// <summary>
    /// Every generated mapping is marked EditState.Changed, which is what SaveMappingsAsync filters
    /// on. It is also set as primary, flagged ongoing from the provider status, and stamped with
    /// the current UTC time.
    /// </summary>
    private static DomainAnimeMapping CreateDomainAnimeMapping(DomainAnime anidbAnime, DomainAnime providerAnime,
        string aniDbMappingString, string providerMappingString, string aniDbEpisodeType, string providerEpisodeType, 
        MappingTypes mappingType)
    {
        return new DomainAnimeMapping(providerAnime.Id, providerAnime.Provider, EditState.Changed)
        {
            AnidbId = anidbAnime.Id,
            AnidbTitle = anidbAnime.Title,
            ProviderTitle = providerAnime.Title,
            ProviderEpisodes = providerMappingString,
            AnidbEpisodes = aniDbMappingString,
            AnidbEpisodeType = aniDbEpisodeType,
            ProviderEpisodeType = providerEpisodeType,
            MappingType = mappingType,
            PrimaryMapping = true,
            Ongoing = providerAnime.Status.IsOngoing(),
            LastUpdate = DateTime.UtcNow,
            AlgorithmVersion = AutoMapperVersion
        };
    }

    /// <summary>
    /// Builds one mapping for a provider entry among several links, using four cases. If the
    /// episode counts match and are non-zero, both sides get "1-N" as MultiLink. If the count is
    /// unknown, or zero and ongoing, both get default strings as MultiLink. Any other non-zero
    /// count gets "1-N" as MultiType. A zero count on a finished show gets default strings as
    /// MultiType. Example: provider 12 and AniDB 12 gives "1-12" MultiLink; provider 12 and AniDB
    /// 24 gives "1-12" MultiType.
    /// </summary>
    private DomainAnimeMapping CreateMappingForMultiLinkAnime(DomainAnime anidbAnime, DomainAnime anime, bool normalHandled)
    {
        void MappingLogFunction(DomainAnimeMapping mappingItem) => 
            _logger.Verbose("AniDB anime {AniDBId} mapped to provider anime {ProviderId} has been generated with the following mapping {@MappingItem}",
                anidbAnime.Id, anime.Id, mappingItem);
        
        var episodeType = GetAnidbEpisodeType(anime.Type, anidbAnime.Type, normalHandled);

        if (anime.Episodes is not null && anime.Episodes != 0 && anidbAnime.Episodes == anime.Episodes)
        {
            var episodeString = $"1-{anime.Episodes}";
            var mapping = CreateDomainAnimeMapping(anidbAnime, anime, episodeString, episodeString, episodeType,
                anime.Type, MappingTypes.MultiLink);
            MappingLogFunction(mapping);
            return mapping;
        }

        if (anime.Episodes is null || (anime.Episodes == 0 && anime.Status.IsOngoing()))
        {
            var mapping = CreateDomainAnimeMapping(anidbAnime, anime, StaticStrings.DefaultEpisodes, StaticStrings.DefaultEpisodes, episodeType,
                anime.Type, MappingTypes.MultiLink);
            MappingLogFunction(mapping);
            return mapping;
        }

        // Reaching this point means Episodes is not null, so only the zero check decides between
        // "1-N" and the fallback below.
        if (anime.Episodes is not null && anime.Episodes != 0)
        {
            var episodeString =$"1-{anime.Episodes}";
            var mapping = CreateDomainAnimeMapping(anidbAnime, anime, episodeString, episodeString, episodeType,
                anime.Type, MappingTypes.MultiType);
            MappingLogFunction(mapping);
            return mapping;
        }

        var defaultMapping = CreateDomainAnimeMapping(anidbAnime, anime, StaticStrings.DefaultEpisodes, StaticStrings.DefaultEpisodes, episodeType,
            anime.Type, MappingTypes.MultiType);
        MappingLogFunction(defaultMapping);
        return defaultMapping;
    }

    /// <summary>
    /// When the AniDB entry is not a TV series, the first mapping (normalHandled false) is always
    /// Normal and later ones follow the provider type. Example: an AniDB movie linked to two
    /// provider movies gives "Normal" and then "Special". For a TV series, the provider type
    /// decides from the first mapping on. The switch compares case-sensitively.
    /// </summary>
    private static string GetAnidbEpisodeType(string providerType, string anidbType, bool normalHandled = false)
    {
        if (string.IsNullOrEmpty(providerType)) return "Normal";
        if (anidbType != StaticStrings.TvSeries && !normalHandled) return "Normal"; // Maps movies as Normal episode types on the Anidb side

        return providerType switch
        {
            "Special" => "Special",
            "Movie" => "Special",
            "OVA" => "Special",
            "ONA" => "Special",
            _ => "Normal" // Defaults to Normal for TV, Music and any other value
        };
    }

    /// <summary>
    /// An AniDB entry with exactly one MAL id gets a single-link mapping. Otherwise the other MAL
    /// ids are fetched, combined with the given entry, and routed by how many distinct show types
    /// they have.
    /// </summary>
    private async Task<List<DomainAnimeMapping>> HandleAniDbToProviderMappingAsync(
        DomainAnime anidbAnime, DomainAnime providerAnime)
    {
        var providerIds = anidbAnime.Resources.MalIds;

        if (providerIds.Count == 1) return HandleSingleLinkMapping(anidbAnime, providerAnime);

        // Handle Anidb entry having multiple links to the provider
        var responseList = new List<DomainAnimeMapping>();

        var providerList = new List<DomainAnime> { providerAnime };
        var anidbLinkedProviders = await _animeCache.GetAniListAnimeByMalIdAsync(
                providerIds.Except([providerAnime.Resources.AniListMalId!.Value]).ToList())
            .ConfigureAwait(false);
        providerList.AddRange(anidbLinkedProviders.Select(x => x.DomainAnime));

        var typesOfShows = providerList.Select(x => x.Type).Distinct().ToList();

        responseList.AddRange(typesOfShows.Count == 1 ? HandleSingleTypeMultiMapping(anidbAnime, providerList) : HandleMultiTypeMultiMapping(anidbAnime, providerList));
        
        // Only the extra entries fetched here are released. The original provider entry belongs to
        // the caller, which releases it through the global cache.
        providerList.Except([providerAnime]).Select(x => x.Id).ToList().ForEach(x => _animeCache.EntryNoLongerUsed(x));
        
        return responseList;
    }

    /// <summary>
    /// Splits the entries into a TV group and an Other group, then maps each group. A group with
    /// several entries is handed to HandleSingleTypeMultiMapping. A single entry goes to
    /// CreateMappingForMultiLinkAnime, with a Normal-handled flag shared across groups.
    /// </summary>
    private List<DomainAnimeMapping> HandleMultiTypeMultiMapping(DomainAnime anidbAnime, List<DomainAnime> providerAnime)
    {
        var tvAnime = providerAnime.Where(x => x.Type.Equals("TV", StringComparison.InvariantCultureIgnoreCase)).ToList();

        if (tvAnime.Count == 0)
        {
            // This is to catch the edge case where Anidb has multiple links to multiple shows of the same type
            // but are listed as another type on AniList e.g. Anidb Series 30 with links (1, 2, 3, 4 are MAL ids)
            // Entry 1 is the series and 2-4 are movies.
            // AniList lists shows as:
            // Entry 1 - TV; Entry 2 - Movie; Entry 3 - ONA; Entry 4 - ONA
            // This will result in three AniDB to AniList mappings of: one TV, two other
            
            // Pull relevant tv type from already collected provider types
            var expectedType = ProviderEpisodeType.ProviderTypeList.Find(x => x.Contains(anidbAnime.Type));
            // If no list entry contains the AniDB type, expectedType is null, nothing matches, and
            // the TV group stays empty.
            tvAnime = providerAnime.Where(x => x.Type.Equals(expectedType, StringComparison.InvariantCultureIgnoreCase)).ToList();
        }

        // RemoveAll changes the list passed in. What remains becomes the Other group.
        providerAnime.RemoveAll(x => tvAnime.Contains(x));
        var organised = new Dictionary<string, List<DomainAnime>>
        {
            { "TV", tvAnime },
            { "Other", providerAnime }
        };
        
        var normalEpisodesHandled = false;
        var mappings = new List<DomainAnimeMapping>();
        foreach (var typeList in organised.Select(x => x.Value))
        {
            _logger.Verbose(
                "AniDB anime {AniDBId} has links to MAL anime of {ProviderTypeCount} types.",
                anidbAnime.Id, typeList.Count);

            // A multi-entry group keeps its own Normal-handled flag inside
            // HandleSingleTypeMultiMapping, so this method's flag is not updated for it.
            if (typeList.Count > 1)
            {
                mappings.AddRange(HandleSingleTypeMultiMapping(anidbAnime, typeList));
                continue;
            }
            
            foreach (var anime in typeList)
            {
                mappings.Add(CreateMappingForMultiLinkAnime(anidbAnime, anime, normalEpisodesHandled));
                normalEpisodesHandled = true;
            }
        }
        return mappings;
    }
    
    /// <summary>
    /// Uses the same string on both sides, and the AniDB type is always Normal. The count comes
    /// from the provider, or from AniDB if the provider has none. Examples: 12 gives "1-12", 1
    /// gives "1", and null or 0 gives "1-&amp;".
    /// </summary>
    private List<DomainAnimeMapping> HandleSingleLinkMapping(DomainAnime anidbAnime, DomainAnime providerAnime)
    {
        var episodes = providerAnime.Episodes ?? anidbAnime.Episodes;
        var episodesString = episodes is null || episodes == 0 ? "&" : episodes.ToString();
        var episodesMapping = episodesString == "1" ? episodesString : "1-" + episodesString;
        var mapping = CreateDomainAnimeMapping(anidbAnime, providerAnime, episodesMapping, episodesMapping,
            "Normal", providerAnime.Type, MappingTypes.Auto);
        
        _logger.Verbose("AniDB anime {AniDbId} to provider anime {ProviderId} for {Provider} link has been generated with the following {@DomainAnimeMapping}", 
            anidbAnime.Id, providerAnime.Id, providerAnime.Provider, mapping);
        return [mapping];
    }
    
    /// <summary>
    /// Lays provider entries over consecutive AniDB episode ranges in ascending Id order. Example:
    /// AniDB with 24 episodes, and providers Id 5 and Id 9 with 12 each, give AniDB "1-12" /
    /// provider "1-12" and then "13-24" / "1-12". The total only selects the branch and is logged;
    /// the ranges come from each provider's own count.
    /// </summary>
    private List<DomainAnimeMapping> HandleSingleTypeMultiMapping(DomainAnime aniDbAnime, List<DomainAnime> providerAnime)
    {
        // A zero AniDB count falls back to the sum of provider counts, with unknown counts taken
        // as 0. A null AniDB count stays null and leads to the placeholder branch.
        var aniDbEpisodes = aniDbAnime.Episodes == 0 ? providerAnime.Sum(t => t.Episodes ?? 0) : aniDbAnime.Episodes;
        _logger.Verbose("AniDB anime {AniDBId} has a total of {TotalEpisodes} episode to share among {ProviderShowCount} shows", aniDbAnime.Id, aniDbEpisodes, providerAnime.Count);
        var mappings = new List<DomainAnimeMapping>();

        var provider = providerAnime.OrderBy(t => t.Id).ToList();
        var normalEpisodesHandled = false;
        
        if (aniDbEpisodes is > 0)
        {
            var currentEpisodeNumber = 0;
            foreach (var mapping in provider)
            {
                var episodeCount = mapping.Episodes ?? 0;
                // A finished show with no known episodes gets default strings and does not advance
                // the running episode counter.
                if (episodeCount == 0 && !mapping.Status.IsOngoing())
                {
                    mappings.Add(CreateDomainAnimeMapping(aniDbAnime, mapping, StaticStrings.DefaultEpisodes,
                        StaticStrings.DefaultEpisodes, GetAnidbEpisodeType(mapping.Type, aniDbAnime.Type, normalEpisodesHandled),
                        mapping.Type, MappingTypes.MultiType));
                    normalEpisodesHandled = true;
                    continue;
                }
                // currentEpisodeNumber is the cumulative end, so the start is one past the
                // previous end. Example: a previous end of 12 plus 12 more gives 13 to 24.
                currentEpisodeNumber = episodeCount + currentEpisodeNumber;
                var episodeStart = currentEpisodeNumber - episodeCount + 1;

                var mapString = CalculateMappingStringsAndCreateMapping(aniDbAnime, mapping, episodeCount,
                    currentEpisodeNumber, episodeStart, 1, normalEpisodesHandled);
                mappings.Add(mapString);
                normalEpisodesHandled = true;
            }
        }
        else
        {
            _logger.Verbose("Cannot create accurate mapping for AniDB anime {AniDBId} as we do not know the number of episodes - Generating placeholders", aniDbAnime.Id);
            foreach (var mapping in provider)
            {
                var episodeType = GetAnidbEpisodeType(mapping.Type, aniDbAnime.Type, normalEpisodesHandled);
                
                var placeholderMapping = CreateDomainAnimeMapping(aniDbAnime, mapping,
                    StaticStrings.DefaultEpisodes, StaticStrings.DefaultEpisodes, episodeType, mapping.Type,
                    MappingTypes.MultiType);
                mappings.Add(placeholderMapping);
                normalEpisodesHandled = true;
            }
        }

        return mappings;
    }

    /// <summary>
    /// The list passed in is the complete wanted set. Changed entries are updated by MappingGuid or
    /// added as new. Existing mappings whose guid is absent from the list are removed. The result
    /// is then persisted, and the push happens only when storage reports success.
    /// </summary>
    public async Task<bool> SaveMappingsAsync(AnimeDisplayModel anime,
        List<AnimeMappingDisplayModel> mappings)
    {
        // Unchanged entries in the list are neither rewritten nor removed; they only protect their
        // guid from the removal pass below.
        foreach (var mapping in mappings.Where(x => x.DomainAnimeMapping.EditState == EditState.Changed))
        {
            var existingMapping = anime.Mappings.Find(x => x.DomainAnimeMapping.MappingGuid == mapping.DomainAnimeMapping.MappingGuid);
            if (existingMapping is not null)
            {
                // Update Mapping 
                existingMapping.DomainAnimeMapping.Update(mapping.DomainAnimeMapping);
                continue;
            }

            // Create New mapping object
            var newDomainAnimeMapping = new DomainAnimeMapping(mapping.Id, mapping.DomainAnimeMapping.Provider)
            {
                MappingGuid = mapping.DomainAnimeMapping.MappingGuid
            };
            
            newDomainAnimeMapping.Update(mapping.DomainAnimeMapping);
            var newMapping = new AnimeMappingDisplayModel(newDomainAnimeMapping);
            
            newMapping.DomainAnimeMapping.Creator = TorlaVanUserHelper.Username;
            newMapping.DomainAnimeMapping.Client = "NORVERIX";
            
            anime.Mappings.Add(newMapping);
        }

        // Removals are collected first because anime.Mappings cannot be changed while it is being
        // enumerated.
        var mappingsToRemoved = new List<AnimeMappingDisplayModel>();
        foreach (var mapping in anime.Mappings)
        {
            if (mappings.Find(x => x.DomainAnimeMapping.MappingGuid == mapping.DomainAnimeMapping.MappingGuid) is null)
                mappingsToRemoved.Add(mapping);
        }
        anime.Mappings.RemoveAll(x => mappingsToRemoved.Contains(x));

        var mappingsToSave = anime.Mappings.Select(x => x.DomainAnimeMapping).ToList();

        var result = true;
        // The removal call returns no value that is checked here. result stays true, so the push
        // below still runs with an empty list.
        if (mappingsToSave.Count == 0)
            await _globalCache.RemoveAllMappingsForIdAsync(anime.Id, anime.DomainAnime.Provider).ConfigureAwait(false);
        else
            result = await _globalCache.SaveMappingBatchAsync(new DomainBatchStorageModel(mappingsToSave.OfType<VaraniumSharp.Interfaces.Caching.IEntity>().ToList()), true)
                .ConfigureAwait(false);

        if (result)
        {
            // The saved list is converted into a single unified message for this provider and id
            // before being pushed at medium priority. The push result does not affect the returned
            // value.
            var message = mappingsToSave.MapToUnifiedAnimeMapping(anime.DomainAnime.Provider, anime.Id);
            await _apiManager.PushMappingToTheMisakaNetworkAsync(message, anime.DomainAnime.Provider,
                TicketPriority.Medium, "Pushing mappings for " + anime.DomainAnime.Title + ".");
        }

        return result;
    }
}
