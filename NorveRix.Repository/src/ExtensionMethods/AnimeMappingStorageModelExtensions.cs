/*
 * Extension methods that choose the id column of an anime mapping row from a data provider: AniDB
 * rows use AniDbId and AniList rows use AniListId. Each filter also requires the row's Provider to
 * equal the requested provider, so a row whose id matches but which belongs to another provider is
 * left out. Any other provider throws InvalidOperationException, except in GetProviderId, which
 * throws ArgumentOutOfRangeException. The IQueryable versions stay expression trees for a database
 * query, while the IEnumerable version filters in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveRix.Database.AnimeMapping;
using NorveRix.Models.Enumerations;

namespace NorveRix.Repository.ExtensionMethods;

public static class AnimeMappingStorageModelExtensions
{
    /// <summary>
    /// Example: providerId 5 with DataProviders.AniList keeps only rows where AniListId is 5 and
    /// Provider is AniList. The switch runs when the method is called, so an unsupported provider
    /// throws at once rather than when the query executes.
    /// </summary>
    public static IQueryable<AnimeMappingStorageModel> GetEntriesForAppropriateProvider(
        this IQueryable<AnimeMappingStorageModel> dbQuery, int providerId, DataProviders provider) =>
        provider switch
        {
            DataProviders.Anidb => dbQuery.Where(x => x.AniDbId == providerId && x.Provider == provider),
            DataProviders.AniList => dbQuery.Where(x => x.AniListId == providerId && x.Provider == provider),
            _ => throw new InvalidOperationException($"{provider} is not supported for mappings")
        };

    /// <summary>
    /// Like GetEntriesForAppropriateProvider for a list of ids: the Provider value must match too.
    /// An empty id list matches nothing.
    /// </summary>
    public static IQueryable<AnimeMappingStorageModel> GetEntriesForAppropriateProviderIds(
        this IQueryable<AnimeMappingStorageModel> dbQuery, List<int> providerIds, DataProviders provider) =>
        provider switch
        {
            DataProviders.Anidb => dbQuery.Where(x => providerIds.Contains(x.AniDbId) && x.Provider == provider),
            DataProviders.AniList => dbQuery.Where(x => providerIds.Contains(x.AniListId) && x.Provider == provider),
            _ => throw new InvalidOperationException($"{provider} is not supported for mappings")
        };

    /// <summary>
    /// In-memory counterpart of GetEntriesForAppropriateProvider; Where is deferred, so the
    /// predicate runs only when the result is enumerated, but an unsupported provider still throws
    /// immediately.
    /// </summary>
    public static IEnumerable<AnimeMappingStorageModel> GetEntriesForAppropriateProviderIs(
        this IEnumerable<AnimeMappingStorageModel> entries, int providerId, DataProviders provider) =>
        provider switch
        {
            DataProviders.Anidb => entries.Where(x => x.AniDbId == providerId && x.Provider == provider),
            DataProviders.AniList => entries.Where(x => x.AniListId == providerId && x.Provider == provider),
            _ => throw new InvalidOperationException($"{provider} is not supported for mappings")
        };

    public static int GetProviderId(this AnimeMappingStorageModel self, DataProviders provider) =>
        provider switch
        {
            DataProviders.Anidb => self.AniDbId,
            DataProviders.AniList => self.AniListId,
            _ => throw new ArgumentOutOfRangeException(nameof(provider), provider, null)
        };

    /// <summary>
    /// The returned ints are AniDB ids or AniList ids depending on the provider argument, so
    /// callers must compare them against ids of that same provider.
    /// </summary>
    public static IQueryable<int> SelectCorrectProviderId(this IQueryable<AnimeMappingStorageModel> dbQuery, DataProviders provider) =>
        provider switch
        {
            DataProviders.Anidb => dbQuery.Select(x => x.AniDbId),
            DataProviders.AniList => dbQuery.Select(x => x.AniListId),
            _ => throw new InvalidOperationException($"{provider} is not supported for mappings")
        };
}
