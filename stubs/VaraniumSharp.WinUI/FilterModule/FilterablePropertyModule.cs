// Stand-in for VaraniumSharp.WinUI's filter module (VaraniumSharp is not served here).
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.Attributes.Shaping;
using VaraniumSharp.WinUI.Collections;
using VaraniumSharp.WinUI.Shared.ShapingModule;

namespace VaraniumSharp.WinUI.FilterModule;

/// <summary>
///     Marks a property a list can be filtered by.
/// </summary>
public sealed class FilterablePropertyAttribute : ShapingPropertyAttribute;

/// <summary>
///     A stored filter: the property and the text its value must contain.
/// </summary>
public sealed class FilterEntryStorageModel
{
    public string PropertyName { get; set; } = string.Empty;

    public string FilterValue { get; set; } = string.Empty;
}

/// <summary>
///     Filters the collection view by properties marked <see cref="FilterablePropertyAttribute" />.
/// </summary>
public sealed class FilterablePropertyModule(GroupingAdvancedCollectionView collectionView)
    : ShapingPropertyModuleBase<FilterablePropertyAttribute>(collectionView)
{
    /// <summary>
    ///     Keeps the items whose value of each filter's property contains its text, ignoring case; no filters keep all.
    /// </summary>
    public void ApplyFilters(List<FilterEntryStorageModel> filterEntries) =>
        CollectionView.Filter = filterEntries.Count == 0
            ? null
            : item => filterEntries.TrueForAll(entry =>
                (GroupingAdvancedCollectionView.ReadProperty(item, entry.PropertyName)?.ToString() ?? string.Empty)
                .Contains(entry.FilterValue, StringComparison.OrdinalIgnoreCase));

    protected override ShapingEntry CreateEntry() => new("FilterEntry");
}

/// <summary>
///     The pane that holds the filter module (a plain stand-in: it shows nothing).
/// </summary>
public sealed class FilterControl : UserControl
{
    public FilterablePropertyModule? FilterablePropertyModule { get; set; }
}
