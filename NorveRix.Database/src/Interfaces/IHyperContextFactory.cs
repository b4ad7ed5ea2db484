/*
 * Factory contract that produces HyperContext database context instances.
 */
using NorveRix.Database.Context;

namespace NorveRix.Database.Interfaces
{
    public interface IHyperContextFactory
    {
        public HyperContext CreateHyperContext();
    }
}
