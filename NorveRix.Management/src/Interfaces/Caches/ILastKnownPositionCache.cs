/*
 * Declares a reference-counted cache of DomainFileLastPosition records. It adds a lookup by an int
 * id and a watch-position reset by provider id.
 */
using NorveRix.Models.Files;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface ILastKnownPositionCache : IReferenceCountingCache<DomainFileLastPosition>
{
    Task<DomainFileLastPosition> GetLastKnownPositionByAnidbFileIdAsync(int episodeId);
    Task ResetWatchPositionForAnimeAsync(int providerId);
}
