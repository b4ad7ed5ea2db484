/*
 * Stores and queries fingerprint blacklist entries through Entity Framework, on top of a batch
 * repository base that is configured in the constructor. Each public method opens its own context
 * on the UserBlacklistStorage set, queries by fingerprint, and disposes the context when it
 * returns. The protected overrides let the base batch logic find stored rows for incoming domain
 * models, match them up by fingerprint, and create entities for the fingerprints not yet stored.
 */
using NorveRix.Database.Context;
using NorveRix.Database.User.Blacklist;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Enumerations;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Blacklist
{
    /// <summary>
    ///     Repository class for handling blacklist operations.
    /// </summary>
    [AutomaticContainerRegistration(typeof(IBlacklistRepository), ServiceReuse.Singleton)]
    public class BlacklistRepository : RepositoryBatchWithoutPlaceholderBase<
        UserBlacklistStorageModel, DomainBlacklistModel>, IBlacklistRepository
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BlacklistRepository"/> class.
        /// </summary>
        /// <param name="hyperContextFactory">The hyper context factory.</param>
        /// <param name="performanceManager">The performance manager.</param>
        /// <param name="logger">The logger instance.</param>
        public BlacklistRepository(
            IHyperContextFactory hyperContextFactory,
            IPerformanceManager performanceManager,
            ILogger logger) : base(hyperContextFactory, performanceManager, logger, DataProviders.User,
            DataTypes.Blacklist)
        {
            // Turns off placeholder generation for this repository's batch work; it is set right
            // after the base constructor so it applies before any batch call.
            GeneratePlaceholders = false;
        }

        /// <inheritdoc />
        public async Task<bool> DeleteBlacklistEntriesByFingerprintsAsync(List<string> fingerprints)
        {
            // The repository is registered as a singleton, so a fresh context per call keeps
            // contexts from being shared across calls.
            await using HyperContext context = HyperContextFactory.CreateHyperContext();
            // Contains on the list becomes an IN filter; an empty list matches no rows.
            List<UserBlacklistStorageModel> result = await GetMainStorageTable(context)
                .Where(x => fingerprints.Contains(x.Fingerprint))
                .ToListAsync()
                .ConfigureAwait(false);

            // Removes the matched rows outright rather than setting IsDeleted.
            context.RemoveRange(result);
            await context.SaveChangesAsync().ConfigureAwait(false);

            // Always true once the save succeeds, even when no fingerprint matched; failures
            // surface as exceptions instead.
            return true;
        }

        /// <summary>
        ///     Asynchronously retrieves all blacklisted fingerprints.
        /// </summary>
        /// <returns>(List{string}) The list of blacklisted fingerprints.</returns>
        public async Task<List<string>> GetAllBlacklistedFingerprintsAsync()
        {
            await using HyperContext context = HyperContextFactory.CreateHyperContext();
            // Projects to the fingerprint column only, so full entities are neither loaded nor
            // tracked.
            return await GetMainStorageTable(context)
                .Select(x => x.Fingerprint)
                .ToListAsync()
                .ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<List<DomainBlacklistModel>> GetEntriesByFingerprintAsync(List<string> fingerprints)
        {
            await using HyperContext context = HyperContextFactory.CreateHyperContext();
            List<UserBlacklistStorageModel> result = await GetMainStorageTable(context)
                .Where(x => fingerprints.Contains(x.Fingerprint))
                .ToListAsync()
                .ConfigureAwait(false);

            // Fingerprints with no stored row are simply absent from the result, so it can be
            // shorter than the input list.
            return result.Select(x => x.GetReadmodel()).ToList();
        }

        /// <summary>
        ///     Asynchronously checks if a fingerprint is blacklisted.
        /// </summary>
        /// <param name="fingerprint">The fingerprint to check.</param>
        /// <returns>(bool, string) A boolean which indicates whether the fingerprint is blacklisted and a string representing the reason of the blacklist entry.</returns>
        public async Task<(bool, string)> IsFingerprintBlacklistedAsync(string fingerprint)
        {
            await using HyperContext context = HyperContextFactory.CreateHyperContext();
            // If several rows share the fingerprint, the first one returned is used.
            UserBlacklistStorageModel? storageModel = await GetMainStorageTable(context)
                .FirstOrDefaultAsync(x => x.Fingerprint == fingerprint)
                .ConfigureAwait(false);

            // A missing row gives (false, ""); a row with a null Reason gives (true, "").
            return (storageModel is not null, storageModel?.Reason ?? string.Empty);
        }

        /// <inheritdoc />
        protected override UserBlacklistStorageModel CreateNewEntity(DomainBlacklistModel model) =>
            new(model);

        /// <inheritdoc />
        protected override async Task<List<UserBlacklistStorageModel>> GetExistingDatabaseEntriesAsync(
            HyperContext context,
            IEnumerable<DomainBlacklistModel> models)
        {
            // Deferred; the selection runs only when the query below is translated.
            IEnumerable<string> fingerprints = models.Select(x => x.Fingerprint);

            // The update queryable is the whole set, without the IsDeleted filter of
            // GetMainTableQueryable, so rows with IsDeleted set are found here too.
            return await GetMainTableUpdateQueryable(context).Where(x => fingerprints.Contains(x.Fingerprint))
                .ToListAsync()
                .ConfigureAwait(false);
        }

        /// <inheritdoc />
        protected override DbSet<UserBlacklistStorageModel> GetMainStorageTable(HyperContext context) =>
            context.UserBlacklistStorage;

        /// <inheritdoc />
        protected override IQueryable<UserBlacklistStorageModel> GetMainTableQueryable(
            DbSet<UserBlacklistStorageModel> dbSet) => dbSet.AsQueryable().Where(x => x.IsDeleted == null);

        /// <inheritdoc />
        protected override IQueryable<UserBlacklistStorageModel> GetMainTableUpdateQueryable(HyperContext context) =>
            GetMainStorageTable(context);

        /// <inheritdoc />
        protected override DomainBlacklistModel GetMatchingModel(
            IEnumerable<DomainBlacklistModel> models,
            UserBlacklistStorageModel entry) =>
            models.First(x => x.Fingerprint == entry.Fingerprint);

        /// <inheritdoc />
        protected override IEnumerable<DomainBlacklistModel> GetModelsToAdd(
            IEnumerable<DomainBlacklistModel> models,
            IEnumerable<UserBlacklistStorageModel> existingDatabaseEntries)
        {
            // Deferred, so the existing entries are enumerated again for every model checked
            // below.
            IEnumerable<string> existingFingerprints =
                existingDatabaseEntries.Select(x => x.Fingerprint);

            // Example: models A, B, C with B already stored yields A and C; duplicate fingerprints
            // among the models are all kept.
            return models.Where(x =>
                !existingFingerprints.Contains(x.Fingerprint));
        }
    }
}
