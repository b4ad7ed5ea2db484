namespace NorveRix.Models.Interfaces;

/// <summary>
///     Watches one storage root folder and reports the files created, deleted and renamed in it.
/// </summary>
public interface IRootMonitoringAssistant : IAsyncDisposable
{
    event EventHandler<string>? FileCreated;
    event EventHandler<string>? FileDeleted;
    event EventHandler<string>? FileRenamed;

    bool IsInitialized { get; }

    bool WatcherEnabled { get; }

    void Init(string rootPath);

    /// <summary>
    ///     Whether no other process still holds the file open.
    /// </summary>
    bool IsFileClosed(string filename);

    void SetWatcherState(bool enabled);
}
