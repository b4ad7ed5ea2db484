using System.ComponentModel;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     The target for one day of the week; null while none is set.
/// </summary>
public sealed class WatchTargetValue : INotifyPropertyChanged
{
    private double? _savedValue;

    /// <summary>
    ///     True while the value differs from the one last saved.
    /// </summary>
    public bool HasChanged => Value != _savedValue;

    public double? Value { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Puts the value last saved back.
    /// </summary>
    public void Reset()
    {
        Value = _savedValue;
    }

    /// <summary>
    ///     Takes the current value as the saved one.
    /// </summary>
    public void SetValue()
    {
        _savedValue = Value;
    }
}
