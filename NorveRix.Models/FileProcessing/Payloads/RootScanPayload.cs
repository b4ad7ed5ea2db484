namespace NorveRix.Models.FileProcessing.Payloads;

/// <summary>
///     What a scan of a storage root found: the paths to add, rename, remove and blacklist.
/// </summary>
public sealed class RootScanPayload
{
    public List<string> FilesToAdd { get; } = [];

    public List<string> FilesToBlacklist { get; } = [];

    public List<string> FilesToRemove { get; } = [];

    public List<string> FilesToRename { get; } = [];
}
