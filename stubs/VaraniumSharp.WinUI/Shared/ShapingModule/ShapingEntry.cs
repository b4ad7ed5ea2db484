// Stand-in for VaraniumSharp.WinUI's ShapingEntry (VaraniumSharp is not served here).
namespace VaraniumSharp.WinUI.Shared.ShapingModule;

/// <summary>
///     A property a list can be shaped by, with the header and tooltip the shaping controls show for it.
/// </summary>
public class ShapingEntry(string entryType)
{
    /// <summary>
    ///     The kind of shaping the entry is for.
    /// </summary>
    public string EntryType { get; } = entryType;

    public string PropertyName { get; set; } = string.Empty;

    public string Header { get; set; } = string.Empty;

    public string Tooltip { get; set; } = string.Empty;
}
