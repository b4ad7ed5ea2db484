using System.ComponentModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;

namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     A collection file in the playlist, with how far it was played.
/// </summary>
public sealed class InternalPlaylistItem : INotifyPropertyChanged
{
    public InternalPlaylistItem(DomainUserFileModel attachedFile, int providerId, string fileType)
    {
        AttachedFile = attachedFile;
        ProviderId = providerId;
        FileType = fileType;
        EpisodeNumber = attachedFile.ProviderEpisodeNumber;
    }

    public DomainUserFileModel? AttachedFile { get; }

    /// <summary>
    ///     Set while the player plays this file.
    /// </summary>
    public bool CurrentFile { get; set; }

    public string EpisodeDisplayDetails { get; init; } = string.Empty;

    public int EpisodeNumber { get; }

    /// <summary>
    ///     The provider's type of the anime the file belongs to.
    /// </summary>
    public string FileType { get; }

    public DomainFileLastPosition LastLocation { get; set; } = new();

    /// <summary>
    ///     How much of the file was played, in percent.
    /// </summary>
    public double PlaybackProgress { get; set; }

    public WatchStatus PlaybackStatus { get; set; }

    public int PlaylistLocation { get; set; }

    public int ProviderId { get; }

    /// <summary>
    ///     Set while playback should resume at <see cref="LastLocation" />.
    /// </summary>
    public bool TryResume { get; set; }

    /// <summary>
    ///     Set while the item's position differs from the player's playlist.
    /// </summary>
    public bool WasAltered { get; set; }

    public bool Watched { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    public event EventHandler? RequestDelete;

    /// <summary>
    ///     Raised with the file's path when the user asks to play it.
    /// </summary>
    public event EventHandler<string>? RequestPlayback;

    public void DeleteEntry()
    {
        RequestDelete?.Invoke(this, EventArgs.Empty);
    }

    public void PlayEntry()
    {
        if (AttachedFile is not null)
        {
            RequestPlayback?.Invoke(this, AttachedFile.FilePath);
        }
    }
}
