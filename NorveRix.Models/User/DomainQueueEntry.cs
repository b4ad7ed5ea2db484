using NorveRix.Models.Enumerations;

namespace NorveRix.Models.User;

/// <summary>
///     One anime in a watch queue, with what the queue totals need of it per provider.
/// </summary>
public sealed class DomainQueueEntry
{
    public Dictionary<DataProviders, DomainQueueEntryDetails> ProviderContainer { get; set; } = [];

    /// <summary>
    ///     Takes the user's progress, and the episode count once known, from the user data of the provider.
    /// </summary>
    public void UpdateEntry(UserData userData, DataProviders provider)
    {
        var details = ProviderContainer[provider];
        details.EpisodesWatched = userData.EpisodesWatched;
        details.Episodes = userData.ExpectedEpisodes ?? details.Episodes;
    }
}
