/*
 * Republishes a UserCreatedEvent on the web domain event bus as a UserAdded event for the created
 * user's entity id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Users;

public sealed class UserCreatedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserCreatedEvent>
{
    public Task Handle(UserCreatedEvent notification, CancellationToken cancellationToken)
    {
        // The origin is always Web, whatever raised the domain event, and the returned task is
        // already complete because nothing is awaited.
        nVisionWebDomainEventBus.Trigger(new UserAdded(notification.EntityId, new Origin(OriginType.Web)));
        return Task.CompletedTask;
    }
}
