/*
 * Keeps the focused anime for the detail panes. It is fetched from the global cache at
 * construction and again each time the focus manager reports an anime focus change. Each fetched
 * entry is held until a different anime replaces it or the context is disposed, and the cache is
 * then told it is no longer used.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.Context;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.SharedContext;

/// <summary>
/// Holds the anime the focus manager focuses, for the panes that show its details.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(AnimeDisplayModelContext))]
public sealed class AnimeDisplayModelContext : INotifyPropertyChanged, IDisposableContext
{
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;

    public AnimeDisplayModelContext(IFocusManager focusManager, IGlobalCache globalCache)
    {
        _focusManager = focusManager;
        _globalCache = globalCache;
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;
        // The first load is not awaited, so CurrentDisplayModel stays null until it finishes.
        _ = SetFocusAsync();
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The focused anime; null while nothing is focused.
    /// </summary>
    public AnimeDisplayModel? CurrentDisplayModel { get; private set; }

    public ValueTask DisposeAsync()
    {
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;
        if (CurrentDisplayModel is not null)
        {
            _globalCache.EntryNoLongerUsed(CurrentDisplayModel.Id);
        }

        return ValueTask.CompletedTask;
    }

    private void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        // Focus changes of any other type are ignored.
        if (e.FocusType == DataTypes.Anime)
        {
            _ = SetFocusAsync();
        }
    }

    private async Task SetFocusAsync()
    {
        var focusEntry = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime);
        // Refocusing the anime already held keeps that entry, so it is not fetched and released
        // again.
        if (focusEntry is null || focusEntry.Id == CurrentDisplayModel?.Id)
        {
            return;
        }

        var previous = CurrentDisplayModel;
        // The new entry is stored before the old one is released.
        CurrentDisplayModel = await _globalCache.RetrieveEntryItemAsync(focusEntry.Id).ConfigureAwait(false);
        if (previous is not null)
        {
            _globalCache.EntryNoLongerUsed(previous.Id);
        }
    }
}
