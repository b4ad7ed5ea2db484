/*
 * Adapts AnimeProcessorBase to the ProviderTags step. It reads the anime id from the payload's
 * provider details and uses the display provider that the provider manager supplies at
 * construction time.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using NorveRix.Settings.Interfaces;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;

namespace NorveRix.Management.Managers.ImportFlow.Processors;
public sealed class ProviderAnimeProcessor : AnimeProcessorBase, ITicketProcessor
{
    public ProviderAnimeProcessor(ILogger logger, IApiManager apiManager,
        IAnimeCache animeCache, IProviderManager providerManager) : base(logger.ForContext<ProviderAnimeProcessor>(),
        apiManager, animeCache, providerManager.DisplayProvider, FileProcessingStep.ProviderTags)
    {
    }

    protected override int GetProviderId(IFileAddPayload payload)
    {
        // A null ProviderDetails yields 0, which cannot be told apart from a real id of 0.
        // HasProviderData reports the null case separately.
        return payload.ProviderDetails?.AnimeId ?? default;
    }

    protected override bool HasProviderData(IFileAddPayload payload)
    {
        return payload.ProviderDetails is not null;
    }
}
