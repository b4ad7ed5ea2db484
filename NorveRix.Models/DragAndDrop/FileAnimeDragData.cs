using NorveRix.Models.Anime;

namespace NorveRix.Models.DragAndDrop;

/// <summary>
///     The anime a dragged collection file belongs to, carried as JSON with the file's id.
/// </summary>
public sealed class FileAnimeDragData
{
    public FileAnimeDragData()
    {
    }

    public FileAnimeDragData(DomainAnime anime)
    {
        AnimeId = anime.Id;
        AnimeTitle = anime.Title;
        AnimeType = anime.Type;
    }

    public int AnimeId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    public string AnimeType { get; set; } = string.Empty;
}
