/*
 * Contract for creating a media player driver by its Guid and listing the drivers that are
 * available.
 */
using NorveRix.Models.MediaPlayback;
using NorveRix.Settings.MediaPlayback;

namespace NorveRix.Management.Interfaces.Managers;

public interface IMediaDriverFactory
{
    IMediaPlayerDriver Create(Guid driverId);

    Dictionary<Guid, MediaPlayerDriverAttribute> AvailableDrivers { get; }
}
