using System;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.WinUI.Collections;
using VaraniumSharp.WinUI.CustomShaping;
using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.SortModule;

namespace NorveRix.Controls.Interfaces.Context;

/// <summary>
/// Defines what shaping of collections is
/// </summary>
public interface IShapingContext : IAsyncDisposable
{
    /// <summary>
    /// Gets the collection view
    /// </summary>
    GroupingAdvancedCollectionView CollectionView { get; }

    /// <summary>
    /// Gets the filtering property module
    /// </summary>
    FilterablePropertyModule FilterablePropertyModule { get; }

    /// <summary>
    /// Gets the grouping property module
    /// </summary>
    GroupingPropertyModule GroupingPropertyModule { get; }

    /// <summary>
    /// Gets the sorting property module
    /// </summary>
    SortablePropertyModule SortablePropertyModule { get; }

    /// <summary>
    /// Initializes Shaping Collection UI
    /// </summary>
    /// <param name="sortingGrid">The grid that the sorting controls are placed upon</param>
    Task InitAsync(GridView sortingGrid);
}
