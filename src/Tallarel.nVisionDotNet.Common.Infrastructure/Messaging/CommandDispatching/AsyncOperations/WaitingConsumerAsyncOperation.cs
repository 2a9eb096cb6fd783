/*
 * AsyncOperation whose task yields a CommandTask; it adds nothing and passes both constructor
 * arguments through.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching.AsyncOperations;

public class WaitingConsumerAsyncOperation(
    CancellationToken cancellationToken,
    Action<object?, CancellationToken> cancellationCallback)
    : AsyncOperation<CommandTask>(cancellationToken, cancellationCallback)
{
}
