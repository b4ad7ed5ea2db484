using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Roots;

/// <summary>
///     A folder on a drive that the collection is kept in.
/// </summary>
public sealed class DomainStorageRoot : IDatabaseEntity, INotifyPropertyChanged
{
    /// <summary>
    ///     Cancelled when the root is disabled; work on the root stops when it is.
    /// </summary>
    public CancellationToken CancellationToken { get; set; }

    public string Directory { get; set; } = string.Empty;

    public DomainDrive? Drive { get; set; }

    public int DriveId { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsLocked { get; set; }

    public int RootOrder { get; set; }

    public RootType RootType { get; set; }

    /// <summary>
    ///     Set while a scan of the root runs.
    /// </summary>
    public bool ScanInProgress { get; set; }

    /// <summary>
    ///     What a running scan of the root is doing.
    /// </summary>
    public string ScanToolTip { get; set; } = string.Empty;

    /// <summary>
    ///     Whether the root can be reached now.
    /// </summary>
    public RootStatus Status { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Raised when the user asks to remove the root; its owner removes it.
    /// </summary>
    public event EventHandler? DeleteRequested;

    /// <summary>
    ///     Raised when the user changed the root's type or lock state; its owner saves it.
    /// </summary>
    public event EventHandler? SaveRequested;

    /// <summary>
    ///     Sets the type named by the menu item clicked ("Currently collecting" is CurrentlyCollecting).
    /// </summary>
    public void ChangeRootType(object sender, RoutedEventArgs e)
    {
        if (sender is MenuFlyoutItem item &&
            Enum.TryParse<RootType>(item.Text.Replace(" ", string.Empty), true, out var rootType) &&
            rootType != RootType)
        {
            RootType = rootType;
            SaveRequested?.Invoke(this, EventArgs.Empty);
        }
    }

    public void RequestDelete()
    {
        DeleteRequested?.Invoke(this, EventArgs.Empty);
    }

    public void UpdateLockState()
    {
        IsLocked = !IsLocked;
        SaveRequested?.Invoke(this, EventArgs.Empty);
    }
}
