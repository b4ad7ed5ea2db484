/*
 * Handles drops onto the media playlist through a drag module built in the constructor, which
 * accepts a drop only when every dragged item is anime or every item is a file. Anime drops look
 * each entry up in the global cache and ask the watch manager for the next episode to insert. File
 * drops read anime details from JSON in each item's string identifier. Both paths insert through
 * the shared media player manager at consecutive positions starting at the drop index.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using NorveRix.Controls.Shared.DragAndDrop;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.DragAndDrop;
using NorveRix.Models.Enumerations;
using NorveRix.Models.MediaPlayback;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.WinUI.DragAndDrop;
using Windows.ApplicationModel.DataTransfer;

namespace NorveRix.Controls.ControlsMediaPlayback;

/// <summary>
///     Represents the playlist context
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(PlaylistContext), ServiceReuse.Singleton)]
public sealed class PlaylistContext : ContextBase
{
    private readonly IGlobalCache _globalCache;

    private readonly IWatchManager _watchManager;

    /// <summary>
    ///     Construct
    /// </summary>
    public PlaylistContext(DispatcherQueueHelper dispatcherQueueHelper, IMediaPlayerManager mediaPlayerManager,
        ILogger logger, IWatchManager watchManager, IGlobalCache globalCache) : base(dispatcherQueueHelper)
    {
        _watchManager = watchManager;
        _globalCache = globalCache;

        MediaPlayerManager = mediaPlayerManager;

        // Copy is passed as both operation arguments, and the two callbacks set here decide
        // whether a drag is accepted and what a drop inserts.
        DragModule = new MimetoDragModule(StaticStrings.AnyData, DataPackageOperation.Copy, DataPackageOperation.Copy,
            logger.ForContext<PlaylistContext>())
        {
            InternalDragOverFunc = InternalDragOverFunc, InternalDataDropFunc = InternalAnimeDataDropAsync
        };
    }

    /// <summary>
    ///     Connector class for drag and drop
    /// </summary>
    public MimetoDragModule DragModule { get; }

    /// <summary>
    ///     The exposed MediaPlayerManager
    /// </summary>
    public IMediaPlayerManager MediaPlayerManager { get; }

    #region Misc

    /// <summary>
    /// Inserts up to numberOfEpisodes new episodes per anime, and one shared index runs across all
    /// anime so the inserts stay contiguous; with a drop at 3 and two anime yielding one file each,
    /// they land at 3 and 4.
    /// </summary>
    private async Task InsertEpisodesForAnimeInThePlaylistAsync(List<(int id, int numberOfEpisodes)> animeEpisodes,
        int insertIndex)
    {
        // Duplicate ids collapse here, so an anime listed twice is handled once, using the count
        // of its first pair found at the lookup below.
        var animeIds = animeEpisodes.Select(x => x.id).Distinct().ToList();
        var queriedAnime = await _globalCache.RetrieveEntryItemsAsync(animeIds).ConfigureAwait(false);
        var index = insertIndex;

        foreach (var entry in queriedAnime)
        {
            var numberOfEpisodes = animeEpisodes.First(x => x.id == entry.Id).numberOfEpisodes;

            var (valid, episodeNumber, episodeType) = _watchManager.FindNextEpisodeToWatch(entry);

            var currentEntry = 0;
            var episodeToCheck = episodeNumber;
            // The loop stops if no next episode was found, if the count is reached, or if no file
            // exists for the episode number being checked.
            while (valid && currentEntry < numberOfEpisodes)
            {
                var episodeFileModel = await _watchManager
                    .GetNextEpisodeFileAsync(entry, episodeToCheck, episodeType, true).ConfigureAwait(false);

                if (episodeFileModel is null)
                {
                    break;
                }

                // An episode already queued for this anime and type is skipped without counting
                // toward numberOfEpisodes, so the search moves on to the next episode number.
                if (MediaPlayerManager.Playlist.Any(x => x.ProviderId == entry.Id &&
                                                         x.FileType == entry.DomainAnime.Type &&
                                                         x.EpisodeNumber == episodeToCheck))
                {
                    episodeToCheck++;
                    continue;
                }

                await MediaPlayerManager.InsertFileIntoThePlaylistAsync(episodeFileModel.Id, entry.Id,
                    entry.DomainAnime.Title, entry.DomainAnime.Type, index, true).ConfigureAwait(false);

                currentEntry++;
                episodeToCheck++;
                index++;
            }

            // Releases the cache entry even when the loop ended early.
            _globalCache.EntryNoLongerUsed(entry.Id);
        }
    }

    private async Task InsertFilesIntoThePlaylist(List<(int, FileAnimeDragData?)> entriesToInsert, int insertIndex)
    {
        var innerIndex = insertIndex;
        foreach (var (id, fileAnimeDragData) in entriesToInsert)
        {
            if (fileAnimeDragData is not null)
            {
                await MediaPlayerManager.InsertFileIntoThePlaylistAsync(id, fileAnimeDragData.AnimeId,
                    fileAnimeDragData.AnimeTitle, fileAnimeDragData.AnimeType, innerIndex, true).ConfigureAwait(false);
                // The position advances only for inserted files, so skipped entries leave no gaps.
                innerIndex++;
            }
        }
    }

    private async Task InternalAnimeDataDropAsync(List<DragData> dropData, int index)
    {
        // An empty drop passes both checks but inserts nothing, while a mix of anime and files
        // passes neither and is ignored.
        if (dropData.TrueForAll(x => x.DataType == DataTypes.Anime.ToString()))
        {
            var animeEpisodes = dropData.Where(x => x.IntegerIdentifier.HasValue).Select(x =>
                (id: x.IntegerIdentifier!.Value, numberOfEpisodes: 1)).ToList();
            await InsertEpisodesForAnimeInThePlaylistAsync(animeEpisodes, index).ConfigureAwait(false);
        }

        if (dropData.TrueForAll(x => x.DataType == DataTypes.File.ToString()))
        {
            // Items lacking either identifier are left out; a JSON null yields a null entry, which
            // the insert step skips.
            var entriesToCheck = dropData.Where(x => x.IntegerIdentifier.HasValue && !string.IsNullOrEmpty(x.StringIdentifier))
                .Select(x =>
                    (id: x.IntegerIdentifier!.Value,
                        fileAnimeDragData: JsonSerializer.Deserialize<FileAnimeDragData>(x.StringIdentifier!))).ToList();
            await InsertFilesIntoThePlaylist(entriesToCheck, index).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Mirrors the drop handler's type checks; the index is not used.
    /// </summary>
    private static bool InternalDragOverFunc(int index, List<DragData> dragData)
    {
        return dragData.TrueForAll(x => x.DataType == DataTypes.Anime.ToString()) ||
               dragData.TrueForAll(x => x.DataType == DataTypes.File.ToString());
    }

    #endregion
}
