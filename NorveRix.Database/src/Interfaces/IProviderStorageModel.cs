/*
 * Storage contract for provider data that adds a placeholder flag and a last update time.
 */
using NorveRix.Models.Interfaces;

namespace NorveRix.Database.Interfaces
{
    public interface IProviderStorageModel<TX> : IStorageModel<TX> where TX : IProviderEntity
    {
        bool IsPlaceholder { get; }

        DateTime LastUpdate { get; }
    }
}
