using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Dispatching;
using Serilog;

namespace NorveRix.Settings;

/// <summary>
///     Represents an intercepting class to ensure accurate property changes are being triggered for the the provided
///     target without having to reply on robust unit test performance to identify issues.
/// </summary>
[ExcludeFromCodeCoverage]
public static class PropertyChangedNotificationInterceptor
{
    /// <summary>
    ///     Gets or sets the queue that is used when invoking the <see cref="Intercept" /> method.
    /// </summary>
    public static DispatcherQueue DispatcherQueue { get; set; } = null!;

    /// <summary>
    ///     Intercepts a passed in target in an attempt to prevent any property change related exceptions from crashing the
    ///     application.
    /// </summary>
    /// <param name="onPropertyChangedAction">
    ///     Action containing the logic needed to update the receiving entity that the property has
    ///     changed.
    /// </param>
    /// <param name="propertyName">The name of the property that is changing</param>
    public static void Intercept(object target, Action onPropertyChangedAction, string propertyName)
    {
        // If the dispatcher queue is null revert back to the original execution flow and return.
        if (DispatcherQueue is null)
        {
            // With no queue set, the action runs synchronously on the calling thread, and any
            // exception reaches the caller unlogged.
            onPropertyChangedAction.Invoke();
            return;
        }

        // Implement the dispatcher queue handler and try to invoke the action, else log the exception.
        DispatcherQueue.TryEnqueue(() =>
        {
            // The action runs later on the queue's thread, so exceptions can no longer reach the
            // caller. They are logged as warnings instead. The action never runs if TryEnqueue
            // returns false.
            try
            {
                onPropertyChangedAction.Invoke();
            }
            catch (Exception exception)
            {
                Log.Logger.Warning(exception, "If this occurred during program shut-down it can be safely ignored");
            }
        });
    }
}
