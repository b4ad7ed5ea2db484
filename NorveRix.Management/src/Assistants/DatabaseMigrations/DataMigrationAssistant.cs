/*
 * Runs each registered data-migration worker whose id is not yet in the stored MigrationOptions,
 * timing and logging each one. It records the ids of the workers that succeed and saves the
 * options once, after all pending workers have run.
 */
using System.Diagnostics;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.SettingPersistence;
using Serilog;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Assistants.DatabaseMigrations;

[AutomaticContainerRegistration(typeof(DataMigrationAssistant))]
public sealed class DataMigrationAssistant
{
    private readonly ILogger                 _logger;
    private readonly ISettingManager         _settingManager;
    private readonly IDataMigrationWorker[]  _workers;

    public DataMigrationAssistant(IDataMigrationWorker[] workers, ISettingManager settingManager, ILogger logger)
    {
        _workers = workers;
        _settingManager = settingManager;
        _logger = logger.ForContext<DataMigrationAssistant>();
    }

    public async Task HandleMigrationAsync()
    {
        var options = await RetrieveSettingsAsync().ConfigureAwait(false);

        // Completion is tracked by MigrationId. A worker whose id is already recorded is skipped
        // on every later run.
        var workers = _workers.Where(x => !options.ExecutedMigrations.Contains(x.MigrationId)).ToList();
        _logger.Information("There are {WorkerCount} data migrations that need to be run", workers.Count);

        // Returning here also skips the save when nothing is pending.
        if (workers.Count == 0)
            return;

        foreach (var worker in workers)
        {
            var stopWatch = Stopwatch.StartNew();
            var success   = await worker.RunMigrationAsync().ConfigureAwait(false);
            stopWatch.Stop();

            _logger.Information("Migration {MigrationId} took {MigrationTime} to execute and completed successfully {Success}",
                                worker.MigrationId,
                                stopWatch.Elapsed,
                                success);

            // Failed migrations are not recorded, so they are tried again on the next call.
            if (success)
                options.ExecutedMigrations.Add(worker.MigrationId);
        }

        // The save happens only after the loop. If a worker throws, the ids recorded earlier in
        // this run are not persisted, and those migrations run again next time.
        await SaveSettingsAsync(options).ConfigureAwait(false);
    }

    private async Task<MigrationOptions> RetrieveSettingsAsync()
    {
        return await _settingManager.LoadSettingsAsync<MigrationOptions>(MigrationOptions.SettingName)
                                    .ConfigureAwait(false)
            ?? new MigrationOptions();
    }

    private async Task SaveSettingsAsync(MigrationOptions options)
    {
        var model = new DomainSettingModel(MigrationOptions.SettingName);
        model.SetValue(options);

        await _settingManager.SaveSettingsAsync(model).ConfigureAwait(false);
    }
}
