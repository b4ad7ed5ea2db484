/*
 * Base for shaping contexts that wrap an observable collection in a grouping collection view and
 * attach sort, filter and group modules to it. Derived classes implement the public
 * InitAsync(GridView) and call the protected generic InitAsync with their collection and the types
 * whose properties feed each module. Each view and module property raises PropertyChanged when a
 * different instance is assigned, so bindings pick up the new objects.
 */
using NorveRix.Controls.Interfaces.Context;
using NorveRix.Models.Interfaces;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using VaraniumSharp.WinUI.Collections;
using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.Interfaces.Collections;
using VaraniumSharp.WinUI.SortModule;
using NorveRix.Models;
using System.Collections.ObjectModel;
using VaraniumSharp.Attributes.Shaping;
using VaraniumSharp.Interfaces.Caching;
namespace NorveRix.Controls.Shared.UiBases;

[ExcludeFromCodeCoverage]
public abstract class FullShapingContextBase : ContextBase, IShapingContext
{
    protected FullShapingContextBase(DispatcherQueueHelper dispatcherQueueHelper) : base(dispatcherQueueHelper) { }

    public abstract Task InitAsync(GridView sortingGrid);

    /// <summary>
    /// Null until the generic InitAsync runs, so reading CollectionView or the module properties
    /// before then gives null.
    /// </summary>
    private GroupingAdvancedCollectionView _collectionView = null!;

    public GroupingAdvancedCollectionView CollectionView
    {
        get => this._collectionView;
        private set
        {
            // Assigning the same instance again raises no change notification.
            if (Equals(this._collectionView, value)) return;
            this._collectionView = value;
            this.OnPropertyChanged();
        }
    }

    private FilterablePropertyModule _filterablePropertyModule = null!;

    public FilterablePropertyModule FilterablePropertyModule
    {
        get => this._filterablePropertyModule;
        private set
        {
            if (Equals(this._filterablePropertyModule, value)) return;
            this._filterablePropertyModule = value;
            this.OnPropertyChanged();
        }
    }

    private GroupingPropertyModule _groupingPropertyModule = null!;

    public GroupingPropertyModule GroupingPropertyModule
    {
        get => this._groupingPropertyModule;
        private set
        {
            if (Equals(this._groupingPropertyModule, value)) return;
            this._groupingPropertyModule = value;
            this.OnPropertyChanged();
        }
    }

    private SortablePropertyModule _sortablePropertyModule = null!;

    public SortablePropertyModule SortablePropertyModule
    {
        get => this._sortablePropertyModule;
        private set
        {
            if (Equals(this._sortablePropertyModule, value)) return;
            this._sortablePropertyModule = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Disposes of nothing itself and only suppresses finalization. Derived contexts can override
    /// it to release their own resources.
    /// </summary>
    public virtual ValueTask DisposeAsync()
    {
        GC.SuppressFinalize(this);
        return ValueTask.CompletedTask;
    }

    protected Task InitAsync<T>(ObservableCollection<T> collection, GridView sortingGrid, Type[] sortableTypes, Type[] filteringTypes, Type[] groupingTypes)
        where T : ICacheEntry
    {
        // The view is created first because each module below is built on it.
        CollectionView = new GroupingAdvancedCollectionView(collection);

        // DisableDefaultShaping is set on the sorting module only, before its entries are
        // generated from the sortable types.
        SortablePropertyModule = new SortablePropertyModule(CollectionView)
        {
            DisableDefaultShaping = true
        };
        SortablePropertyModule.GenerateShapingEntries(sortableTypes);

        FilterablePropertyModule = new FilterablePropertyModule(CollectionView);
        FilterablePropertyModule.GenerateShapingEntries(filteringTypes);

        // Only the grouping module also receives the grid passed in by the caller.
        GroupingPropertyModule = new GroupingPropertyModule(CollectionView, sortingGrid);
        GroupingPropertyModule.GenerateShapingEntries(groupingTypes);

        // All the work is synchronous, so a completed task is returned.
        return Task.CompletedTask;
    }
}
