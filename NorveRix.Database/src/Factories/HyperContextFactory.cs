/*
 * Hands out database contexts configured from the container's current database options. The
 * factory itself is registered as a singleton, but each call to CreateHyperContext resolves the
 * options again and builds a new HyperContext.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Settings.Database;

using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.DependencyInjection;

namespace NorveRix.Database.Factories;

[AutomaticContainerRegistration(typeof(IHyperContextFactory), ServiceReuse.Singleton)]
public sealed class HyperContextFactory
    : IHyperContextFactory
{
    #region Constructors / Deconstructors

    public HyperContextFactory(IContainerFactoryWrapper containerFactoryWrapper)
    {
        _containerFactoryWrapper = containerFactoryWrapper;
    }

    #endregion

    #region Methods

    public HyperContext CreateHyperContext()
    {
        // Resolving here instead of in the constructor means each context uses the options the
        // container supplies at the time of the call.
        DatabaseOptions options = _containerFactoryWrapper.Resolve<DatabaseOptions>();

        return new HyperContext(options.ConnectionString);
    }

    #endregion

    #region Fields

    private readonly IContainerFactoryWrapper _containerFactoryWrapper;

    #endregion
}
