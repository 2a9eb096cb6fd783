/*
 * Handles a test command that only logs its start and end with the command id.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.Contracts;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App
{
    public class TestAsyncCommandHandler(ILogger<TestAsyncCommandHandler> logger)
        : ICommandHandler<TestAsyncCommand>
    {
        public async Task Handle(TestAsyncCommand command, CancellationToken cancellationToken)
        {
            logger.LogDebug("TestAsyncCommand processing started, Id {CommandId}", command.Id);

            // A zero delay finishes at once, but an already cancelled token makes it throw before
            // the completion log.
            await Task.Delay(0, cancellationToken);
			
            logger.LogDebug("TestAsyncCommand processing completed, Id {CommandId}", command.Id);
        }
    }
}    
