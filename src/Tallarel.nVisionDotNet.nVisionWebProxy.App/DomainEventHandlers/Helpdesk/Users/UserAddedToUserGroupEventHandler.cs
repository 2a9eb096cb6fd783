/*
 * Relays a UserAddedToUserGroupEvent to the nVision web domain event bus as a UserAddedToUserGroup
 * event, carrying the user's entity id and the group id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Users;

public sealed class UserAddedToUserGroupEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserAddedToUserGroupEvent>
{
    public Task Handle(UserAddedToUserGroupEvent notification, CancellationToken cancellationToken)
    {
        // Trigger is not awaited, so the handler finishes synchronously and returns an already
        // completed task.
        nVisionWebDomainEventBus.Trigger(new UserAddedToUserGroup(notification.EntityId, notification.UserGroupId));
        return Task.CompletedTask;
    }
}
