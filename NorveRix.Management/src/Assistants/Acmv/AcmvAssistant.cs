/*
 * Keeps an in-memory collection of ACMV records, each a JSON file with the .acmv extension in a
 * storage directory, and adds to it as new records are written. The constructor starts loading the
 * directory in the background without awaiting it. GetAcmvFiles waits on a semaphore until that
 * load finishes, then filters by fingerprint and size. Both loading and writing go through
 * AddAcmvFile, which drops records matching an existing one on fingerprint, size and XxHash.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Settings.DataPaths;
using Serilog;
using System.Collections.Concurrent;
using System.Text.Json;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Wrappers;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Assistants.Acmv;

[AutomaticContainerRegistration(typeof(IAcmvAssistant), ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public sealed class AcmvAssistant : IAcmvAssistant
{
    private readonly ConcurrentBag<AcmvFile> _acmvFiles;
    private readonly DataPathHelper _dataPathHelper;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;
    /// <summary>
    /// Starts at zero so Wait blocks until the loader's single Release; each waiter releases again
    /// after waking, so blocked callers are let through one after another.
    /// </summary>
    private readonly SemaphoreSlim _padlock = new SemaphoreSlim(0);
    private bool _acmvFilesLoaded;

    public AcmvAssistant (DataPathHelper dataPathHelper,
        ILogger logger,
        IFileWrapper fileWrapper,
        IDirectoryWrapper directoryWrapper)
    {
        _dataPathHelper = dataPathHelper;
        _fileWrapper = fileWrapper;
        _directoryWrapper = directoryWrapper;

        _logger = logger.ForContext<AcmvAssistant>();
        _acmvFiles = new ConcurrentBag<AcmvFile>();

        // Not awaited: construction returns at once while files load on a pool thread.
        _ = Task.Run(LoadAcmvFilesAsync);
    }

    public List<AcmvFile> GetAcmvFiles (string fingerprint, long size)
    {
        if (!_acmvFilesLoaded)
        {
            _logger.Debug("Blocked ACMV retrieval while ACMV files are being loaded");
            try
            {
                _padlock.Wait();
            }
            finally
            {
                // Hands the one permit on to the next blocked caller; without it only the first
                // waiter would ever wake.
                _padlock.Release();
            }
        }

        // Two records with the same fingerprint and size but different XxHash are both returned.
        return _acmvFiles.Where(x => x.Fingerprint == fingerprint && x.Size == size).ToList();
    }

    public async Task WriteAcmvFileAsync (NorveRix.Models.Interfaces.IFileAddPayload payload)
    {
        AcmvFile acmvFile = new AcmvFile(payload);

        string jsonOutput = JsonSerializer.Serialize(acmvFile, AcmvFileJsonContext.Default.AcmvFile);
        // A fresh GUID name means every call writes a new file, even when AddAcmvFile then drops
        // the record as a duplicate in memory.
        await _fileWrapper.WriteAllTextAsync(Path.Combine(_dataPathHelper.AcmvStoragePath, $"{Guid.NewGuid()}.acmv"),
                jsonOutput)
            .ConfigureAwait(false);

        AddAcmvFile(acmvFile);
    }

    private void AddAcmvFile (AcmvFile? acmv)
    {
        // Null comes from deserializing a file whose JSON is the literal null and is ignored.
        if (acmv != null &&
            !_acmvFiles.Any(x => x.Fingerprint == acmv.Fingerprint && x.Size == acmv.Size && x.XxHash == acmv.XxHash))
        {
            _acmvFiles.Add(acmv);
        }
    }

    private async Task LoadAcmvFilesAsync()
    {
        try
        {
            _directoryWrapper.CreateDirectory(_dataPathHelper.AcmvStoragePath);

            List<string> files = _directoryWrapper.EnumerateFiles(_dataPathHelper.AcmvStoragePath)
                .Where(x => x.EndsWith(".acmv"))
                .ToList();

            foreach (string file in files)
            {
                // Per-file try, so a bad file is logged and skipped without stopping the rest.
                try
                {
                    string jsonData = await _fileWrapper.ReadAllTextAsync(file).ConfigureAwait(false);

                    if (!string.IsNullOrEmpty(jsonData))
                    {
                        AcmvFile? acmvFile =
                            JsonSerializer.Deserialize(jsonData, AcmvFileJsonContext.Default.AcmvFile);
                        AddAcmvFile(acmvFile);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Failed to load ACMV file {File}", file);
                }
            }
        }
        finally
        {
            // In finally so waiters are released even if creating or listing the directory throws;
            // the flag lets later callers skip the wait.
            _acmvFilesLoaded = true;
            _padlock.Release();
        }
    }
}
