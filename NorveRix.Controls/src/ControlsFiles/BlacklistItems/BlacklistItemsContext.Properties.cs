/*
 * Holds the bindable state of the blacklist view: item count, total size, button enablement,
 * delete progress and its tooltip. Each public property has a private setter that calls
 * OnPropertyChanged only when the new value differs from the stored one. The other part of this
 * partial class sets the injected managers and backing lists once in the constructor. The static
 * flag is shared by every instance, so a newly built context can tell that a delete started
 * elsewhere is still running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Files;

namespace NorveRix.Controls.ControlsFiles.BlacklistItems;

public sealed partial class BlacklistItemsContext
{
    private int blacklistedItems;
    private long blacklistedSize;
    private bool deleteAllEnabled;
    private bool deleteInProgress;
    private string deleteTooltip;
    private bool selectedButtonsEnabled;
    /// <summary>
    /// Shared across all instances, unlike deleteInProgress, which only reflects this instance's
    /// own delete.
    /// </summary>
    private static bool _anyDeleteInProgress;
    private readonly IBlacklistManager _blacklistManager;
    private readonly ObservableCollection<DomainUserFileModel> _collection;
    private readonly IFileCache _fileCache;
    private readonly IImportFlowManager _importFlowManager;
    /// <summary>
    /// Not readonly because each selection change replaces the whole list instead of editing it.
    /// </summary>
    private List<DomainUserFileModel> _selectedItems;

    public int BlacklistedItems
    {
        get => blacklistedItems;
        private set
        {
            // Skipping equal values means an unchanged value raises no notification.
            if (blacklistedItems == value)
                return;
            blacklistedItems = value;
            OnPropertyChanged(nameof(BlacklistedItems));
        }
    }

    /// <summary>
    /// Total of the known sizes of the listed files, in the units of KnownFile.Size.
    /// </summary>
    public long BlacklistedSize
    {
        get => blacklistedSize;
        private set
        {
            if (blacklistedSize == value)
                return;
            blacklistedSize = value;
            OnPropertyChanged(nameof(BlacklistedSize));
        }
    }

    public bool DeleteAllEnabled
    {
        get => deleteAllEnabled;
        private set
        {
            if (deleteAllEnabled == value)
                return;
            deleteAllEnabled = value;
            OnPropertyChanged(nameof(DeleteAllEnabled));
        }
    }

    public bool DeleteInProgress
    {
        get => deleteInProgress;
        private set
        {
            if (deleteInProgress == value)
                return;
            deleteInProgress = value;
            OnPropertyChanged(nameof(DeleteInProgress));
        }
    }

    public string DeleteTooltip
    {
        get => deleteTooltip;
        private set
        {
            // Ordinal comparison treats strings with different casing as different, so a casing
            // change still notifies.
            if (string.Equals(deleteTooltip, value, StringComparison.Ordinal))
                return;
            deleteTooltip = value;
            OnPropertyChanged(nameof(DeleteTooltip));
        }
    }

    public bool SelectedButtonsEnabled
    {
        get => selectedButtonsEnabled;
        private set
        {
            if (selectedButtonsEnabled == value)
                return;
            selectedButtonsEnabled = value;
            OnPropertyChanged(nameof(SelectedButtonsEnabled));
        }
    }
}
