/*
 * Stores DomainBlacklistModel entries that are looked up by fingerprint. Entries can be fetched or
 * deleted by a list of fingerprints, all fingerprints can be listed, and a single fingerprint can
 * be checked.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Blacklist;

namespace NorveRix.Repository.Interfaces;

public interface IBlacklistRepository : IBatchRepository<DomainBlacklistModel>
{
    Task<bool> DeleteBlacklistEntriesByFingerprintsAsync(List<string> fingerprints);
    Task<List<string>> GetAllBlacklistedFingerprintsAsync();
    Task<List<DomainBlacklistModel>> GetEntriesByFingerprintAsync(List<string> fingerprints);
    /// <summary>
    /// Returns an unnamed bool and string pair.
    /// </summary>
    Task<(bool, string)> IsFingerprintBlacklistedAsync(string fingerprint);
}
