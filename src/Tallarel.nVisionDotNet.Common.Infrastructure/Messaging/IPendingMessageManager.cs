namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

/// <summary>
/// EnqueueMessagesAsync runs before the save; NotifySavedChangesAsync runs only after the commit
/// succeeded.
/// </summary>
public interface IPendingMessageManager
{
    /// <summary>
    /// Takes the pending messages from the queue and saves them to the appropriate databases
    /// </summary>
    /// <param name="cancellationToken"></param>
    Task EnqueueMessagesAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Can be used to notify other modules about the DB transaction that was just committed as other modules need to process it (for example, start listening commands from that agent)
    /// </summary>
    /// <returns></returns>
    Task NotifySavedChangesAsync();
}
