using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.DisplayModels;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.HelperFunctions;

/// <summary>
///     Helper class to remove references in the global cache when the ObservableCollection is cleared
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(ObservableCollectionUnhooking))]
public sealed class ObservableCollectionUnhooking
{
    private readonly IGlobalCache _globalCache;

    public ObservableCollectionUnhooking(IGlobalCache globalCache)
    {
        _globalCache = globalCache;
    }

    /// <summary>
    ///     This action will be called when the observable collection is cleared
    /// </summary>
    /// <param name="collection">Specifies the observable collection</param>
    public void UnhookAction(ObservableCollection<AnimeDisplayModel> collection)
    {
        // Every entry is released once per appearance in the collection, so this must run before
        // the collection is emptied or no ids remain to release.
        foreach (var anime in collection)
        {
            _globalCache.EntryNoLongerUsed(anime.Id);
        }
    }
}
