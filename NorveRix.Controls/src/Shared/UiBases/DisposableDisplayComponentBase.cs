/*
 * Base for display components that own a disposable context and dispose of it when they are
 * disposed.
 */
using NorveRix.Controls.Interfaces.Context;
using System;
using System.Threading.Tasks;

namespace NorveRix.Controls.Shared.UiBases;

public abstract class DisposableDisplayComponentBase : DisplayComponentBase, IAsyncDisposable
{
    private readonly IDisposableContext _disposableContext;
    protected DisposableDisplayComponentBase(string contentId, string title, IDisposableContext disposableContext) : base(contentId, title)
    {
        this._disposableContext = disposableContext;
    }

    public virtual async ValueTask DisposeAsync()
    {
        // ConfigureAwait(true) resumes on the captured synchronization context before finalization
        // is suppressed.
        await this._disposableContext.DisposeAsync().ConfigureAwait(true);

        GC.SuppressFinalize(this);
    }
}
