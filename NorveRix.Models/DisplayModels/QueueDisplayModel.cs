using System.Collections.ObjectModel;
using System.ComponentModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A watch queue as the views show it; its anime are loaded when the queue is first opened.
/// </summary>
public sealed class QueueDisplayModel : INotifyPropertyChanged
{
    public QueueDisplayModel(DomainQueueModel domainQueue, DataProviders provider)
    {
        DomainQueue = domainQueue;
        Provider = provider;
    }

    public DomainQueueModel DomainQueue { get; }

    public int Id => DomainQueue.Id;

    /// <summary>
    ///     Set while something is dragged over the queue.
    /// </summary>
    public bool IsHovered { get; set; }

    /// <summary>
    ///     Set once the queue's anime are loaded.
    /// </summary>
    public bool IsPopulated { get; private set; }

    /// <summary>
    ///     The provider whose anime the queue shows.
    /// </summary>
    public DataProviders Provider { get; }

    /// <summary>
    ///     Set while a view shows the queue's anime, so they are kept loaded.
    /// </summary>
    public bool QueueBeingViewed { get; set; }

    public ObservableCollection<AnimeDisplayModel> QueueEntries { get; } = [];

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Drops the loaded anime, so they are loaded again when the queue is next opened.
    /// </summary>
    public void ClearQueueEntries()
    {
        QueueEntries.Clear();
        IsPopulated = false;
    }

    /// <summary>
    ///     Puts the anime at the index, or at the end for an index past it, in the shown and in the stored queue.
    /// </summary>
    public void InsertQueueEntry(AnimeDisplayModel anime, int index)
    {
        QueueEntries.Insert(Math.Min(index, QueueEntries.Count), anime);
        var entry = new DomainQueueEntry();
        entry.ProviderContainer[anime.DomainAnime.Provider] = new DomainQueueEntryDetails
        {
            EpisodeDurationInSeconds = (anime.DomainAnime.DurationInMinutes ?? 0) * 60L,
            Episodes = anime.DomainAnime.Episodes ?? 0,
            ProviderId = anime.Id
        };
        entry.UpdateEntry(anime.UserData, anime.DomainAnime.Provider);
        DomainQueue.QueueEntries.Insert(Math.Min(index, DomainQueue.QueueEntries.Count), entry);
        DomainQueue.CalculateQueueStats(Provider);
    }

    /// <summary>
    ///     Puts the stored queue's entries in the order of the shown ones; entries not shown keep their order at the end.
    /// </summary>
    public void MatchDomainQueueWithDisplayQueue()
    {
        var shownIds = QueueEntries.Select(x => x.Id).ToList();
        DomainQueue.QueueEntries = DomainQueue.QueueEntries
            .OrderBy(x => x.ProviderContainer.TryGetValue(Provider, out var details) && shownIds.Contains(details.ProviderId)
                ? shownIds.IndexOf(details.ProviderId)
                : int.MaxValue)
            .ToList();
    }

    public void PopulateQueueEntries(List<AnimeDisplayModel> anime)
    {
        QueueEntries.Clear();
        foreach (var entry in anime)
        {
            QueueEntries.Add(entry);
        }

        IsPopulated = true;
    }

    public void RemoveQueueEntry(AnimeDisplayModel anime)
    {
        QueueEntries.Remove(anime);
        DomainQueue.QueueEntries.RemoveAll(x =>
            x.ProviderContainer.TryGetValue(anime.DomainAnime.Provider, out var details) && details.ProviderId == anime.Id);
        DomainQueue.CalculateQueueStats(Provider);
    }
}
