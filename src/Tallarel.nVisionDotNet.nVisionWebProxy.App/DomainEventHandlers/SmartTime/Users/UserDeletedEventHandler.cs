/*
 * Handles the same UserDeletedEvent type as the Helpdesk handler, but raises the SmartTime variant
 * of UserRemoved on the web domain event bus.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.SmartTime.Users;

public sealed class UserDeletedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserDeletedEvent>
{
    public Task Handle(UserDeletedEvent notification, CancellationToken cancellationToken)
    {
        // The origin is always Web, and because nothing is awaited a completed task is returned.
        nVisionWebDomainEventBus.Trigger(new UserRemoved(notification.EntityId, new Origin(OriginType.Web)));
        return Task.CompletedTask;
    }
}
