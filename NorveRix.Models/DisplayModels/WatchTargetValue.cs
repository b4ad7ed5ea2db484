using System.ComponentModel;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     The target for one day of the week; null while none is set.
/// </summary>
public sealed class WatchTargetValue : INotifyPropertyChanged
{
    public double? Value { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;
}
