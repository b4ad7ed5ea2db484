/*
 * Provides shared anime queries for repositories built on the batch repository base, with the
 * concrete subclass choosing the storage table, its queryable and the update-needed rule. Each
 * public method creates its own context from the factory, runs one query and disposes the context
 * when it returns, so no state is carried between calls.
 */
using System.Diagnostics.CodeAnalysis;

using NorveRix.Database.Interfaces;
using NorveRix.Models.Season;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Database.Context;
using Microsoft.EntityFrameworkCore;

using Serilog;

namespace NorveRix.Repository.RepositoryBase;

public abstract class AnimeRepositoryBase<T, TX>(
    IHyperContextFactory hyperContextFactory,
    IPerformanceManager performanceManager,
    ILogger logger,
    DataProviders provider,
    DataTypes dataType) : RepositoryBatchBase<T, TX>(hyperContextFactory, performanceManager, logger, provider, dataType)
    where T : class, IAnimeStorageModel<TX>
    where TX : class, IProviderEntity
{
    /// <summary>
    /// Decides from the read model whether the anime needs refreshing; it receives null when no
    /// matching row exists.
    /// </summary>
    protected abstract bool AnimeUpdateRequiredCheck(TX model);

    public async Task<bool> CheckIfAnimeDataRequiredUpdateAsync(int id)
    {
        await using var hContext = HyperContextFactory.CreateHyperContext();

        // Placeholder rows are excluded, so an id that only has a placeholder row counts as not
        // found.
        var model = await GetMainTableQueryable(GetMainStorageTable(hContext))
            .AsNoTracking()
            .Where(x => !x.IsPlaceholder)
            .FirstOrDefaultAsync(x => x.Id == id)
            .ConfigureAwait(false);

        var readModel = model?.GetReadmodel();
        return AnimeUpdateRequiredCheck(readModel!);
    }

    public async Task<ICollection<int>> GetAnimeIdsForSeasonAsync([NotNull] string season)
    {
        await using var hContext = HyperContextFactory.CreateHyperContext();

        var query = GetMainTableQueryable(GetMainStorageTable(hContext));

        // The to-be-announced season also matches rows with an empty season, so anime without a
        // season are listed under it.
        if (season != StaticStrings.ToBeAnnounced)
        {
            query = query
                .Where(x => x.Season == season);
        }
        else
        {
            query = query
                .Where(x => x.Season == season || x.Season == string.Empty);
        }

        return await query
            .Select(x => x.Id)
            .ToListAsync();
    }

    public async Task<DateTime> GetLastUpdateForShowAsync(int animeId)
    {
        await using var hContext = HyperContextFactory.CreateHyperContext();

        // If no row has this id, FirstOrDefaultAsync yields DateTime.MinValue rather than
        // throwing.
        var dateTime = await GetMainStorageTable(hContext)
            .AsNoTracking()
            .Where(x => x.Id == animeId)
            .Select(x => x.LastUpdate)
            .FirstOrDefaultAsync()
            .ConfigureAwait(false);

        return dateTime;
    }

    public async Task<ICollection<SeasonDetails>> GetSeasonsWithAnimeAsync()
    {
        await using var hContext = HyperContextFactory.CreateHyperContext();

        var resultCollection = new List<SeasonDetails>();
        // Null or empty seasons are filtered out in the database, and the remaining names are
        // grouped in memory so each season appears once.
        var seasonNamesGrouping = await GetMainStorageTable(hContext)
            .AsNoTracking()
            .Where(x => !string.IsNullOrEmpty(x.Season))
            .Select(x => new Tuple<string, int>(x.Season, 0))
            .ToListAsync()
            .ConfigureAwait(false);
        seasonNamesGrouping.GroupBy(x => x.Item1)
        .ToList()
        .ForEach(x => resultCollection.Add(new SeasonDetails(x.Key, x.Sum(t => t.Item2) > 0)));

        // Newest seasons come first, sorted by year and then by month.
        return resultCollection.OrderByDescending(x => x.Year).ThenByDescending(x => x.Month).ToList();
    }
}
