// Stand-in for CommunityToolkit.WinUI's DispatcherQueueExtensions (CommunityToolkit.WinUI is not served here).
using Microsoft.UI.Dispatching;

namespace CommunityToolkit.WinUI;

public static class DispatcherQueueExtensions
{
    /// <summary>
    ///     Runs the function on the queue's thread (at once when called there); the task ends when the function's task
    ///     does, with its exception.
    /// </summary>
    public static async Task EnqueueAsync(this DispatcherQueue dispatcher, Func<Task> function)
    {
        if (dispatcher.HasThreadAccess)
        {
            await function().ConfigureAwait(false);
            return;
        }

        var completion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        if (!dispatcher.TryEnqueue(async () =>
            {
                try
                {
                    await function();
                    completion.SetResult();
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            }))
        {
            throw new InvalidOperationException("The dispatcher queue no longer takes work");
        }

        await completion.Task.ConfigureAwait(false);
    }
}
