using NorveRix.Models.Enumerations;

namespace NorveRix.Models.FileProcessing.Payloads.Components;

/// <summary>
///     Where an imported file goes: the root, the folder under it and the file name.
/// </summary>
public sealed class TargetDetails
{
    public TargetDetails(RootType rootType, int rootId, string targetFolder)
    {
        RootType = rootType;
        RootId = rootId;
        TargetFolder = targetFolder;
    }

    public int RootId { get; }

    public RootType RootType { get; }

    public string TargetFilename { get; set; } = string.Empty;

    public string TargetFolder { get; }

    /// <summary>
    ///     Set once the file carries its target file name.
    /// </summary>
    public bool WasRenamed { get; set; }

    public string GetTargetPath()
    {
        return Path.Combine(TargetFolder, TargetFilename);
    }
}
