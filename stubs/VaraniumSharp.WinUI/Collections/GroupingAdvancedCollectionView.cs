// Stand-in for VaraniumSharp.WinUI's GroupingAdvancedCollectionView (VaraniumSharp is not served here).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using VaraniumSharp.WinUI.Interfaces.Collections;

namespace VaraniumSharp.WinUI.Collections;

/// <summary>
///     Follows a source collection: <see cref="View" /> holds the source's items that pass <see cref="Filter" />,
///     ordered by the sort properties, and <see cref="Groups" /> the same items grouped by the group properties.
///     Properties are read by name; the sort, group and filter modules set them.
/// </summary>
public sealed class GroupingAdvancedCollectionView : IGroupingCollectionView
{
    private readonly Lock _lock = new();
    private readonly IList _source;
    private int _deferrals;
    private List<string> _groupProperties = [];
    private List<(string PropertyName, ListSortDirection Direction)> _sortProperties = [];

    public GroupingAdvancedCollectionView(IList source)
    {
        _source = source;
        if (source is INotifyCollectionChanged observable)
        {
            observable.CollectionChanged += (_, _) => Refresh();
        }

        Refresh();
    }

    public ObservableCollection<object> View { get; } = [];

    /// <summary>
    ///     Empty while no group property is set.
    /// </summary>
    public ObservableCollection<ItemGroup> Groups { get; } = [];

    public Predicate<object>? Filter
    {
        get;
        set
        {
            field = value;
            Refresh();
        }
    }

    public void Add(object item) => _source.Add(item);

    public void Clear() => _source.Clear();

    public IDisposable DeferRefresh()
    {
        Interlocked.Increment(ref _deferrals);
        return new Deferral(this);
    }

    public void GroupBy(List<string> propertyNames)
    {
        _groupProperties = propertyNames;
        Refresh();
    }

    public void SortBy(List<(string PropertyName, ListSortDirection Direction)> sortProperties)
    {
        _sortProperties = sortProperties;
        Refresh();
    }

    /// <summary>
    ///     The value of the item's property of that name; null where the item has none.
    /// </summary>
    public static object? ReadProperty(object item, string propertyName) =>
        item.GetType().GetProperty(propertyName)?.GetValue(item);

    private int Compare(object left, object right)
    {
        foreach (var (propertyName, direction) in _sortProperties)
        {
            var result = Comparer<object?>.Default.Compare(ReadProperty(left, propertyName), ReadProperty(right, propertyName));
            if (result != 0)
            {
                return direction == ListSortDirection.Ascending ? result : -result;
            }
        }

        return 0;
    }

    private void Refresh()
    {
        if (Volatile.Read(ref _deferrals) > 0)
        {
            return;
        }

        lock (_lock)
        {
            var items = _source.Cast<object>().ToList().Where(x => Filter?.Invoke(x) ?? true)
                .OrderBy(x => x, Comparer<object>.Create(Compare)).ToList();
            View.Clear();
            items.ForEach(View.Add);
            Groups.Clear();
            if (_groupProperties.Count == 0)
            {
                return;
            }

            foreach (var group in items.GroupBy(x => string.Join(" / ", _groupProperties.Select(p => ReadProperty(x, p)))))
            {
                Groups.Add(new ItemGroup(group.Key, group));
            }
        }
    }

    /// <summary>
    ///     The items sharing one value of the group properties; shown under its key.
    /// </summary>
    public sealed class ItemGroup(string key, IEnumerable<object> items) : List<object>(items)
    {
        public string Key { get; } = key;

        public override string ToString() => Key;
    }

    private sealed class Deferral(GroupingAdvancedCollectionView view) : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) == 0 && Interlocked.Decrement(ref view._deferrals) == 0)
            {
                view.Refresh();
            }
        }
    }
}
