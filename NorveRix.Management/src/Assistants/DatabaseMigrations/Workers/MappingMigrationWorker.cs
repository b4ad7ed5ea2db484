/*
 * Migration that reads every anime-mapping record by id and writes the batch back through the
 * repository's add-or-update path. It reports the repository's success result.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Repository.Interfaces.AnimeMapping;

namespace NorveRix.Management.Assistants.DatabaseMigrations.Workers;

public sealed class MappingMigrationWorker : IDataMigrationWorker
{
    private readonly IAnimeMappingRepository _repository;

    public MappingMigrationWorker(IAnimeMappingRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// This fixed Guid is the key stored in ExecutedMigrations. Changing it would make the
    /// migration run again.
    /// </summary>
    public Guid MigrationId => Guid.Parse("ad4e9cfb-51a9-49ea-a7f2-e416c47f4975");

    public async Task<bool> RunMigrationAsync()
    {
        var ids = (await _repository.GetAllIdsAsync().ConfigureAwait(false)).ToList();

        // An empty repository counts as success, so the id is recorded and the migration is not
        // retried.
        if (ids.Count == 0)
            return true;

        var models = await _repository.GetBatchAsync(ids).ConfigureAwait(false);

        return await _repository.BatchAddOrUpdateAsync(models.ToList()).ConfigureAwait(false);
    }
}
