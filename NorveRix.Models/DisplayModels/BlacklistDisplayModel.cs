/*
 * Wraps one stored blacklist entry for the views, passing its id through and offering a
 * property-changed event for binding.
 */
using System.ComponentModel;
using NorveRix.Models.Blacklist;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A blacklist entry as the views show it.
/// </summary>
public sealed class BlacklistDisplayModel : INotifyPropertyChanged, ICacheEntry
{
    public BlacklistDisplayModel(DomainBlacklistModel domainBlacklistModel)
    {
        DomainBlacklistModel = domainBlacklistModel;
    }

    public DomainBlacklistModel DomainBlacklistModel { get; }

    /// <summary>
    /// Read from the wrapped entry on each access, not stored separately.
    /// </summary>
    public int Id => DomainBlacklistModel.Id;

    public event PropertyChangedEventHandler? PropertyChanged;
}
