using System.ComponentModel;

namespace NorveRix.Models.FileProcessing.Payloads.Components;

/// <summary>
///     How far the copy or move of a file has come.
/// </summary>
public sealed class CopyProgress : INotifyPropertyChanged
{
    public double Progress { get; private set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Takes the progress the file transfer reports.
    /// </summary>
    public void Update(double progress)
    {
        Progress = progress;
    }
}
