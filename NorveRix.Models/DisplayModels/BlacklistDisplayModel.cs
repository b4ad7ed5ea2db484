using System.ComponentModel;
using NorveRix.Models.Blacklist;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A blacklist entry as the views show it.
/// </summary>
public sealed class BlacklistDisplayModel : INotifyPropertyChanged
{
    public BlacklistDisplayModel(DomainBlacklistModel domainBlacklistModel)
    {
        DomainBlacklistModel = domainBlacklistModel;
    }

    public DomainBlacklistModel DomainBlacklistModel { get; }

    public event PropertyChangedEventHandler? PropertyChanged;
}
