/*
 * At startup, sends one MarkLostDeliveriesAsyncCommand through MediatR inside a fresh scope that
 * carries the system call context. The command's ProcessStartedAt is the current UTC time.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.MarkLostDeliveries;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.Services;

public sealed class MarkLostDeliveriesInitializer : IBackgroundModuleInitializer
{
    private readonly IServiceScopeFactory _scopeFactory;

    public MarkLostDeliveriesInitializer(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // The scope gives the handler its own scoped services under the system call context, and
        // it is disposed when the method returns.
        await using AsyncServiceScope scope = _scopeFactory.CreateAsyncScopeWithCallContext(SystemCallContext.Instance);

        // It is resolved as IMediator but held as ISender, since only Send is used.
        ISender mediator = scope.ServiceProvider.GetRequiredService<IMediator>();

        await mediator.Send(new MarkLostDeliveriesAsyncCommand
        {
            ProcessStartedAt = DateTime.UtcNow
        }, cancellationToken);
    }
}
