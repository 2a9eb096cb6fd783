/*
 * Forwards a UserMergedEvent to the web domain event bus as a Helpdesk UserAccountMerged event.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Users;

public sealed class UserMergedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserMergedEvent>
{
    public Task Handle(UserMergedEvent notification, CancellationToken cancellationToken)
    {
        // EntityId goes first and MergedUserId second, matching the UserAccountMerged constructor
        // order. The origin is always Web, and a completed task is returned.
        nVisionWebDomainEventBus.Trigger(new UserAccountMerged(notification.EntityId, notification.MergedUserId, new Origin(OriginType.Web)));

        return Task.CompletedTask;
    }
}
