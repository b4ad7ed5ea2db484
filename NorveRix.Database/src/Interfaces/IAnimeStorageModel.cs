/*
 * Provider storage contract for anime entities that adds a season value.
 */
using NorveRix.Models.Interfaces;

namespace NorveRix.Database.Interfaces
{
    public interface IAnimeStorageModel<TX> : IProviderStorageModel<TX> where TX : IProviderEntity
    {
        string Season { get; }
    }
}
