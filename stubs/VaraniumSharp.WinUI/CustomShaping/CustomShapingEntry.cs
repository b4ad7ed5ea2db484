// Stand-in for VaraniumSharp.WinUI's custom shaping types (VaraniumSharp is not served here).
using VaraniumSharp.WinUI.Shared.ShapingModule;

namespace VaraniumSharp.WinUI.CustomShaping;

/// <summary>
///     Shaping data a pane defines for itself, as JSON.
/// </summary>
public sealed class CustomShapingData
{
    public string CustomDataJson { get; set; } = string.Empty;
}

public sealed class CustomShapingEntry(string entryType) : ShapingEntry(entryType)
{
    public CustomShapingData? CustomData { get; set; }
}

/// <summary>
///     A stored custom shaping entry.
/// </summary>
public sealed class CustomEntryStorageModel
{
    public string PropertyName { get; set; } = string.Empty;

    public CustomShapingData? CustomData { get; set; }
}
