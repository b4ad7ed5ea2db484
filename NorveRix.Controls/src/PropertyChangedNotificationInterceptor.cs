/*
 * Runs a property-change notification at once when no dispatcher queue is set or the caller is
 * already on its thread. Otherwise it queues the notification to that thread and logs, rather than
 * throws, any exception raised there.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Dispatching;
using Serilog;

namespace NorveRix.Controls;

/// <summary>
/// Raises the change notifications Fody weaves into the Controls' classes on the UI thread.
/// </summary>
[ExcludeFromCodeCoverage]
public static class PropertyChangedNotificationInterceptor
{
    public static DispatcherQueue? DispatcherQueue { get; set; }

    public static void Intercept(object target, Action onPropertyChangedAction, string propertyName)
    {
        // When the queue is null, notifications run on whatever thread raised them.
        if (DispatcherQueue == null || DispatcherQueue.HasThreadAccess)
        {
            onPropertyChangedAction();
            return;
        }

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
