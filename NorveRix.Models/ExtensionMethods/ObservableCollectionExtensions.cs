using System.Collections.ObjectModel;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Keeps bound collections in order through the changes the views see (insert, remove, move).
/// </summary>
public static class ObservableCollectionExtensions
{
    /// <summary>
    ///     Inserts the item before the first item that the comparison puts after it, or at the end.
    /// </summary>
    public static void InsertSorted<T>(this ObservableCollection<T> collection, T item, Comparison<T> comparison)
    {
        for (var index = 0; index < collection.Count; index++)
        {
            if (comparison(item, collection[index]) < 0)
            {
                collection.Insert(index, item);
                return;
            }
        }

        collection.Add(item);
    }

    /// <summary>
    ///     Takes the item out and inserts it again at its sorted place, so the views see it removed and added.
    /// </summary>
    public static void MoveToSortedPosition<T>(this ObservableCollection<T> collection, T item, Comparison<T> comparison)
    {
        collection.Remove(item);
        collection.InsertSorted(item, comparison);
    }

    /// <summary>
    ///     Orders the collection in place by the key (stable), moving the items it holds.
    /// </summary>
    public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector)
    {
        var sorted = collection.OrderBy(keySelector).ToList();
        for (var index = 0; index < sorted.Count; index++)
        {
            var currentIndex = collection.IndexOf(sorted[index]);
            if (currentIndex != index)
            {
                collection.Move(currentIndex, index);
            }
        }
    }
}
