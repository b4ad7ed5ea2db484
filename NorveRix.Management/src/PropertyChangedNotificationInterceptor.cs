/*
 * Runs a property-change callback either at once on the calling thread, when no DispatcherQueue
 * has been set, or later through that shared, settable queue.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Dispatching;
using Serilog;

namespace NorveRix.Management;

[ExcludeFromCodeCoverage]
public static class PropertyChangedNotificationInterceptor
{
    public static DispatcherQueue DispatcherQueue { get; set; }

    public static void Intercept(object target, Action onPropertyChangedAction, string propertyName)
    {
        if (DispatcherQueue == null)
        {
            onPropertyChangedAction();
            return;
        }

        // The queued callback runs later on the queue's thread, so its exceptions cannot reach the
        // caller; they are caught and logged as warnings instead.
        DispatcherQueue.TryEnqueue(() =>
        {
            try
            {
                onPropertyChangedAction();
            }
            catch (Exception e)
            {
                Log.Logger.Warning(e, "If this occurred during program shut-down it can be safely ignored");
            }
        });
    }
}
