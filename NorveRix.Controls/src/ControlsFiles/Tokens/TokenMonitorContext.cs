/*
 * Connects the resource token manager's token collection to a sorting grid view by handing both to
 * the base context's generic initialisation, with ResourceProcessingToken as the only type in each
 * of three type lists.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.Tokens;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.ControlsFiles.Tokens;

[AutomaticContainerRegistration(typeof(TokenMonitorContext))]
[ExcludeFromCodeCoverage]
public sealed class TokenMonitorContext : FullShapingContextBase
{
    /// <summary>
    /// Set only in the constructor; InitAsync reads its Tokens collection.
    /// </summary>
    private readonly IResourceTokenManager _resourceTokenManager;

    public TokenMonitorContext(DispatcherQueueHelper dispatcherQueueHelper, IResourceTokenManager resourceTokenManager)
        : base(dispatcherQueueHelper)
    {
        _resourceTokenManager = resourceTokenManager;
    }

    public override async Task InitAsync(GridView sortingGrid)
    {
        // Nothing follows this await, so ConfigureAwait(false) leaves no later step here that
        // needs the calling context.
        await InitAsync<ResourceProcessingToken>(_resourceTokenManager.Tokens, sortingGrid, [ typeof(ResourceProcessingToken) ],
            [ typeof(ResourceProcessingToken) ],[ typeof(ResourceProcessingToken) ]).ConfigureAwait(false);
    }
}
