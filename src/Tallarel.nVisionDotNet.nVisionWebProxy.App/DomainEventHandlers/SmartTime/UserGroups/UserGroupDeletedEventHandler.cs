/*
 * Publishes a SmartTime UserGroupDeleted event on the web domain event bus for each
 * UserGroupDeletedEvent handled, passing only the deleted group's entity id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.UserGroups;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.SmartTime.UserGroups;

public sealed class UserGroupDeletedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserGroupDeletedEvent>
{
    public Task Handle(UserGroupDeletedEvent notification, CancellationToken cancellationToken)
    {
        // Trigger is not awaited, so the returned task is already complete.
        nVisionWebDomainEventBus.Trigger(new UserGroupDeleted(notification.EntityId));
        return Task.CompletedTask;
    }
}
