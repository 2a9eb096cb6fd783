using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

/// <summary>
/// Only queues the command; nothing is stored until the pending messages are enqueued and saved.
/// </summary>
public interface IPendingMessageAppender
{
    /// <summary>
    /// Appends a command to the pending messages queue so it can be saved to the appropriate database and later used for dispatching
    /// </summary>
    /// <param name="commandEnvelope">Command data containing information about the recipient, service, method and parameters.</param>
    void AppendCommand(CommandEnvelope commandEnvelope);
}
