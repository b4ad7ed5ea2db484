// Stand-in for VaraniumSharp.WinUI's DispatcherQueueHelper (VaraniumSharp is not served here).
using System.Runtime.ExceptionServices;
using Microsoft.UI.Dispatching;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace VaraniumSharp.WinUI;

/// <summary>
///     Runs work on the UI thread of the desktop host. Where no UI runs (<see cref="DispatchQueue" /> is null) or the
///     caller is on the UI thread already, the work runs at once on the calling thread.
/// </summary>
[AutomaticConcretionContainerRegistration(ServiceReuse.Singleton)]
public sealed class DispatcherQueueHelper
{
    /// <summary>
    ///     The UI thread's queue; the desktop host sets it once its window runs.
    /// </summary>
    public DispatcherQueue? DispatchQueue { get; set; }

    /// <summary>
    ///     Queues the action on the UI thread without waiting for it.
    /// </summary>
    public void ExecuteOnDispatcherQueue(Action action)
    {
        if (RunsHere())
        {
            action();
            return;
        }

        Enqueue(() => action());
    }

    /// <summary>
    ///     Runs the action on the UI thread and returns when it has run, rethrowing its exception.
    /// </summary>
    public void ExecuteOnDispatcherQueueWithWait(Action action)
    {
        if (RunsHere())
        {
            action();
            return;
        }

        using var done = new ManualResetEventSlim();
        ExceptionDispatchInfo? failure = null;
        Enqueue(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure = ExceptionDispatchInfo.Capture(e);
            }
            finally
            {
                done.Set();
            }
        });
        done.Wait();
        failure?.Throw();
    }

    /// <summary>
    ///     Runs the work on the UI thread; the returned task ends when the work's task does.
    /// </summary>
    public async Task ExecuteOnDispatcherQueueWithWaitAsync(Func<Task> work)
    {
        if (RunsHere())
        {
            await work().ConfigureAwait(false);
            return;
        }

        var completion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(async () =>
        {
            try
            {
                await work();
                completion.SetResult();
            }
            catch (Exception e)
            {
                completion.SetException(e);
            }
        });
        await completion.Task.ConfigureAwait(false);
    }

    private void Enqueue(DispatcherQueueHandler handler)
    {
        if (!DispatchQueue!.TryEnqueue(handler))
        {
            throw new InvalidOperationException("The UI thread's queue no longer takes work");
        }
    }

    private bool RunsHere() => DispatchQueue is null || DispatchQueue.HasThreadAccess;
}
