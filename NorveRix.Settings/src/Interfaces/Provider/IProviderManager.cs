/*
 * Contract for picking among the supported data providers. It exposes the selected and displayed
 * provider, a save-button state and an asynchronous save, with change notification.
 */
using System.ComponentModel;

using NorveRix.Models.Enumerations;

namespace NorveRix.Settings.Interfaces.Provider;

public interface IProviderManager : INotifyPropertyChanged
{
    DataProviders DisplayProvider { get; }

    bool EnableSaveButton { get; }

    DataProviders SelectedProvider { get; set; }

    List<DataProviders> SupportedProviders { get; }

    Task SaveProviderDetailsAsync();
}
