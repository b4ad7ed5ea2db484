/*
 * Builds a lookup of media player drivers by scanning every class that carries
 * MediaPlayerDriverAttribute in the loaded assemblies, and creates a driver by choosing, from all
 * IMediaPlayerDriver instances the container resolves, the one whose DriverId matches.
 */
using System.Reflection;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.MediaPlayback;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.DependencyInjection;

namespace NorveRix.Management.Managers.MediaPlayback;

[AutomaticContainerRegistration(typeof(IMediaDriverFactory), ServiceReuse.Singleton)]
public sealed class MediaDriverFactory : IMediaDriverFactory
{
    private readonly IContainerFactoryWrapper _container;

    public MediaDriverFactory(IContainerFactoryWrapper container)
    {
        _container = container;
        // Dynamic assemblies are scanned with GetTypes, the others with GetExportedTypes, so
        // non-public driver classes count only in dynamic assemblies.
        var drivers = AppDomain.CurrentDomain.GetAssemblies().SelectMany(x => x.IsDynamic ? x.GetTypes() : x.GetExportedTypes())
            .Where(x => x.IsClass && x.GetCustomAttributes(typeof(MediaPlayerDriverAttribute), false).Length > 0)
            .Select(x => (MediaPlayerDriverAttribute)x.GetCustomAttributes(typeof(MediaPlayerDriverAttribute), false)[0]).ToList();
        // ToDictionary throws if two classes declare the same DriverId, which would fail
        // construction.
        AvailableDrivers = drivers.Select(x => new { driverId = x.DriverId, attribute = x }).ToDictionary(arg => arg.driverId, arg => arg.attribute);
    }

    public Dictionary<Guid, MediaPlayerDriverAttribute> AvailableDrivers { get; }

    /// <summary>
    /// Returns null when no resolved driver has the requested id.
    /// </summary>
    public IMediaPlayerDriver Create(Guid driverId) => _container.ResolveMany<IMediaPlayerDriver>().FirstOrDefault(x => x.DriverId == driverId);
}
