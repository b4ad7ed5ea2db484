// Stand-in for VaraniumSharp's ObservableCollection extensions (VaraniumSharp is not served here).
using System.Collections.ObjectModel;

namespace VaraniumSharp.Extensions;

public static class ObservableCollectionExtensions
{
    /// <summary>
    ///     Hands the collection to the unhook action while it still holds its items, then clears it.
    /// </summary>
    public static void Clear<T>(this ObservableCollection<T> collection, Action<ObservableCollection<T>> unhookAction)
    {
        unhookAction(collection);
        collection.Clear();
    }
}
