/*
 * Applies stored filter, grouping and sort settings to the shaping modules passed in. Each method
 * takes one module and its list of storage entries, and passes the entries' property names on in
 * list order.
 */
using System.Diagnostics.CodeAnalysis;

using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.SortModule;

namespace NorveRix.Controls.Shared.ShapingHelper;

[ExcludeFromCodeCoverage]
public static class ShapingHelper
{
    public static void InitFilters(FilterablePropertyModule filterablePropertyModule, List<FilterEntryStorageModel> filterEntries)
    {
        filterablePropertyModule.ApplyFilters(filterEntries);
    }

    public static void InitGroupOrder(GroupingPropertyModule groupingPropertyModule, List<GroupEntryStorageModel> groupEntries)
    {
        groupingPropertyModule.ShapeByMultipleProperties(
            [.. groupEntries.Select(x => x.PropertyName)]);
    }

    public static void InitSortOrder(SortablePropertyModule sortablePropertyModule, List<SortEntryStorageModel> sortEntries)
    {
        // Sort directions are copied onto the module's matching entries before
        // ShapeByMultipleProperties runs, so shaping uses the stored directions. A stored name
        // with no match keeps the module's own direction, but it is still passed to the shaping
        // call below.
        foreach (var entry in sortEntries)
        {
            var correspondingEntry = sortablePropertyModule.AvailableShapingEntries.FirstOrDefault(x => x.PropertyName == entry.PropertyName) as SortableShapingEntry;

            if (correspondingEntry is not null)
                correspondingEntry.SortDirection = entry.SortDirection;
        }

        sortablePropertyModule.ShapeByMultipleProperties(
            [.. sortEntries.Select(x => x.PropertyName)]);
    }
}
