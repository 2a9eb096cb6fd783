/*
 * Turns a UserDeletedEvent into the Helpdesk UserRemoved event on the web domain event bus, keyed
 * by the deleted user's entity id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Users;

public sealed class UserDeletedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserDeletedEvent>
{
    public Task Handle(UserDeletedEvent notification, CancellationToken cancellationToken)
    {
        // The origin is always Web, and the bus call is not awaited, so a completed task is
        // returned.
        nVisionWebDomainEventBus.Trigger(new UserRemoved(notification.EntityId, new Origin(OriginType.Web)));
        return Task.CompletedTask;
    }
}
