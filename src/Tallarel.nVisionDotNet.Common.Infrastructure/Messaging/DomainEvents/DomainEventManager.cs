/*
 * Publishes the domain events collected by the accessor through MediatR. Events are taken and
 * cleared first, then published in the order returned, each awaited before the next.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using MediatR;
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.DomainEvents;

internal class DomainEventManager : IDomainEventManager
{
    private readonly IDomainEventsAccessor _domainEventsAccessor;
    private readonly IMediator _mediator;

    public DomainEventManager(IDomainEventsAccessor domainEventsAccessor, IMediator mediator)
    {
        _domainEventsAccessor = domainEventsAccessor;
        _mediator = mediator;
    }

    public async Task PublishEventsAsync(CancellationToken cancellationToken = default)
    {
        var domainEvents = _domainEventsAccessor.GetAllDomainEvents();
        //Clear all events before publishing, otherwise new events will be aggregated in loop
        _domainEventsAccessor.ClearAllDomainEvents();
        foreach (var domainEvent in domainEvents)
        {
            // Events that handlers raise during this loop are not published here and wait for a
            // later call.
            await _mediator.Publish(domainEvent, cancellationToken);
        }
    }
}
