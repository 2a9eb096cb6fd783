/*
 * Invokes every handler attached to a SavedChangesDelegate one after another, awaiting each, so a
 * failing handler does not stop the later ones.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class SavedChangesDelegateExtensions
{
    public static async Task InvokeAsync(this SavedChangesDelegate handlers,
        CancellationToken cancellationToken = default)
    {
        // A delegate with no handlers attached is null, and then nothing runs.
        if (handlers == null) return;

        var handlerList = handlers.GetInvocationList();
        List<Exception>? exceptions = null;

        foreach (SavedChangesDelegate handler in handlerList)
        {
            try
            {
                await handler.Invoke(cancellationToken).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                // Failures are collected and rethrown together as one AggregateException only
                // after all handlers have run.
                exceptions ??= new List<Exception>(2);
                exceptions.Add(ex);
            }
        }

        if (exceptions != null) throw new AggregateException(exceptions);
    }
}
