/*
 * Builds a poster flyout with a single item that passes the stored anime id to the wrapper's
 * explorer action when clicked.
 */
using Microsoft.UI.Xaml.Controls;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ContextMenu;

/// <summary>
///     The context menu of an anime's poster: open the anime's folders.
/// </summary>
public sealed class AnimeContextMenu
{
    private readonly int _animeId;
    private readonly IContextMenuMethodWrapper _contextMenuMethods;

    public AnimeContextMenu(IContextMenuMethodWrapper contextMenuMethods, int animeId)
    {
        _contextMenuMethods = contextMenuMethods;
        _animeId = animeId;
    }

    /// <summary>
    /// Each call builds a new flyout and item, so menus from separate calls share no handlers.
    /// </summary>
    public MenuFlyout GetAnimePosterMenu()
    {
        var openItem = new MenuFlyoutItem { Text = "Open in Explorer" };
        openItem.Click += async (_, _) => await _contextMenuMethods.OpenInExplorerAsync(_animeId).ConfigureAwait(false);
        var menu = new MenuFlyout();
        menu.Items.Add(openItem);
        return menu;
    }
}
