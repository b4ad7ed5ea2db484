// Stand-in for VaraniumSharp.WinUI's sort module (VaraniumSharp is not served here).
using System.ComponentModel;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.Attributes.Shaping;
using VaraniumSharp.WinUI.Collections;
using VaraniumSharp.WinUI.Shared.ShapingModule;

namespace VaraniumSharp.WinUI.SortModule;

/// <summary>
///     Marks a property a list can be sorted by.
/// </summary>
public sealed class SortablePropertyAttribute : ShapingPropertyAttribute;

public sealed class SortableShapingEntry() : ShapingEntry("SortEntry")
{
    public ListSortDirection SortDirection { get; set; }
}

/// <summary>
///     A stored sort: the property and its direction.
/// </summary>
public sealed class SortEntryStorageModel
{
    public string PropertyName { get; set; } = string.Empty;

    public ListSortDirection SortDirection { get; set; }
}

/// <summary>
///     Sorts the collection view by properties marked <see cref="SortablePropertyAttribute" />.
/// </summary>
public sealed class SortablePropertyModule(GroupingAdvancedCollectionView collectionView)
    : ShapingPropertyModuleBase<SortablePropertyAttribute>(collectionView)
{
    /// <summary>
    ///     Unless set, generating the entries sorts the view by all of them, in the order found.
    /// </summary>
    public bool DisableDefaultShaping { get; set; }

    /// <summary>
    ///     Sorts by the properties, the first one first, each in its entry's direction (ascending without an entry).
    /// </summary>
    public void ShapeByMultipleProperties(List<string> propertyNames) =>
        CollectionView.SortBy([.. propertyNames.Select(name => (name,
            (AvailableShapingEntries.Find(x => x.PropertyName == name) as SortableShapingEntry)?.SortDirection ??
            ListSortDirection.Ascending))]);

    protected override ShapingEntry CreateEntry() => new SortableShapingEntry();

    protected override void OnEntriesGenerated()
    {
        if (!DisableDefaultShaping)
        {
            ShapeByMultipleProperties([.. AvailableShapingEntries.Select(x => x.PropertyName)]);
        }
    }
}

/// <summary>
///     The pane that holds the sort module (a plain stand-in: it shows nothing).
/// </summary>
public sealed class SortControl : UserControl
{
    public SortablePropertyModule? SortablePropertyModule { get; set; }
}
