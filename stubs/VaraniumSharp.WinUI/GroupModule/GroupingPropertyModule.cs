// Stand-in for VaraniumSharp.WinUI's group module (VaraniumSharp is not served here).
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using VaraniumSharp.Attributes.Shaping;
using VaraniumSharp.WinUI.Collections;
using VaraniumSharp.WinUI.Shared.ShapingModule;

namespace VaraniumSharp.WinUI.GroupModule;

/// <summary>
///     Marks a property a list can be grouped by.
/// </summary>
public sealed class GroupingPropertyAttribute : ShapingPropertyAttribute;

/// <summary>
///     A stored grouping property.
/// </summary>
public sealed class GroupEntryStorageModel
{
    public string PropertyName { get; set; } = string.Empty;
}

/// <summary>
///     Groups the collection view by properties marked <see cref="GroupingPropertyAttribute" /> and shows the view in
///     the grid: its items, or its groups under their keys once grouped. Without a grid (no UI runs) only the view is
///     grouped.
/// </summary>
public sealed class GroupingPropertyModule : ShapingPropertyModuleBase<GroupingPropertyAttribute>
{
    private readonly GridView? _gridView;

    /// <summary>
    ///     Without a grid (no UI runs) only the collection view is shaped.
    /// </summary>
    public GroupingPropertyModule(GroupingAdvancedCollectionView collectionView, GridView? gridView) : base(collectionView)
    {
        _gridView = gridView;
        _gridView?.ItemsSource = collectionView.View;
    }

    /// <summary>
    ///     Groups by the values of the properties together; no properties ungroups.
    /// </summary>
    public void ShapeByMultipleProperties(List<string> propertyNames)
    {
        CollectionView.GroupBy(propertyNames);
        if (_gridView is null)
        {
            return;
        }

        if (propertyNames.Count == 0)
        {
            _gridView.ItemsSource = CollectionView.View;
            return;
        }

        if (_gridView.GroupStyle.Count == 0)
        {
            _gridView.GroupStyle.Add(new GroupStyle());
        }

        _gridView.ItemsSource = new CollectionViewSource { IsSourceGrouped = true, Source = CollectionView.Groups }.View;
    }

    protected override ShapingEntry CreateEntry() => new("GroupEntry");
}

/// <summary>
///     The pane that holds the group module (a plain stand-in: it shows nothing).
/// </summary>
public sealed class GroupControl : UserControl
{
    public GroupingPropertyModule? GroupingPropertyModule { get; set; }
}
